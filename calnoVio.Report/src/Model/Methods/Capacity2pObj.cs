/*
 * Reports a two-phase relief capacity scenario. AfterRead, after the base read, looks up values in
 * db under keys that start with Name to set a vapor fraction, the exit Mach number and two values
 * passed through UnitTool.ToForce. The vapor and liquid rates are derived from those values and
 * ReliefRate. WireCapacitySection fills text placeholders in a document section, so it relies on
 * AfterRead having run first.
 */
using System.Windows.Documents;
using calnoVio.ioUnit;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model.Methods
{
    public class Capacity2pObj : CapacityObjBase
    {
        const string modelUnitSystem = "flow";
        private double RateFactor;

        public Capacity2pObj(string name, Piping piping, CapacityScenario capSc) : base(name, piping, capSc)
        {
        }

        public override string Key => "scenario.pipe2p";

        public string theUnitSystem()
        {
            return modelUnitSystem;
        }
        public override void AfterRead()
        {
            base.AfterRead();
            // The key uses the last segment index, NumberOfSeg-1, and the final list entry becomes
            // RateFactor. If the array is absent, RateFactor stays 0, so all of ReliefRate is
            // reported as liquid.
            string bs = $"{Name}.scenario.pipe2p.o.{piping.NumberOfSeg-1}.q";
            if (db.HasArray(bs))
            {
                var ls = db.GetList(bs);
                RateFactor = ls[ls.Count - 1];
            }
            bs = $"{Name}.scenario.pipe2p.o.vrisk";
            // Starting at NaN means that missing data leaves ExitMach as NaN. A NaN value also
            // fails the Mach limit comparison, so the run is never turned red.
            ExitMach = double.NaN;
            if (db.TryGetLongData(bs, out var li) && li.Count >= 3)
            {
                if (li[2] is calnoVio.DBObj.VarData vd)
                {
                    ExitMach = vd.Val;
                }
                // Entries 4 and 5 are read only when at least six entries exist. Otherwise ExitSS
                // and MaxSS keep their earlier values.
                if (li.Count >= 6)
                {
                    if (li[4] is calnoVio.DBObj.VarData vdd)
                    {
                        ExitSS = UnitTool.ToForce(vdd.Val);
                    }
                    if (li[5] is calnoVio.DBObj.VarData vdd2)
                    {
                        MaxSS = UnitTool.ToForce(vdd2.Val);
                    }
                }
            }
        }

        [ScFormat("0.00")]
        public double ExitMach { get; set; }

        [ScFormat("#,0.00")]
        public DivQuantity VapFlowRate => RateFactor * ReliefRate;

        /// <summary>
        /// Liquid is the remainder: with ReliefRate 10 and RateFactor 0.3, the vapor rate is 3 and
        /// the liquid rate is 7.
        /// </summary>
        [ScFormat("#,0.00")]
        public DivQuantity LiqFlowRate => ReliefRate - VapFlowRate;

        [ScFormat("#,0.00")]
        public double ExitSS { get;private set; }

        [ScFormat("#,0.00")]
        public double MaxSS { get; private set; }
        public override string GetDocName()
        {
            return "CalcCapacity2pSection";
        }

        public override void WireCapacitySection(Section sec, CapacityScenario capSc)
        {
            var dc = WireCapacitySectionCommon(sec, capSc);
            if (sec.FindName("run_mach") is Run rm && ExitMach > capSc.MachHighLimit)
            {
                XamlHelper.TurnRed(rm);
            }
            dc.Add("@ReliefT", string.Format("{0:#,0.####}", ReliefT.SiVal.ToTemp()));
            dc.Add("@ReliefP", string.Format("{0:#,0.####}", ReliefP.SiVal.ToP()));
            dc.Add("@BackP", string.Format("{0:#,0.####}", BackP.SiVal.ToP()));
            dc.Add("@ExitT", string.Format("{0:#,0.####}", ExitT.SiVal.ToTemp()));
            dc.Add("@ExitP", string.Format("{0:#,0.####}", ExitP.SiVal.ToP()));
            dc.Add("@VapFlowRate", string.Format("{0:#,0.00}", VapFlowRate.SiVal.ToMassPerTime()));
            dc.Add("@LiqFlowRate", string.Format("{0:#,0.00}", LiqFlowRate.SiVal.ToMassPerTime()));
            // This placeholder shows the sum of the two converted rates, not ReliefRate itself.
            dc.Add("@ReliefRate",string.Format("{0:#,0.00}",LiqFlowRate.SiVal.ToMassPerTime()+VapFlowRate.SiVal.ToMassPerTime()));

            sec.WireDictObject(dc, this);
        }
        public override bool HasLiq => true;
        public override bool HasVap => true;
    }
}
