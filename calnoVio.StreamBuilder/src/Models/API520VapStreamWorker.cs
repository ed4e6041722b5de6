/*
 * Builds the vapour relief stream input for one scenario from the apigrv keys, at either inlet or
 * exit conditions. The side is chosen once, by the constructor's isInlet flag. GetInputObj reads
 * composition, area, discharge coefficient and mass flow the same way for both sides. Temperature
 * and pressure then come either from the set conditions raised by the overpressure percentage or
 * from the stored output T and P. All other fields are fixed to an all-vapour setting.
 */
using System;
using calnoVio.DBObj;

namespace calnoVio.StreamBuilder.Models
{
    //FERC vapor stream, the relieving conditions
    public class Api520VapStreamWorker : BaseStreamWorker
    {
        private string scName;
        /// <summary>
        /// Fixed at construction; selects which temperature and pressure pair GetInputObj uses.
        /// </summary>
        private bool isInlet;

        /// <summary>
        /// The default name is the scenario name plus "-VAPOR SIZE" for both the inlet and the exit
        /// case. Inlet and exit workers for one scenario therefore need the explicit-name
        /// constructor to get different names.
        /// </summary>
        public Api520VapStreamWorker(string scName, bool isInlet)
            : this(scName, (scName + "-VAPOR SIZE"), isInlet)
        { }

        public Api520VapStreamWorker(string scName, string streamName, bool isInlet)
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
            ret.StreamName = this.stream; 
            ret.Mixture = mixName; 
            ret.Class = mixClass; 

            var mfrac = this.db.GetList(String.Format("{0}.scenario.apigrv.i.mfrac", scName));
            base.SetFrac(ret, mixName, mfrac);
            base.SetEos(scName, ret);

            var areaTotal   = this.db.GetVal(String.Format("{0}.scenario.apigrv.i.A", scName), Double.NaN); 
            var CDischarge  = this.db.GetVal(String.Format("{0}.scenario.apigrv.i.Cd", scName), Double.NaN);
            ret.Area = CDischarge * areaTotal;
            ret.Mdot = this.db.GetVal(String.Format("{0}.scenario.apigrv.i.Mdot", scName), Double.NaN);

            // The exit temperature and pressure are read even when isInlet is true; only the
            // branch below decides which values are used.
            var Tr = this.db.GetVal(String.Format("{0}.scenario.apigrv.o.T", scName), Double.NaN); 
            var Pr = this.db.GetVal(String.Format("{0}.scenario.apigrv.o.P", scName), Double.NaN); 

            var op = this.db.GetVal(String.Format("{0}.scenario.apigrv.i.op", scName), Double.NaN);
            var Pset = this.db.GetVal(String.Format("{0}.scenario.apigrv.i.Pset", scName), Double.NaN);
            var Tset = this.db.GetVal(String.Format("{0}.scenario.apigrv.i.Tset", scName), Double.NaN);
            var Pb = this.db.GetVal(String.Format("{0}.scenario.apigrv.i.Pb", scName), Double.NaN);

            if (this.isInlet)
            {
                ret.Temp = Tset;
                // The inlet pressure is Pset with its excess over 101325 scaled by 1 + op/100. For
                // example, Pset 301325 and op 10 give 1.1 × 200000 + 101325 = 321325.
                ret.Pres = (1d + op / 100d) * (Pset - 101325) + 101325;
                ret.Desc = "API Sizing Stream: Inlet conditions";
            }
            else
            {
                ret.Temp = Tr;
                ret.Pres = Pr;
                ret.Desc = "API Sizing Stream: Exist conditions";
            }

            ret.IsPc = 0;
            ret.Eta = 0;
            ret.Dt = 1800;
            ret.T = 0;
            ret.TP = 0;
            ret.VF = 0;
            ret.BubP = 0;
            ret.BubT = 0;
            ret.DewP = 0;
            ret.DewT = 0;

            ret.Vap = 1; 
            ret.Liq = 0;
            ret.Vof = 1;

            return ret;
        }
    }
}
