/*
 * Builds vapour thermal relief stream input for one scenario from the vapthrel keys, at inlet or
 * exit conditions chosen by the constructor's isInlet flag. Mass flow and area come from output
 * keys, with the area scaled by Cd. Both temperature and pressure pairs are output keys as well.
 * The phase fields are fixed to all vapour, and Zeta is fixed to 1.
 */
using System;
using calnoVio.DBObj;

namespace calnoVio.StreamBuilder.Models
{
    //FERC vapor stream, the relieving conditions
    public class VapThermalStreamWorker : BaseStreamWorker
    {
        private bool isInlet;
        private string scName;

        /// <summary>
        /// The default name is the scenario name plus "-INLET" or "- OUTLET" (with the space),
        /// upper-cased, so inlet and exit workers get different names.
        /// </summary>
        public VapThermalStreamWorker(string scName, bool isInlet)
            : this(scName, (scName + (isInlet ? "-INLET" : "- OUTLET")), isInlet)
        { }

        public VapThermalStreamWorker(string scName, string streamName, bool isInlet)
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

            var mfrac = this.db.GetList(String.Format("{0}.scenario.vapthrel.i.mfrac", scName));
            base.SetFrac(ret, mixName, mfrac);

            var maxArea = this.db.GetVal(String.Format("{0}.scenario.vapthrel.o.Ah", scName), Double.NaN);
            var CDscv = this.db.GetVal(String.Format("{0}.scenario.vapthrel.i.Cd", scName), Double.NaN);
            // The effective area is Cd times Ah; a NaN in either gives a NaN area.
            ret.Area = (CDscv * maxArea);
            ret.Mdot = this.db.GetVal(String.Format("{0}.scenario.vapthrel.o.Mdot", scName), Double.NaN); 

            // The inlet uses o.Tr and o.Pr and the exit uses o.Te and o.Pe; all four are output
            // keys.
            if (isInlet)
            {
                ret.Temp = this.db.GetVal(String.Format("{0}.scenario.vapthrel.o.Tr", scName), Double.NaN);
                ret.Pres = this.db.GetVal(String.Format("{0}.scenario.vapthrel.o.Pr", scName), Double.NaN);
                ret.Desc = "Inlet conditions";
            }
            else
            {
                ret.Temp = this.db.GetVal(String.Format("{0}.scenario.vapthrel.o.Te", scName), Double.NaN);
                ret.Pres = this.db.GetVal(String.Format("{0}.scenario.vapthrel.o.Pe", scName), Double.NaN);
                ret.Desc = "Exit conditions";
            }

            ret.IsPc = 0;
            ret.Zeta = 1;
            ret.Eta = 0;
            ret.Dt = 1800;
            ret.T = 0;
            ret.TP = 0;
            ret.VF = 0;
            ret.BubP = 0;
            ret.BubT = 0;
            ret.DewP = 0;
            ret.DewT = 0;

            ret.Liq = 0;
            ret.Vap = 1;
            ret.Vof = 1;

            return ret;
        }
    }
}
