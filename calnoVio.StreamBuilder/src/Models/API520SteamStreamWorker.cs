/*
 * Builds the steam relief stream input for one scenario from the apisteam keys. It follows the
 * same pattern as the liquid relief worker, with three differences. The composition is a single
 * fraction of 1 rather than a stored list. The mass flow comes from an output key or an input key
 * depending on a flag. The phase fields are set for all vapour. Temperature is never assigned
 * here, so it keeps whatever value a new DoStreamInObj starts with.
 */
using System;
using System.Collections.Generic;
using calnoVio.DBObj;

namespace calnoVio.StreamBuilder.Models
{
    //FERC Steam stream, the relieving conditions
    public class Api520SteamStreamWorker : BaseStreamWorker
    {
        private string scName;

        /// <summary>
        /// The default stream name is the scenario name plus "-V", upper-cased by the other
        /// constructor.
        /// </summary>
        public Api520SteamStreamWorker(string scName)
            : this(scName, (scName + "-V"))
        { }

        public Api520SteamStreamWorker(string scName, string streamName)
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

            // No mass-fraction list is read from the scenario; a one-entry list holding 1 is
            // passed to SetFrac instead.
            List<Double> mfrac = new List<Double>() {1d};
            base.SetFrac(ret, mixName, mfrac);
            base.SetEos(scName, ret);

            var areaTotal   = this.db.GetVal(String.Format("{0}.scenario.apisteam.i.A", scName), Double.NaN);
            var CDischarge = this.db.GetVal(String.Format("{0}.scenario.apisteam.i.Cd", scName), Double.NaN);
            ret.Area = CDischarge * areaTotal;

            // When the opt flag is true the output key o.Mdot supplies the mass flow; otherwise
            // the input key i.Mdot does.
            if (this.db.GetBool(String.Format("{0}.scenario.apisteam.i.opt", scName), false))
                ret.Mdot = this.db.GetVal(String.Format("{0}.scenario.apisteam.o.Mdot", scName), Double.NaN);
            else
                ret.Mdot = this.db.GetVal(String.Format("{0}.scenario.apisteam.i.Mdot", scName), Double.NaN);

            var op    = this.db.GetVal(String.Format("{0}.scenario.apisteam.i.op", scName), Double.NaN);
            var Pset  = this.db.GetVal(String.Format("{0}.scenario.apisteam.i.Pset", scName), Double.NaN);

            // This is the same overpressure rule as the liquid worker. For example, Pset 601325
            // and op 21 give 1.21 × 500000 + 101325 = 706325.
            ret.Pres = (1d + op / 100d) * (Pset - 101325) + 101325;

            ret.Desc = "Steam Relief using API 520 Sizing Stream";
            ret.IsPc = 0;
            ret.Eta = 0;
            ret.Dt = 1800;
            ret.T = 0;
            ret.TP = 0;
            ret.VF = 0;
            ret.BubP = 0;
            ret.BubT = 0;
            ret.DewP = 0;
            // DewT is 1 here, while the other workers in this folder set it to 0.
            ret.DewT = 1;
            ret.Vap = 1;
            ret.Liq = 0;
            ret.Vof = 1;

            return ret;
        }
    }
}
