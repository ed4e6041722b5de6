/*
 * Builds the stream input for a vapor sizing scenario from database entries prefixed by the
 * scenario name. The constructor fixes the scenario, the upper-cased stream name and the inlet or
 * exit choice, and writes the scenario name to the database. GetInputObj then reads mixture,
 * fractions, flow and area, picks inlet or exit temperature and pressure, and marks the stream as
 * all vapor.
 */
using System;

namespace calnoVio.StreamBuilder.Models
{
    public class VapFireApi520StreamWorker : BaseStreamWorker
    {
        private string scName;
        private bool isInlet;
        public VapFireApi520StreamWorker(string scName, bool isInlet)
            : this(scName, scName + "-VAPOR SIZE", isInlet) { }
        public VapFireApi520StreamWorker(string scName, string streamName, bool isInlet)
        {
            this.scName = scName;
            this.stream = streamName.ToUpper();
            this.isInlet = isInlet;

            this.db.SetVarEntryDesc("scenario.i.Name", scName, 0);
        }
        internal override DoStreamInObj GetInputObj()
        {
            var mixname = db.GetDesc($"{scName}.scenario.i.Mixture", "");
            var nclass = db.GetInt($"{scName}.scenario.i.Class", 0);

            var doStrObj = new DoStreamInObj();
            SetEos(scName, doStrObj);
            doStrObj.StreamName = stream;
            doStrObj.Mixture = mixname;
            doStrObj.Class = nclass;

            var frac = db.GetList($"{scName}.scenario.qszfirev.apigrv.i.mfrac");
            SetFrac(doStrObj, mixname, frac);

            doStrObj.Mdot = db.GetVal($"{scName}.scenario.qszfirev.apigrv.i.Mdot", double.NaN);
            double Aeff = db.GetVal($"{scName}.scenario.qszfirev.apigrv.i.A", double.NaN);
            double Cd = db.GetVal($"{scName}.scenario.qszfirev.apigrv.i.Cd", double.NaN);
            // Missing entries default to NaN, so a missing Cd or A makes Area NaN.
            doStrObj.Area = Cd * Aeff;

            if (isInlet)
            {
                doStrObj.Temp = db.GetVal($"{scName}.scenario.qszfirev.apigrv.i.Tset", double.NaN);
                var Pset = db.GetVal($"{scName}.scenario.qszfirev.apigrv.i.Pset", double.NaN);
                var overPress = db.GetVal($"{scName}.scenario.qszfirev.apigrv.i.op", double.NaN);
                // Overpressure is a percent of gauge set pressure, with 101325 Pa as atmosphere.
                // For example, Pset 201325 and op 10 give 1.1 × 100000 + 101325 = 211325.
                doStrObj.Pres = (1 + overPress / 100) * (Pset - 101325) + 101325;

                doStrObj.Desc = "API/CCPS Sizing Stream: Inlet conditions";
            }
            else
            {
                // Exit conditions come straight from the outlet entries, with no overpressure
                // applied.
                doStrObj.Temp = db.GetVal($"{scName}.scenario.qszfirev.apigrv.o.T", double.NaN);
                doStrObj.Pres = db.GetVal($"{scName}.scenario.qszfirev.apigrv.o.P", double.NaN);

                doStrObj.Desc = "API/CCPS Sizing Stream: Exit conditions";
            }

            doStrObj.IsPc = 0;
            doStrObj.Eta = 0;

            doStrObj.Dt = 1800;
            doStrObj.T = 0;
            doStrObj.TP = 0;
            doStrObj.VF = 0;
            doStrObj.BubP = 0;
            doStrObj.BubT = 0;
            doStrObj.DewP = 0;
            doStrObj.DewT = 0;
            // Vap, Liq and Vof together mark the stream as fully vapor.
            doStrObj.Vap = 1;
            doStrObj.Liq = 0;
            doStrObj.Vof = 1;

            return doStrObj;
        }
    }
}
