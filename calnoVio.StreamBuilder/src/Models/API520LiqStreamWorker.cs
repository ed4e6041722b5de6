/*
 * Builds the liquid relief stream input for one scenario. The constructor fixes the upper-cased
 * stream name and registers the scenario name. GetInputObj later reads the scenario's mixture,
 * class, apilrv mass fractions, area, discharge coefficient, mass flow and set conditions, and
 * packs them into a new DoStreamInObj. The phase and flag fields are fixed to a liquid-only
 * setting, so only the values read for the scenario vary.
 */
using System;
using calnoVio.DBObj;

namespace calnoVio.StreamBuilder.Models
{
    //FERC Liquid stream, the relieving conditions
    public class Api520LiqStreamWorker : BaseStreamWorker
    {
        private string scName;

        /// <summary>
        /// With no stream name given, the name becomes the scenario name plus "-LIQUID RELIEF
        /// SIZE", upper-cased by the other constructor.
        /// </summary>
        public Api520LiqStreamWorker(string scName)
            : this(scName, (scName + "-LIQUID RELIEF SIZE"))
        { }

        public Api520LiqStreamWorker(string scName, string streamName)
        {
            this.scName = scName;
            this.stream = streamName.ToUpper();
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

            var mfrac = this.db.GetList(String.Format("{0}.scenario.apilrv.i.mfrac", scName));
            base.SetFrac(ret, mixName, mfrac);
            base.SetEos(scName, ret);

            var op = this.db.GetVal(String.Format("{0}.scenario.apilrv.i.op", scName), Double.NaN);
            var Pset = this.db.GetVal(String.Format("{0}.scenario.apilrv.i.Pset", scName), Double.NaN);
            var Tset = this.db.GetVal(String.Format("{0}.scenario.apilrv.i.Tset", scName), Double.NaN);

            var areaTotal   = this.db.GetVal(String.Format("{0}.scenario.apilrv.i.A", scName), Double.NaN);
            var CDischarge = this.db.GetVal(String.Format("{0}.scenario.apilrv.i.Cd", scName), Double.NaN);
            // The effective area is the product of the two values read, so a NaN in either gives a
            // NaN area.
            ret.Area = CDischarge * areaTotal;
            ret.Mdot = this.db.GetVal(String.Format("{0}.scenario.apilrv.i.Mdot", scName), Double.NaN);

            // Only the part of Pset above 101325 is raised by op percent. For example, Pset
            // 1101325 and op 10 give 1.1 × 1000000 + 101325 = 1201325.
            ret.Pres = (1d + op / 100d) * (Pset - 101325) + 101325;

            ret.Temp = Tset; 

            ret.Desc = "Liquid Relief Stream";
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
            ret.Vap = 0;
            ret.Liq = 1;
            ret.Vof = 0;

            return ret;
        }
    }
}
