/*
 * Reports a vapor relief scenario sized with API 520, choosing a rate or an area layout and
 * building section titles from the scenario's flags. Outlet and exit temperatures are stored as
 * numbers and exposed as display strings, which are empty when the value is NaN.
 */
using System.Collections.Generic;
using calnoVio.Report.Common;
using calnoVio.Report.Reports;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model.Methods
{
    public class ApiReliefVapObj : ApiReliefBase2Obj, ICapacityObj
    {
        private const string modelUnitSystem = "flow";

        // Convenience
        public ApiReliefVapObj(string name, bool shouldLoad = true)
            : base(name, shouldLoad)
        { }

        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }
        public override string Key { get { return "scenario.apigrv"; } }
        /// <summary>
        /// EstimateRate true selects the rate layout, false the area layout.
        /// </summary>
        public override string GetDocName()
        {
            if (EstimateRate)
                return "ApiReliefVapRateSection";

            return "ApiReliefVapAreaSection";
        }

        [ScAttribute("copt")]
        public override bool EstimateRate { get; set; }

        [ScValAttribute("scfh", true)]
        public double SCFH { get; set; }
        [ScUnitAttribute("T", true, Unit = UnitName.Temp)]
        public double OutletTVal { get; set; }
        public string OutletT
        {
            get
            {
                // NaN means no temperature and shows as an empty cell; otherwise the value gets
                // two decimals with grouping, so 1234.5 becomes 1,234.50.
                if (double.IsNaN(OutletTVal))
                    return "";

                return OutletTVal.ToString("#,0.00");
            }
        }

        [ScUnitAttribute("T", true, Unit = UnitName.Temp)]
        public double ExitTVal { get; set; }
        public string ExitTemperature
        {
            get
            {
                // Same rule as OutletT, applied to ExitTVal.
                if (double.IsNaN(ExitTVal))
                    return "";

                return ExitTVal.ToString("#,0.00");
            }
        }

        public string GetCommentsSectionTitle(CapacityScenario capSc)
        {
            // Support wins over Stability when both flags are set; spare pipes get a [SPARE]
            // suffix only on capacity titles.
            if (capSc.ModelProperty.HasFlag(ModelPropertyEnum.Support))
                return "VAPOR RELIEF USING API 520 COMMENTS";
            else if (capSc.ModelProperty.HasFlag(ModelPropertyEnum.Stability))
                return string.Format("RELIEF STABILITY COMMENTS - {0}", capSc.Piping.Name);

            // Capacity Scenario
            if (capSc.Piping.IsSpare)
                return string.Format("RELIEF CAPACITY COMMENTS - {0}[SPARE]", capSc.Piping.Name);

            return string.Format("RELIEF CAPACITY COMMENTS - {0}", capSc.Piping.Name);
        }
        public override string GetDataSectionTitle(CapacityScenario capSc)
        {
            if (capSc.ModelProperty.HasFlag(ModelPropertyEnum.Support))
                return "VAPOR RELIEF USING API 520 INFORMATION";

            string aliasName;
            // The relief device name is preferred when the scenario has a device, with the piping
            // name as the fallback for stability and capacity titles.
            if (capSc.ReliefDevice == null)
                aliasName = capSc.Piping.Name;
            else
                aliasName = capSc.ReliefDevice.Name;

            if (capSc.ModelProperty.HasFlag(ModelPropertyEnum.Stability))
                return string.Format("{0} RELIEF STABILITY INFORMATION", aliasName);


            return string.Format("{0} RELIEF CAPACITY INFORMATION", aliasName);
        }
        public bool HasLiq { get { return false; } }
        public bool HasVap { get { return true; } }
        public override void GetPageValues(Dictionary<string, string> dict)
        {

        }
    }

}
