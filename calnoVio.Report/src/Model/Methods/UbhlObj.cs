using calnoVio.ioUnit;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;

namespace calnoVio.Report.Model.Methods
{
    /// <summary>
    /// Represantion for UBHL calculation
    /// </summary>
    public class UbhlObj : CalcObject, ICapacityObj
    {
        /// <summary>
        /// WireSection also sets this system as the global one before it fills the tables.
        /// </summary>
        const string modelUnitSystem = "flow";

        //fill them when we know table rows numbers based on stream numbers
        /// <summary>
        /// list of inlet name stored string
        /// </summary>
        public List<string> InletStreams = new List<string>();

        /// <summary>
        /// List of outlet name store string
        /// </summary>
        public List<string> OutletStreams = new List<string>();

        /// <summary>
        /// Available Qdot to account for the latent heat of vaporisation in Btu/lb
        /// </summary>
        public List<string> QDotNames = new List<string>();


        /// <summary>
        /// Create UBHL method
        /// </summary>
        public UbhlObj(string name)
            : base(name, true)
        {

        }

        /// <summary>
        /// Gets the single unit system we used for unit casting.
        /// </summary>
        /// <returns>The system of units represented by this report object.</returns>
        public override String theUnitSystem()
        {
            // Same system that WireSection applies globally.
            return modelUnitSystem;
        }

        /// <summary>
        /// Key = scenario.ubhl
        /// </summary>
        public override string Key { get { return "scenario.ubhl"; } }

        /// <summary>
        /// table section name for monogram
        /// </summary>
        /// <returns></returns>
        public override string GetDocName()
        {
            // Must match the report section template that WireSection looks up by element names.
            return "UbhlSection";
        }


        /// <summary>
        /// Wire for the table
        /// </summary>
        /// <param name="sec"></param>
        public override void WireSection(System.Windows.Documents.Section sec)
        {
            // Both global unit settings are switched before wiring, so every value on this page is
            // cast in flow units; the change stays in effect after the call.
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;

            //wire top
            TableRowGroup trg = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_ubhl_inputs");

            //see if we need show those 2 rows: "DH_min","DH_user"
            TableRow trDHMin = null;
            TableRow trDHUser = null;

            // Finds the two optional latent-heat rows by their template names.
            foreach (TableRow row in trg.Rows)
            {
                if (row.Name == "tr_min_heat")
                    trDHMin = row;
                else if (row.Name == "tr_user_heat")
                    trDHUser = row;
            }

            // If the template has no such row, Remove is given null.
            if (!HasSetMinLatentHeat) trg.Rows.Remove(trDHMin);
            if (!HasUserLatentHeat) trg.Rows.Remove(trDHUser);


            //wire stream info
            TableRowGroup trgInStream = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_ubhl_in_stream");
            // The first row is kept as serialized XAML so a fresh copy can be parsed for each
            // entry, then the sample rows are cleared.
            string streamRowTemp = XamlWriter.Save(trgInStream.Rows[0]);
            trgInStream.Rows.Clear();

            // The outlet group reuses the inlet row template, and its own sample rows are cleared.
            TableRowGroup trgOutStream = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_ubhl_out_stream");
            trgOutStream.Rows.Clear();

            TableRowGroup trgQDot = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_ubhl_qdot");
            string qdotRowTemp = XamlWriter.Save(trgQDot.Rows[0]);
            trgQDot.Rows.Clear();

            // wire UBHL
            ObjectHelper.WireObject<Section, UbhlObj>(sec, this);

            //inlet streams
            InletStreams.Sort();
            // Streams were sorted just above, so rows come out in name order, not in stored order.
            foreach (string stream in InletStreams)
            {
                AddStreamRow(streamRowTemp, trgInStream, stream);
            }
            //outlet streams
            OutletStreams.Sort();
            foreach (string stream in OutletStreams)
            {
                AddStreamRow(streamRowTemp, trgOutStream, stream);
            }
            //qdots
            try
            {
                // QDotData is indexed by the name's position, so the two lists must line up; if
                // QDotData is shorter, the rest of the rows are silently dropped.
                for (int i = 0; i < QDotNames.Count; i++)
                {
                    // Converted to the power unit and shown with up to two decimals, for example
                    // 12345.678 becomes "12,345.68".
                    string qdot = UnitTool.ToPower(this.QDotData[i]).ToString("#,0.##");
                    var dict = new Dictionary<string, string>() { { "@QDotName", this.QDotNames[i] }, { "@QDotVal", qdot } };
                    TableRow tr = XamlReader.Parse(qdotRowTemp) as TableRow;
                    ObjectHelper.WireDict(tr, dict);
                    trgQDot.Rows.Add(tr);
                }
            }
            catch (Exception ex)
            {
                // Any failure here ends the q-dot rows without stopping the page.
                var msgLogJunk = ex.Message;
            }
        }

        void AddStreamRow(string streamRowTemp, TableRowGroup trgStream, string streamName)
        {
            // A new Stream object is made from the name for each row to read its values.
            Stream ubhlS = new Stream(streamName);
            // Enthalpy is taken against the chosen reference temperature, which must match the
            // RefTempMsg set in AfterRead.
            double val = IsRefTemp0 ? ubhlS.Enthalpy0 : ubhlS.Enthalpy;
            var dict = new Dictionary<string, string>() {
                {"@Name",ubhlS.Name},
                {"@Temp",ubhlS.Temp.Val.ToString("0.00")},
                {"@MassFlowRate",ubhlS.MassFlowRate.ToString("#,0.00")},
                {"@Enthalpy",val.ToString("#,0.00")}};
            // Fills the placeholders in the serialized row, then parses it into a new row.
            var ss = StringHelper.WireDict(streamRowTemp, dict, true);

            TableRow tr = XamlReader.Parse(ss.ToString()) as TableRow;

            trgStream.Rows.Add(tr);
        }

        /// <summary>
        /// Read from database, attach for later wiring
        /// </summary>
        public override void AfterRead()
        {
            //four arrays
            int index = 0;
            string desc;
            string key;

            // Reads inlet names for index 0, 1, … and stops at a missing entry or at "..", which
            // ends the list.
            key = string.Format("{0}.{1}.i.{2}.strm", this.Name, Key, index);
            while (db.TryGetVarEntryDesc(key, out desc) && desc.Trim() != "..")
            {
                // "NO FLOW" slots are skipped but still move the index on.
                if (desc != "NO FLOW")
                {
                    InletStreams.Add(desc);
                }
                index++;
                key = string.Format("{0}.{1}.i.{2}.strm", this.Name, Key, index);
            }

            index = 0;
            key = string.Format("{0}.{1}.o.{2}.strm", this.Name, Key, index);
            // Outlets follow the same rules as inlets.
            while (db.TryGetVarEntryDesc(key, out desc) && desc.Trim() != "..")
            {
                if (desc != "NO FLOW")
                {
                    OutletStreams.Add(desc);
                }
                index++;
                key = string.Format("{0}.{1}.o.{2}.strm", this.Name, Key, index);
            }

            index = 0;
            key = string.Format("{0}.{1}.i.{2}.qdot", this.Name, Key, index);
            // A blank description also ends the q-dot list, so names stay packed to match QDotData
            // by position.
            while (db.TryGetVarEntryDesc(key, out desc) && desc.Trim() != ".." && !String.IsNullOrEmpty(desc.Trim()))
            {
                this.QDotNames.Add(desc);
                index++;
                key = string.Format("{0}.{1}.i.{2}.qdot", this.Name, Key, index);
            }


            //temp
            if (IsRefTemp0)
                RefTempMsg = "Reference temperature is set to 0 K";
            else
                RefTempMsg = "Reference temperature is set to 298 K";
        }

        /// <summary>
        /// Set Pressure from relief vent manually
        /// </summary>
        [ScQuantityAttribute("Pset", false, UnitType = UnitConverter.PRES)]
        public Quantity PSet { get; set; }

        /// <summary>
        /// Percentage over pressure
        /// </summary>
        [ScValAttribute("op", false)]
        public double PercentOverP { get; set; }

        /// <summary>
        /// Coeffiscent
        /// </summary>
        [ScValAttribute("Cd", false, Format="0.000")]
        public override double Coeff { get; set; }

        /// <summary>
        /// Backpressure
        /// </summary>
        [ScQuantityAttribute("Pb", false, UnitType = UnitConverter.PRES)]
        public Quantity BackP { get; set; }

        /// <summary>
        /// Vapor fraction
        /// </summary>
        [ScValAttribute("vof", false)]
        public double VaporFraction { get; set; }

        /// <summary>
        /// Available Qdot to account for ...
        /// </summary>
        [ScAttribute("qdot", false, true)]
        public List<double> QDotData { get; set; }

        /// <summary>
        /// Relief Temperature
        /// </summary>
        [ScQuantityAttribute("Tr", false, UnitType = UnitConverter.TEMP)]
        public Quantity ReliefT { get; set; }

        /// <summary>
        /// Latent heat
        /// </summary>
        [ScUnitAttribute("DHv", true, Unit = UnitName.EnergyPerMass)]
        public double LatentHeat { get; set; }

        /// <summary>
        /// Compressibility factor within CapacityTab
        /// </summary>
        [ScValAttribute("Zo", true)]
        public double Compressibility { get; set; }

        /// <summary>
        /// Volflow rate within CapacityTab
        /// </summary>
        [ScValAttribute("scfh", true)]
        public double VolFlowRate { get; set; }

        /// <summary>
        /// Relief Tate
        /// </summary>
        [ScDivQuantityAttribute("Mr", false, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public override DivQuantity ReliefRate { get; set; }

        /// <summary>
        /// Required Area
        /// </summary>
        [ScQuantityAttribute("Area", true, UnitType = UnitConverter.AREA, Format = "#,0.000", Format2 = "0.000E+0", Threshold = 0.01, HasFormat2 = true)]
        public override Quantity RequiredArea { get; set; }

        /// <summary>
        /// Set hasMinLatentHeat done?
        /// </summary>
        [ScBoolAttribute("usedhmin", false)]
        public bool HasSetMinLatentHeat { get; set; }

        /// <summary>
        /// Get minimum latent heat value
        /// </summary>
        [ScUnitAttribute("user.dhmin", false, Unit = UnitName.EnergyPerMass)]
        public double MinLatentHeat { get; set; }

        /// <summary>
        /// Set user used latent heat done?
        /// </summary>
        [ScBoolAttribute("usedh", false)]
        public bool HasUserLatentHeat { get; set; }

        /// <summary>
        /// Get latent heat which user used
        /// </summary>
        [ScUnitAttribute("user.dh", false, Unit = UnitName.EnergyPerMass)]
        public double UserLatentHeat { get; set; }

        /// <summary>
        /// Is refence temperator = 0 Kelvin
        /// </summary>
        [ScBoolAttribute("user.zeroT", false)]
        public bool IsRefTemp0 { get; set; }

        /// <summary>
        /// Message on referece temperature
        /// </summary>
        public string RefTempMsg { get; private set; }

        /// <summary>
        /// Get value for UI from hashtable, no need to do anything
        /// </summary>
        /// <param name="dict"></param>
        public override void GetPageValues(Dictionary<string, string> dict)
        {
        }

        /// <summary>
        /// Wire balance
        /// </summary>
        /// <param name="sec"></param>
        /// <param name="capSc"></param>
        public void WireCapacitySection(Section sec, CapacityScenario capSc)
        {
            // The capacity scenario is not used; this wires the same page as the main section.
            WireSection(sec);
        }

        /// <summary>
        /// Capacity tab section name
        /// </summary>
        /// <param name="capSc"></param>
        /// <returns></returns>
        public string GetCommentsSectionTitle(CapacityScenario capSc)
        {
            // Stability is checked first, so a stability scenario never gets the "[SPARE]" suffix
            // here.
            if (capSc.ModelProperty.HasFlag(ModelPropertyEnum.Stability))
            {
                return string.Format("RELIEF STABILITY COMMENTS - {0}", capSc.Piping.Name);
            }
            else
            {
                if (capSc.Piping.IsSpare)
                    return string.Format("RELIEF CAPACITY COMMENTS - {0}[SPARE]", capSc.Piping.Name);
                else
                    return string.Format("RELIEF CAPACITY COMMENTS - {0}", capSc.Piping.Name);
            }
        }

        /// <summary>
        /// Capacity tab text
        /// </summary>
        /// <param name="capSc"></param>
        /// <returns></returns>
        public string GetDataSectionTitle(CapacityScenario capSc)
        {
            string title;

            string searchName = capSc.ModelProperty.HasFlag(ModelPropertyEnum.Stability) ? "STABILITY" : "CAPACITY";
            // Outside support mode a spare gets no "[SPARE]" suffix.
            if (!capSc.ModelProperty.HasFlag(ModelPropertyEnum.Support))
            {
                title = string.Format("RELIEF {0} - {1}", searchName, capSc.Piping.Name);
            }
            else
            {
                // Returns at once; the result is the same as assigning title and falling through.
                if (capSc.Piping.IsSpare)
                    return string.Format("RELIEF {0} (SUPPORT) - {1}[SPARE]", searchName, capSc.Piping.Name);
                else
                    title = string.Format("RELIEF {0} (SUPPORT) - {1}", searchName, capSc.Piping.Name);
            }

            return title;
        }

        /// <summary>
        /// Highlight stream on new Model screen.
        /// </summary>
        /// <param name="prop"></param>
        /// <returns></returns>
        public bool ShouldGetStreamSection(ModelPropertyEnum prop)
        {
            // Always true, whatever property is passed in.
            return true;
        }

        #region ICapacityObj Members, as in CapacityUbhlObj

        [ScQuantity("Pr", false, UnitType = UnitConverter.PRES)]
        public Quantity ReliefP { get; set; }

        public bool HasLiq { get { return false; } }

        public bool HasVap { get { return true; } }

        public DivQuantity DeviceCapacity { get { throw new NotImplementedException(); } }

        public double PercentPDrop { get { throw new NotImplementedException(); } }

        public double PercentBackP { get { throw new NotImplementedException(); } }

        public string OutletT { get { throw new NotImplementedException(); } }

        public string ExitTemperature { get { throw new NotImplementedException(); } }

        #endregion
    }
}
