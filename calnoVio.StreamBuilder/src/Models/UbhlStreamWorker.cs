/*
 * Builds vapour relief stream input for one scenario from the ubhl keys, at inlet or exit
 * conditions chosen by the constructor's isInlet flag. Composition comes from Yr and mass flow
 * from Mr. The area is the stored output area times Cd. These values are the same for both sides.
 * Only temperature, pressure and description change with isInlet, and the phase fields are fixed
 * to all vapour.
 */
using System;
using calnoVio.DBObj;

namespace calnoVio.StreamBuilder.Models
{
    //FERC vapor stream, the relieving conditions
    public class UbhlStreamWorker : BaseStreamWorker
    {
        private string scName;
        private bool isInlet;

        /// <summary>
        /// The default name uses the same "-VAPOR SIZE" suffix as Api520VapStreamWorker, so for a
        /// given scenario the two names match unless one is given explicitly.
        /// </summary>
        public UbhlStreamWorker(string scName, bool isInlet)
            : this(scName, (scName + "-VAPOR SIZE"), isInlet)
        { }

        public UbhlStreamWorker(string scName, string streamName, bool isInlet)
        {
            this.scName = scName;
            this.stream = streamName.ToUpper();
            this.isInlet = isInlet;
            db.SetVarEntryDesc("scenario.i.Name", scName);
        }

        internal override DoStreamInObj GetInputObj()
        {
            var mixName = this.db.GetDesc(String.Format("{0}.scenario.i.Mixture", scName), "");
            var mixClass = this.db.GetInt(String.Format("{0}.scenario.i.Class", scName), 0);
            
            DoStreamInObj ret = new DoStreamInObj();
            base.SetEos(scName, ret);
            ret.StreamName = this.stream;
            ret.Mixture = mixName;
            ret.Class = mixClass;

            var mfrac = this.db.GetList(String.Format("{0}.scenario.ubhl.i.Yr", scName));
            base.SetFrac(ret, mixName, mfrac);

            ret.Mdot = this.db.GetVal(String.Format("{0}.scenario.ubhl.i.Mr", scName), Double.NaN);
            // Vof is fixed at 1 rather than read, in line with Vap 1 and Liq 0 below.
            ret.Vof = 1;
            var areaTotal = this.db.GetVal(String.Format("{0}.scenario.ubhl.o.Area", scName), Double.NaN);
            var CDto = this.db.GetVal(String.Format("{0}.scenario.ubhl.i.Cd", scName), Double.NaN);
            ret.Area = (CDto * areaTotal);
            
            ret.Eta = 0;
            ret.Zeta = 0;
            ret.Dt = 1800;
            ret.T = 0;
            ret.BubP = 0;
            ret.BubT = 0;
            ret.DewP = 0;
            ret.DewT = 0;
            ret.TP = 0;
            ret.VF = 0;

            ret.Vap = 1; 
            ret.Liq = 0;

            // Inlet values come from input keys (i.Tr, i.Pr); exit values come from output keys
            // (o.Te, o.Pe).
            if (isInlet)
            {
                ret.Temp = this.db.GetVal(String.Format("{0}.scenario.ubhl.i.Tr", scName), Double.NaN);
                ret.Pres = this.db.GetVal(String.Format("{0}.scenario.ubhl.i.Pr", scName), Double.NaN);
                ret.Desc = "API Sizing Stream: Inlet conditions";
            }
            else
            {
                ret.Temp = this.db.GetVal(String.Format("{0}.scenario.ubhl.o.Te", scName), Double.NaN);
                ret.Pres = this.db.GetVal(String.Format("{0}.scenario.ubhl.o.Pe", scName), Double.NaN);
                ret.Desc = "API Sizing Stream: Exist conditions";
            }

            return ret;
        }
    }
}
