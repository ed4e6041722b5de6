/*
 * Reports a steam relief scenario sized with API 520. AfterRead pulls the required area and relief
 * rate from the data store, taking inputs or outputs depending on whether the rate is being
 * estimated, and sets a steam-type label. WireSection drops the temperature row for saturated
 * steam before the inherited wiring fills the section. Extension properties map steam values onto
 * the shared capacity names, with the steam temperature serving as the relief temperature and the
 * relief rate as the device capacity.
 */
using System.Collections.Generic;
using System.Windows.Documents;
using calnoVio.ioUnit;
using calnoVio.Report.Common;
using calnoVio.Report.Reports;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model.Methods
{
    public class ApiReliefSteamObj : ApiReliefBaseObj, ICapacityObj
    {
        private const string modelUnitSystem = "flow";

        // Convenience
        public ApiReliefSteamObj(string name, bool shouldLoad = true)
            : base(name, shouldLoad)
        { }
        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }

        public override void WireSection(Section section)
        {
            // Saturated steam has no steam temperature to show, so the tr_temp row is taken out of
            // its row group before base.WireSection runs over the section.
            if (!IsSuperheatedSteam)
            {
                // Remove SteamTemp from report file
                TableRow tr_temp = section.GetElementByName<TableRow>("tr_temp");
                (tr_temp.Parent as TableRowGroup).Rows.Remove(tr_temp);
            }

            base.WireSection(section);
        }
        public override string Key { get { return "scenario.apisteam"; } }
        public override string GetDocName()
        {
            if (EstimateRate)
                return "ApiReliefSteamRateSection";

            return "ApiReliefSteamAreaSection";
        }
        public override void AfterRead()
        {
            string key;

            // When the rate is estimated, the area is an input and the rate a result, so area
            // comes from i.A and rate from o.Mdot; otherwise the roles swap. For a scenario named
            // S2, the first key is S2.scenario.apisteam.i.A. NaN is passed as the fallback to each
            // GetVal.
            if (EstimateRate)
            {
                key = string.Format("{0}.{1}.i.A", Name, Key);
                RequiredArea = new Quantity(UnitConverter.AREA, db.GetVal(key, double.NaN));

                key = string.Format("{0}.{1}.o.Mdot", Name, Key);
                ReliefRate = new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, db.GetVal(key, double.NaN));
            }
            else
            {
                key = string.Format("{0}.{1}.o.A", Name, Key);
                RequiredArea = new Quantity(UnitConverter.AREA, db.GetVal(key, double.NaN));

                key = string.Format("{0}.{1}.i.Mdot", Name, Key);
                ReliefRate = new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, db.GetVal(key, double.NaN));
            }

            // The label is derived from IsSuperheatedSteam rather than read from the store.
            SteamType = IsSuperheatedSteam ? "Superheated steam" : "Saturated steam";
        }

        [ScAttribute("opt")]
        public override bool EstimateRate { get; set; }

        [ScAttribute("iopt")]
        public bool IsSuperheatedSteam { get; set; }

        [ScQuantityAttribute("Temp", UnitType = UnitConverter.TEMP)]
        public Quantity SteamTemp { get; set; }

        [ScAttribute("Ksh", true)]
        public double SuperHeatFactor { get; set; }

        // Flows need rounding
        [ScFormatAttribute("#,0.00", NanMethod.Dash)]
        public override DivQuantity ReliefRate { get; set; }

        [ScAreaFormat]
        public override Quantity RequiredArea { get; set; }

        public string SteamType { get; private set; }

        // EXTENSION 
        public Quantity ReliefT { get { return SteamTemp; } }
        /// <summary>
        /// Steam cases carry no back pressure; this is always null, so callers must not read SiVal
        /// from it.
        /// </summary>
        public Quantity BackP { get { return null; } }
        /// <summary>
        /// Device capacity equals the relief rate set in AfterRead.
        /// </summary>
        public DivQuantity DeviceCapacity { get { return ReliefRate; } }
        public string OutletT { get { return ""; } }
        public string ExitTemperature { get { return ""; } }

        /// <summary>
        /// Support is tested before Stability; only capacity titles mark a spare pipe, and comment
        /// titles always use the piping name.
        /// </summary>
        public string GetCommentsSectionTitle(CapacityScenario capSc)
        {
            if (capSc.ModelProperty.HasFlag(ModelPropertyEnum.Support))
                return "STEAM RELIEF USING API 520 COMMENTS";
            else if (capSc.ModelProperty.HasFlag(ModelPropertyEnum.Stability))
                return string.Format("RELIEF STABILITY COMMENTS - {0}", capSc.Piping.Name);


            if (capSc.Piping.IsSpare)
                return string.Format("RELIEF CAPACITY COMMENTS - {0}[SPARE]", capSc.Piping.Name);

            return string.Format("RELIEF CAPACITY COMMENTS - {0}", capSc.Piping.Name);
        }
        public override string GetDataSectionTitle(CapacityScenario capSc)
        {
            if (capSc.ModelProperty.HasFlag(ModelPropertyEnum.Support))
                return "STEAM RELIEF USING API 520 INFORMATION";

            string aliasName;
            // Data titles name the relief device when the scenario has one, otherwise the piping;
            // the Support title uses neither.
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
