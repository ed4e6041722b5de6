/*
 * Builds the liquid thermal relief stream input for one scenario from the liqthrel keys. Unlike
 * the API 520 liquid worker, mass flow and area come from output keys (o.Mdot, o.Ah). Temperature
 * and pressure are the set values taken as they stand, with no overpressure added. The phase
 * fields are fixed to liquid only.
 */
using System;
using calnoVio.DBObj;

namespace calnoVio.StreamBuilder.Models
{
    //FERC Liquid stream, the relieving conditions
    public class LiqThermalStreamWorker : BaseStreamWorker
    {
        private string scName;

        /// <summary>
        /// The default stream name is the scenario name plus "-LIQUID THERMAL RELIEF SIZE",
        /// upper-cased by the other constructor.
        /// </summary>
        public LiqThermalStreamWorker(string scName)
            : this(scName, (scName + "-LIQUID THERMAL RELIEF SIZE"))
        { }
        
        public LiqThermalStreamWorker(string scName, string streamName)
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
            base.SetEos(scName, ret);
            ret.StreamName = this.stream; 
            ret.Mixture = mixName; 
            ret.Class = mixClass; 

            var mfrac = this.db.GetList(String.Format("{0}.scenario.liqthrel.i.mfrac", scName));
            base.SetFrac(ret, mixName, mfrac);

            ret.Mdot = this.db.GetVal(String.Format("{0}.scenario.liqthrel.o.Mdot", scName), Double.NaN);
            
            var maxArea = this.db.GetVal(String.Format("{0}.scenario.liqthrel.o.Ah", scName), Double.NaN);
            var CDliqthrv = this.db.GetVal(String.Format("{0}.scenario.liqthrel.i.Cd", scName), Double.NaN);
            // The effective area is Cd times the stored Ah; a NaN in either gives a NaN area.
            ret.Area = CDliqthrv * maxArea;

            // The set temperature and pressure are used directly, unlike the overpressure formula
            // in the API 520 workers.
            ret.Temp = this.db.GetVal(String.Format("{0}.scenario.liqthrel.i.Tset", scName), Double.NaN);
            ret.Pres = this.db.GetVal(String.Format("{0}.scenario.liqthrel.i.Pset", scName), Double.NaN);

            ret.Desc = "Liquid Thermal Relief Stream";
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
