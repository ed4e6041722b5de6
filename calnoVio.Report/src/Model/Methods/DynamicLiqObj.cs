/*
 * Builds the report section for a liquid-flow scenario by tying tagged input and output quantities
 * to a document and filling its text placeholders. Properties carry ScQuantity, ScDivQuantity,
 * ScVal or ScAttribute tags that pair each value with a name and a unit type. ReliefRate, Coeff
 * and PercentFull are computed when read, from the result lists, the piping and a db lookup.
 * WireSection is where rendering starts: it switches the shared unit system to "flow", edits or
 * clones table row groups depending on the piping count, and then wires in the values gathered by
 * GetPageValues. The unit system is global state, so every UnitTool conversion made during wiring
 * depends on that first assignment.
 */
using calnoVio.Report.Reports;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using calnoVio.ioUnit;
using System;
using System.Collections.Generic;
using System.Windows.Documents;
using System.Windows.Markup;

namespace calnoVio.Report.Model.Methods
{
    public class DynamicLiqObj : DynamicBaseObj
    {
        /// <summary>
        /// Unit-system name shared by theUnitSystem, WireSection and GetPageValues, so every
        /// conversion this object formats uses the same system.
        /// </summary>
        const string modelUnitSystem = "flow";

        /// <summary>
        /// Keeps the piping in the base object; Coeff returns NaN when the other constructor leaves
        /// no piping.
        /// </summary>
        public DynamicLiqObj(string name, Piping piping)
            : base(name, piping)
        {
        }

        public DynamicLiqObj(string name)
            : base(name)
        {
        }

        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }

        /// <summary>
        /// Fixed key string for this scenario type, returned the same way on every read.
        /// </summary>
        public override String Key
        {
            get
            {
                return "scenario.lflow";
            }
        }

        /// <summary>
        /// Fixed name of the document section this object fills.
        /// </summary>
        public override string GetDocName()
        {
            return "CalcDynamicLiqSection";
        }

        #region Properties

        /// <summary>
        /// Inputs from here to rho carry only a tag name and unit type; Format fixes the displayed
        /// decimals where it is given.
        /// </summary>
        [ScQuantity("T", UnitType = UnitConverter.TEMP)]
        public Quantity T
        {
            get; set;
        }
        [ScQuantity("Po", UnitType = UnitConverter.PRES)]
        public Quantity Po
        {
            get; set;
        }
        [ScQuantity("Ps", UnitType = UnitConverter.PRES)]
        public Quantity Ps
        {
            get; set;
        }
        [ScQuantity("Zo", UnitType = UnitConverter.LENGTH, Format = "0.000")]
        public Quantity Zo
        {
            get; set;
        }
        [ScQuantity("Zh", UnitType = UnitConverter.LENGTH, Format = "0.000")]
        public Quantity Zh
        {
            get; set;
        }
        [ScQuantity("Dh", UnitType = UnitConverter.LENGTH, Format = "0.000")]
        public Quantity Dh
        {
            get; set;
        }

        [ScQuantity("rho", UnitType = UnitConverter.DENMASS, Format = "0.000")]
        public Quantity rho
        {
            get; set;
        }

        /// <summary>
        /// Outputs are flagged with IsOutput; Mdota and pmdot are mass-over-time quotients, while
        /// Mfluxa and pmflux are plain doubles.
        /// </summary>
        [ScQuantity("Dur", UnitType = UnitConverter.TIME, IsOutput = true, Format = "0.000")]
        public Quantity Dur
        {
            get; set;
        }

        [ScDivQuantity("Mdota", UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME, IsOutput = true, Format = "0.000")]
        public DivQuantity Mdota
        {
            get; set;
        }
        [ScVal("Mfluxa", IsOutput = true, Format = "0.000")]
        public double Mfluxa
        {
            get; set;
        }

        [ScDivQuantity("pmdot", UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME, IsOutput = true, Format = "0.000")]
        public DivQuantity pmdot
        {
            get; set;
        }
        [ScVal("pmflux", IsOutput = true, Format = "0.000")]
        public double pmflux
        {
            get; set;
        }

        /// <summary>
        /// Per-step series; index 0 is read as the initial state by InitLiqVol, InitLiqMass,
        /// PercentFull and GetPageValues.
        /// </summary>
        [ScAttribute("Vliq", IsOutput = true)]
        public List<Double> Vliq
        {
            get; set;
        }
        [ScAttribute("Mliq", IsOutput = true)]
        public List<Double> Mliq
        {
            get; set;
        }

        /// <summary>
        /// Tagged NoInit, unlike the other lists; ReliefRate indexes this list by maxPIndex and
        /// firstIndex, so it must be long enough for both.
        /// </summary>
        [ScAttribute("FlowT", NoInit = true)]
        public List<Double> TotalFlowList
        {
            get; set;
        }

        double initLiqVol;
        /// <summary>
        /// Read-only in effect: the getter reloads the backing field from Vliq[0] on every read and
        /// the setter discards its value. A null or empty Vliq throws here.
        /// </summary>
        public double InitLiqVol
        {
            get
            {
                initLiqVol = Vliq[0];
                return initLiqVol;
            }
            set { }
        }

        double initLiqMass;
        /// <summary>
        /// Same pattern as InitLiqVol, reading Mliq[0]; assignments are ignored.
        /// </summary>
        public double InitLiqMass
        {
            get
            {
                initLiqMass = Mliq[0];
                return initLiqMass;
            }
            set { }
        }

        string percentFull;
        public string PercentFull
        {
            get
            {
                // Two-step lookup: the vessel's description is fetched first, then used as the
                // prefix of the name whose value is the total volume Vt.
                string fullname = Name + ".scenario.i.Vessel";
                string objname = db.GetDesc(fullname);
                string vtname = objname + ".vessel.i.Vt";
                double vt = db.GetVal(vtname);
                // The ratio is scaled by 100. For example, Vliq[0]=3 and
                // Vt=12 gives "25.00". A zero Vt yields infinity or NaN in double division rather
                // than throwing.
                double pf = Vliq[0] / vt * 100.0;
                percentFull = pf.ToString("#,0.00");
                return percentFull;
            }

            set { }
        }

        #endregion

        DivQuantity reliefRate;
        [ScFormat(NanMethod = NanMethod.ReturnZero)]
        public override DivQuantity ReliefRate
        {
            get
            {
                if (reliefRate == null)
                {
                    // A positive flow at the maximum-pressure index wins. For example,
                    // TotalFlowList = [0, 4, 7] with maxPIndex = 2 gives 7; with maxPIndex = 0 the
                    // flow at the first index is used instead.
                    if (TotalFlowList[this.maxPIndex] > 0)
                    {
                        reliefRate = new DivQuantity(UnitConverter.MASS, UnitConverter.TIME,TotalFlowList[this.maxPIndex]);
                    }
                    else
                    {
                        // An unset first index of -1 is replaced by 0 so the list read below stays
                        // in range; the inherited field keeps this new value afterwards.
                        if (this.firstIndex == -1) firstIndex = 0;
                        reliefRate = new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, TotalFlowList[firstIndex]);
                    }
                }

                return reliefRate;
            }
            set
            {
            }
        }

        [ScFormat("0.000", NanMethod = NanMethod.ReturnZero)]
        public override double Coeff
        {
            get
            {
                // NaN marks a missing piping; the ScFormat tag above names ReturnZero as its NaN
                // method.
                if (this.piping == null) return double.NaN;
                if (piping.Coeff < 1.0) return piping.Coeff;
                else
                {
                    if (piping.PRV != null)
                        return piping.PRV.KdGas;
                    else return piping.Coeff;
                }
            }
            set
            {
            }
        }

        /// <summary>
        /// Reports zero flow entries and ignores both arguments.
        /// </summary>
        protected override int GetFlowCount()
        {
            return 0;
        }

        /// <summary>
        /// Returns 100.0 for every pipe and index.
        /// </summary>
        public override double GetVaporQuality(int pipe, int i)
        {
            return 100.0;
        }

        public override void AddFlowRateToDict(int pipe, Dictionary<string, string> dict)
        {
            int firstIndex = this.FirstFlowIndices[pipe];
            // Goes through GetFlow, so the value is whatever the GetFlow override in use returns
            // for this pipe and index.
            double first = this.GetFlow(pipe, firstIndex);
            DivQuantity firstmassFlow = new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, first);
            double firstflow = firstmassFlow.Val;
            dict.Add("@FirstReliefRate", firstflow.ToString("#,0.00"));
            if (CapasityObject != null)
            {
                Dictionary<string, string> dict2 = new Dictionary<string, string>();
                CapasityObject.AddFlowRateToDict(pipe, dict2);
                dict.Add("@FirstReliefRateCap", dict2["@FirstReliefRate"]);
            }
        }

        public override double GetFlow(int pipe, int i)
        {
            return 0;
        }

        public override void WireSection(Section section)
        {
            // Set before any section lookup or conversion so that all later UnitTool calls,
            // including those in GetPageValues, format in the "flow" system.
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;

            if (this.hasFlow)
            {
                TableRowGroup trgMaxFlow = (TableRowGroup)section.FindName("trg_max_flow");
                
                TableRowGroup trgFirstFlow = (TableRowGroup)section.FindName("trg_first_flow");
                TableRow trFirstFlowTitle = (TableRow)(trgFirstFlow.FindName("trg_first_flow_name"));

                // One piping or none: the template rows are edited in place rather than cloned per
                // pipe.
                if (this.PipingCount <= 1)
                {
                    // Without showMax the maximum-flow row group is removed from the first table
                    // altogether.
                    if (!this.showMax)
                    {
                        var table = section.Blocks.FirstBlock as Table;
                        table.RowGroups.Remove(trgMaxFlow);
                    }
                    else
                    {
                        Paragraph pMaxFlow = trgMaxFlow.Rows[0].Cells[0].Blocks.FirstBlock as Paragraph;
                        
                        Paragraph pFirstFlow = trFirstFlowTitle.Cells[0].Blocks.FirstBlock as Paragraph;
                        Run rMaxFlow = pMaxFlow.Inlines.FirstInline as Run;
                        Run rFirstFlow = pFirstFlow.Inlines.FirstInline as Run;

                        // When the overall maximum index equals the maximum-pressure index, the
                        // labels follow the pipes that have a first flow. Each qualifying pipe
                        // overwrites the text, so the last one in order 0 to 3 decides; index 3 is
                        // labelled Bottom and also retitles the first-flow row.
                        if (this.maxIndex == this.maxPIndex)
                        {
                            for (int p = 0; p < 4; p++)
                            {
                                if (this.PipingArray[p] != null && this.FirstFlowIndices[p] != -1)
                                {
                                    if (p == 3)
                                    {
                                        rMaxFlow.Text = "Bottom: Flow at Maximum Pressure Data";
                                        rFirstFlow.Text = "Bottom: First Flow";
                                    }
                                    else
                                    {
                                        rMaxFlow.Text = "Flow at Maximum Pressure Data";
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The maximum flow does not fall at the maximum-pressure point, so the
                            // row is labelled as the top maximum.
                            rMaxFlow.Text = "Top: Maximum Flow Data";
                        }
                    }
                }
                else
                {
                    // Several pipings: the first table is wired directly, and the second table's
                    // first row group serves as a template that is serialized to XAML and removed.
                    Table table1 = section.Blocks.FirstBlock as Table;
                    ObjectHelper.WireObject(table1, this);

                    var secondTableGroup = table1.NextBlock as Table;
                    TableRowGroup trg = secondTableGroup.RowGroups[0];
                    string str = XamlWriter.Save(trg);
                    secondTableGroup.RowGroups.Remove(trg);

                    // Each of the four pipe slots with a piping and a first flow index other than
                    // -1 gets its own copy of the template, parsed fresh from the saved XAML so
                    // every inserted row group is a separate instance.
                    for (int i1 = 0; i1 < 4; i1++)
                    {
                        if (this.PipingArray[i1] != null)
                        {
                            int firstIndex = FirstFlowIndices[i1];
                            if (firstIndex != -1)
                            {
                                var trg0 = XamlReader.Parse(str) as TableRowGroup;
                                ObjectHelper.WireUnit(trg0);

                                Dictionary<string, string> dict0 = new Dictionary<string, string>();

                                // Each value has its own try block, so a failed conversion or an
                                // out-of-range index leaves only that key out of dict0 and the
                                // remaining keys are still filled.
                                try { dict0.Add("@FirstTime", UnitTool.ToTime(this.TimeList[firstIndex]).ToString("0.###")); }
                                catch (Exception ex) { string str2 = ex.Message; }

                                try { dict0.Add("@FirstOutT", UnitTool.ToTemp(this.TempList[firstIndex]).ToString("#,0.00")); }
                                catch (Exception ex) { string str2 = ex.Message; }

                                try { double pressure = UnitTool.ToPressureFromMPA(this.PressList[firstIndex]); dict0.Add("@FirstOutP", pressure.ToString()); }
                                catch (Exception ex) { string str2 = ex.Message; }

                                if (CapasityObject != null)
                                {
                                    try { dict0.Add("@FirstTimeCap", UnitTool.ToTime(this.CapasityObject.TimeList[firstIndex]).ToString("0.###")); }
                                    catch (Exception ex) { string str2 = ex.Message; }

                                    try { dict0.Add("@FirstOutTCap", UnitTool.ToTemp(this.CapasityObject.TempList[firstIndex]).ToString("#,0.00")); }
                                    catch (Exception ex) { string str2 = ex.Message; }

                                    try { dict0.Add("@FirstOutPCap", UnitTool.ToPressureFromMPA(this.CapasityObject.PressList[firstIndex]).ToString("#,0.00")); }
                                    catch (Exception ex) { string str2 = ex.Message; }

                                    // Pressure drop and back pressure use the capacity object's
                                    // own first flow index for this pipe, while the other capacity
                                    // values above reuse this object's firstIndex.
                                    int capFirst = this.CapasityObject.FirstFlowIndices[i1];
                                    double pressureDrop = this.CapasityObject.GetInletPLoss(i1, capFirst);
                                    double backPressure = this.CapasityObject.GetBackP(i1, capFirst);
                                    dict0.Add("@PDrop", pressureDrop.ToString("0.000"));
                                    dict0.Add("@BackP", backPressure.ToString("0.000"));
                                }
                                else
                                {
                                    // Without a capacity object the capacity keys are set to empty
                                    // strings, so those placeholders show as blank.
                                    dict0.Add("@FirstTimeCap", "");
                                    dict0.Add("@FirstOutTCap", "");
                                    dict0.Add("@FirstOutPCap", "");
                                    dict0.Add("@PDrop", "");
                                    dict0.Add("@BackP", "");
                                }
                                // Adds the @FirstReliefRate keys for this pipe; dict0 is new for
                                // each pipe, so these keys cannot clash with earlier ones.
                                this.AddFlowRateToDict(i1, dict0);

                                ObjectHelper.WireDict(trg0, dict0);
                                // The row-group heading names the relief device, with Bottom for
                                // slot 3 and Top for the other slots.
                                if (PipingArray[i1].ReliefDevice != null)
                                {
                                    if (i1 == 3)
                                    {
                                        Reports.SectionHelpers.SetRowGroupText(trg0, string.Format("Bottom: First Flow Data From {0}", PipingArray[i1].ReliefDevice.Name));
                                    }
                                    else
                                    {
                                        Reports.SectionHelpers.SetRowGroupText(trg0, string.Format("Top: First Flow Data From {0}", PipingArray[i1].ReliefDevice.Name));
                                    }
                                }
                                else
                                {
                                    Reports.SectionHelpers.SetRowGroupText(trg0, string.Format("Relief Device does not exist"));
                                }
                                // Inserted before the current last row group so the trailing row
                                // group stays at the end; pipes are added in slot order.
                                secondTableGroup.RowGroups.Insert(secondTableGroup.RowGroups.Count - 1, trg0);
                            }
                        }
                    }
                }

                // Page-level values are wired over the whole section after any row-group changes,
                // so the cloned rows are filled as well.
                Dictionary<string, string> dict = new Dictionary<string, string>();
                GetPageValues(dict);
                ObjectHelper.WireDictObject(section, dict, this);
            }
            else
            {
                // Without flow no row groups are changed; only the page values are wired.
                Dictionary<string, string> dict = new Dictionary<string, string>();
                GetPageValues(dict);
                ObjectHelper.WireDictObject(section, dict, this);
            }
        }

        /// <summary>
        /// Sets the unit system again because this method can be called on its own. Each value is
        /// converted from SI and formatted as "#,0.00", so 1234.5 becomes "1,234.50". Each key has
        /// its own try block: a null quantity, an empty list or a key already present in dict2 only
        /// skips that key.
        /// </summary>
        public override void GetPageValues(Dictionary<string, string> dict2)
        {
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;
            try { string str = UnitTool.ToTemp(this.T.SiVal).ToString("#,0.00"); dict2.Add("@T", str); }
            catch (Exception e) { }
            try { string str = UnitTool.ToP(this.Po.SiVal).ToString("#,0.00"); dict2.Add("@Po", str); }
            catch (Exception e) { }
            try { string str = UnitTool.ToP(this.Ps.SiVal).ToString("#,0.00"); dict2.Add("@Ps", str); }
            catch (Exception e) { }
            try { string str = UnitTool.ToLen(this.Zo.SiVal).ToString("#,0.00"); dict2.Add("@Zo", str); }
            catch (Exception e) { }
            try { string str = UnitTool.ToLen(this.Zh.SiVal).ToString("#,0.00"); dict2.Add("@Zh", str); }
            catch (Exception e) { }
            try { string str = UnitTool.ToLen(this.Dh.SiVal).ToString("#,0.00"); dict2.Add("@Dh", str); }
            catch (Exception e) { }

            // Initial volume and mass are read from the first element of Vliq and Mliq, the same
            // values InitLiqVol and InitLiqMass return.
            try { string str = UnitTool.ToVol(this.Vliq[0]).ToString("#,0.00"); dict2.Add("@InitLiqVol", str); }
            catch (Exception e) { }
            try { string str = UnitTool.ToMass(this.Mliq[0]).ToString("#,0.00"); dict2.Add("@InitLiqMass", str); }
            catch (Exception e) { }
            try { string str = UnitTool.ToDensityMass(this.rho.SiVal).ToString("#,0.00"); dict2.Add("@rho", str); }
            catch (Exception e) { }

            try { string str = UnitTool.ToTime(this.Dur.SiVal).ToString("#,0.00"); dict2.Add("@Dur", str); }
            catch (Exception e) { }

            try { string str = UnitTool.ToMassPerTime(this.Mdota.SiVal).ToString("#,0.00"); dict2.Add("@Mdota", str); }
            catch (Exception e) { }
            // Mfluxa and pmflux are stored as plain doubles, so they are passed directly rather
            // than through SiVal.
            try { string str = UnitTool.ToMassPerAreaPerTime(this.Mfluxa).ToString("#,0.00"); dict2.Add("@Mfluxa", str); }
            catch (Exception e) { }

            try { string str = UnitTool.ToMassPerTime(this.pmdot.SiVal).ToString("#,0.00"); dict2.Add("@pmdot", str); }
            catch (Exception e) { }
            try { string str = UnitTool.ToMassPerAreaPerTime(this.pmflux).ToString("#,0.00"); dict2.Add("@pmflux", str); }
            catch (Exception e) { }
        }
    }
}
