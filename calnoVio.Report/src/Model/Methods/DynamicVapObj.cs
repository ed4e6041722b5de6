/*
 * Builds the report section for a vessel that holds only vapor, using pressure, temperature and
 * per-pipe gas flow time series. CheckForFlow must run first (GetDocName calls it): it finds the
 * peak-pressure sample and the first flowing pipe, and sets hasFlow, showMax, maxIndex and
 * firstIndex. GetDocName uses that state to pick a section template. WireSection then fills that
 * template: it trims or relabels rows for one pipe, or clones a row group for each flowing pipe
 * when there are several. It then adds page-wide values from GetPageValues. Both WireSection and
 * GetPageValues switch the shared unit settings to the "flow" system before they format numbers.
 */
using calnoVio.ioUnit;
using calnoVio.Report.Reports;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Markup;
using Section = System.Windows.Documents.Section;
using TableRow = System.Windows.Documents.TableRow;

namespace calnoVio.Report.Model.Methods
{
    /// <summary>
    /// Scenario object for the dynamic vapor vessel model; flow lists are gas only, so vapor
    /// quality is fixed at 100.
    /// </summary>
    public class DynamicVapObj : DynamicBaseObj
    {
        /// <summary>
        /// Unit system name returned by theUnitSystem and pushed into UnitManager and UnitTool
        /// before any value is formatted.
        /// </summary>
        private const string modelUnitSystem = "flow";

        double to, po;

        #region Constructors and Core
        public DynamicVapObj(string name, Piping piping) : base(name, piping)
        {

        }
        public DynamicVapObj(string name) : base(name)
        {
        }

        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }

        public override string Key { get => "scenario.mugf"; }

        /// <summary>
        /// Derives the indices the report needs and returns whether a separate "flow at maximum
        /// pressure" row is worth showing. maxPIndex is the first index of the highest pressure,
        /// since IndexOf returns the first match, or -1 with no samples. firstIndex comes from the
        /// first pipe, in array order 0..3, whose FirstFlowIndices entry is non-negative. Example:
        /// pressures [1.0, 1.4, 1.4, 1.2] give maxPIndex 1.
        /// </summary>
        public bool CheckForFlow()
        {
            if (PressList == null || PressList.Count == 0)
                maxPIndex = -1;
            else
            {
                // Reached only when PressList has at least one sample, so the inner null check
                // always passes.
                maxPIndex = 0;
                if (PressList != null)
                {
                    var v = PressList.Max();
                    maxPIndex = PressList.IndexOf(v);
                }
            }
            // If no pipe ever flows, the loop ends with firstIndex holding FirstFlowIndices[3],
            // which is negative, and firstFlowListArrayIndex keeps its earlier value.
            for (int i = 0; i < 4; i++)
            {
                firstIndex = FirstFlowIndices[i];
                if (firstIndex >= 0)
                {
                    firstFlowListArrayIndex = i;
                    break;
                }
            }

            hasFlow = firstIndex >= 0;

            // maxIndex is overwritten on the next line, so the peak-pressure index is what the
            // rest of the report uses.
            SetMaxFlowIndex();
            maxIndex = maxPIndex;

            // A guard so later list reads at maxIndex stay inside PressList.
            if (PressList != null && maxIndex > PressList.Count - 1)
            {
                maxIndex = PressList.Count - 1;
            }

            // GetFlow returns -1 past the end of a list, and no pressure samples (maxIndex -1) give
            // -1 too, so 0 or -1 here keeps showMax false.
            var lastFlow = maxIndex < 0 ? -1 : GetFlow(firstFlowListArrayIndex, maxIndex);
            // sometimes at peak p's time resolution is larger than the flow's. then change one more time step.
            if (lastFlow == 0)
                lastFlow = GetFlow(firstFlowListArrayIndex, maxIndex + 1);

            // The max row is shown only when the peak-pressure sample exists, is not the first
            // flow sample itself, and has positive flow. Example: firstIndex 5, maxIndex 9, flow
            // 2.3 gives true; maxIndex 5 gives false.
            showMax = maxIndex >= 0 && maxIndex != firstIndex && lastFlow > 0;

            return showMax;
        }

        /// <summary>
        /// Runs CheckForFlow for its side effects, so hasFlow, showMax and the indices are ready
        /// before WireSection. Templates: no flow; one pipe; several pipes with a capacity object;
        /// several pipes without one.
        /// </summary>
        public override string GetDocName()
        {
            CheckForFlow();

            if (hasFlow)
            {
                if (PipingCount > 1)
                {
                    if (CapasityObject != null)
                        return "CalcDynamicVapMultiFlowSection";
                    else
                        return "CalcDynamicVapMultiFlowNoCapSection";
                }
                else
                    return "CalcDynamicVapSection";
            }
            else
                return "CalcDynamicVapNoFlowSection";
        }

        /// <summary>
        /// Returns flow sample i for the pipe that matches one of the Piping index constants. Past
        /// the end of that pipe's list it returns -1, which CheckForFlow treats as "no flow". An
        /// unknown pipe index, or a matching pipe whose list is null, throws ApplicationException.
        /// </summary>
        public override double GetFlow(int pipe, int i)
        {
            if (pipe == Piping.iTop && FlowGList != null)
            {
                if (i >= FlowGList.Count)
                    return -1;
                return FlowGList[i];
            }
            else if (pipe == Piping.iSec && FlowG2List != null)
            {
                if (i >= FlowG2List.Count)
                    return -1;
                return FlowG2List[i];
            }
            else if (pipe == Piping.iThi && FlowG3List != null)
            {
                if (i >= FlowG3List.Count)
                    return -1;
                return FlowG3List[i];
            }
            else if (pipe == Piping.iBot && FlowGBotList != null)
            {
                if (i >= FlowGBotList.Count)
                    return -1;
                return FlowGBotList[i];
            }
            else
                throw new ApplicationException(string.Format("Error From DynamicVapObj.GetFlow({0}, {1}) for <{2}>", pipe, i, Name));
        }

        /// <summary>
        /// The vapor model carries gas only, so quality is 100 for every pipe and sample.
        /// </summary>
        public override double GetVaporQuality(int pipe, int i)
        {
            return 100;
        }

        /// <summary>
        /// The top flow list sets the expected length. Any other flow list that is present must
        /// match it, or an exception names the scenario.
        /// </summary>
        protected override int GetFlowCount()
        {
            int ret = FlowGList.Count;
            if ((FlowG2List != null && FlowG2List.Count != ret) ||
                (FlowG3List != null && FlowG3List.Count != ret) ||
                (FlowGBotList != null && FlowGBotList.Count != ret))
                throw new System.ApplicationException(string.Format("Flow data of model 'Vessels containing vapor (dynamic)' of scenario {0} has inconsistent data!", Name));
            return ret;
        }

        /// <summary>
        /// First sample of the vapor mass series; throws if VapMassList is null or empty.
        /// </summary>
        [ScFormat(NanMethod.NA)]
        public double InitialMass
        {
            get { return VapMassList[0]; }
        }

        /// <summary>
        /// Discharge coefficient for the report. NaN without piping. A piping coefficient below 1
        /// is used as is. Otherwise the PRV's gas Kd is used when a PRV exists. Example: Coeff 0.85
        /// gives 0.85; Coeff 1.0 with a PRV of KdGas 0.975 gives 0.975.
        /// </summary>
        [ScFormat("0.000", NanMethod.NA)]
        public override double Coeff
        {
            get
            {
                if (piping == null)
                    return double.NaN;
                if (piping.Coeff < 1)
                    return piping.Coeff;
                if (piping.PRV != null)
                    return piping.PRV.KdGas;
                else
                    return piping.Coeff;
            }
            set => throw new NotSupportedException();
        }

        #endregion

        /// <summary>
        /// Fills a section loaded from the template named by GetDocName, so it relies on the state
        /// set by CheckForFlow. Both unit settings are switched to "flow" first, so every
        /// conversion below uses that system.
        /// </summary>
        public override void WireSection(System.Windows.Documents.Section section)
        {
            ioUnit.UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;

            if (hasFlow)
            {
                // These names must exist in the flow templates; the casts and the FindName on
                // trg_first assume they are present.
                var trg_max = (TableRowGroup)section.FindName("trg_max_flow");
                var trg_first = (TableRowGroup)section.FindName("trg_first_flow");
                var tr_first = (TableRow)trg_first.FindName("trg_first_flow_name");

                Dictionary<string, string> dict;
                // One pipe: the template's fixed rows are kept, and only the max-flow group is
                // dropped or relabeled before the base class wires the rest.
                if (PipingCount <= 1)
                {
                    // With no distinct peak-flow sample, the max-flow row group is removed from
                    // the first table.
                    if (!showMax)
                    {
                        var t1 = (section.Blocks.FirstBlock as Table);
                        t1.RowGroups.Remove(trg_max);
                    }
                    else
                    {

                        var p_max = trg_max.Rows[0].Cells[0].Blocks.FirstBlock as Paragraph; // Bold faced paragraph showing text (FlowGList....etc)
                        var p_first = tr_first.Cells[0].Blocks.FirstBlock as Paragraph;
                        var r_max = p_max.Inlines.FirstInline as Run;               // Bold faced "Flow at Maximum Pressure Data"
                        var r_first = p_first.Inlines.FirstInline as Run;               // Bold faced "First Flow"
                        if (maxIndex == maxPIndex)
                        {
                            // Each pipe that has piping and a first flow overwrites the labels, so
                            // the last such pipe in array order sets the final text. A bottom pipe
                            // sets both labels; other pipes set only the max label.
                            for (int i = 0; i < 4; i++)
                            {
                                if (PipingArray[i] != null && FirstFlowIndices[i] != -1)
                                    if (i == Piping.iBot)
                                    {
                                        r_max.Text = "Bottom: Flow at Maximum Pressure Data";
                                        r_first.Text = "Bottom: First Flow";
                                    }
                                    else
                                    {
                                        r_max.Text = "Flow at Maximum Pressure Data";
                                    }
                            }
                        }
                        else
                        {
                            r_max.Text = "Top: Maximum Pressure Flow Data";
                        }
                    }
                    base.WireSection(section);
                }
                else
                {
                    // Several pipes: the first table is bound directly to this object's
                    // properties.
                    Table t = (section.Blocks.FirstBlock as Table);
                    ObjectHelper.WireObject(t, this);

                    // The first row group of the second table is saved as XAML and removed, so it
                    // serves as a template that is parsed again once for each flowing pipe.
                    Table t1 = (t.NextBlock as Table);
                    TableRowGroup rowGroup = t1.RowGroups[0];
                    string xamlRowGroup = XamlWriter.Save(rowGroup);
                    t1.RowGroups.Remove(rowGroup);

                    for (int i = 0; i < 4; ++i)
                    {
                        if (PipingArray[i] != null)
                        {
                            int index = FirstFlowIndices[i];
                            if (index != -1)
                            {
                                // Parsing the saved XAML gives a fresh, independent copy of the
                                // row group, so each pipe gets its own rows.
                                var actRowGroup = XamlReader.Parse(xamlRowGroup) as TableRowGroup;
                                ObjectHelper.WireUnit(actRowGroup);

                                // A new dictionary for each pipe, because Dictionary.Add throws on
                                // a duplicate key and every pipe uses the same placeholder names.
                                Dictionary<string, string> activeDict = new Dictionary<string, string>();

                                // Each value is added in its own try, so a failing conversion or
                                // an index past the end of a list leaves only that key missing,
                                // and the others still fill.
                                try
                                {
                                    activeDict.Add("@FirstTime", UnitTool.ToTime(TimeList[index]).ToString("0.###"));
                                }
                                catch (Exception e)
                                {
                                    var message = e.Message;
                                }
                                try
                                {
                                    activeDict.Add("@FirstOutT", UnitTool.ToTemp(TempList[index]).ToString("#,0.00"));
                                }
                                catch (Exception e)
                                {
                                    var message = e.Message;
                                }
                                try
                                {
                                    // PressList holds MPa, hence the MPa-based conversion. This
                                    // value is written with default formatting, unlike the
                                    // capacity pressure.
                                    double p = UnitTool.ToPressureFromMPA(PressList[index]);
                                    activeDict.Add("@FirstOutP", p.ToString());
                                }
                                catch (Exception e)
                                {
                                    var message = e.Message;
                                }

                                if (CapasityObject != null)
                                {
                                    try
                                    {
                                        activeDict.Add("@FirstTimeCap", UnitTool.ToTime(CapasityObject.TimeList[index]).ToString("0.###"));
                                    }
                                    catch (Exception e)
                                    {
                                        var message = e.Message;
                                    }
                                    try
                                    {
                                        activeDict.Add("@FirstOutTCap", UnitTool.ToTemp(CapasityObject.TempList[index]).ToString("#,0.00"));
                                    }
                                    catch (Exception e)
                                    {
                                        var message = e.Message;
                                    }
                                    try
                                    {
                                        activeDict.Add("@FirstOutPCap", UnitTool.ToPressureFromMPA(CapasityObject.PressList[index]).ToString("#,0.00"));
                                    }
                                    catch (Exception e)
                                    {
                                        var message = e.Message;
                                    }

                                    // Pressure drop and back pressure use the capacity object's
                                    // own first-flow index for this pipe, not the index used for
                                    // the time, temperature and pressure values above.
                                    int firstIndexCap = CapasityObject.FirstFlowIndices[i];
                                    var pdrop = CapasityObject.GetInletPLoss(i, firstIndexCap);
                                    var backp = CapasityObject.GetBackP(i, firstIndexCap);
                                    activeDict.Add("@PDrop", pdrop.ToString("0.000"));
                                    activeDict.Add("@BackP", backp.ToString("0.000"));
                                }
                                else
                                {
                                    // Without a capacity object the capacity placeholders are set
                                    // to empty strings, so the template's marker text does not
                                    // appear in the output.
                                    activeDict.Add("@FirstTimeCap", "");
                                    activeDict.Add("@FirstOutTCap", "");
                                    activeDict.Add("@FirstOutPCap", "");
                                    activeDict.Add("@PDrop", "");
                                    activeDict.Add("@BackP", "");
                                }

                                AddFlowRateToDict(i, activeDict);

                                ObjectHelper.WireDict(actRowGroup, activeDict);

                                // The row group title names the relief device. Non-bottom pipes
                                // are all labeled "Top".
                                if (PipingArray[i].ReliefDevice != null)
                                {
                                    if (i == Piping.iBot)
                                        actRowGroup.SetRowGroupText(string.Format("Bottom: First Flow Data From {0}", PipingArray[i].ReliefDevice.Name));
                                    else
                                        actRowGroup.SetRowGroupText(string.Format("Top: First Flow Data From {0}", PipingArray[i].ReliefDevice.Name));
                                }
                                else
                                {
                                    actRowGroup.SetRowGroupText(string.Format("Relief Device does not exist"));
                                }

                                // Inserting before the last row group keeps that final group at
                                // the end, with the per-pipe groups in pipe order ahead of it.
                                t1.RowGroups.Insert(t1.RowGroups.Count - 1, actRowGroup);
                            }
                        }
                    }
                }

                // Page-wide values are wired on both the flow path and the no-flow path.
                dict = new Dictionary<string, string>();
                GetPageValues(dict);
                ObjectHelper.WireDictObject(section, dict, this);

            }
            else
            {
                Dictionary<string, string> dict = new Dictionary<string, string>();
                GetPageValues(dict);
                ObjectHelper.WireDictObject(section, dict, this);
            }
        }

        #region Scenario Attributes
        /// <summary>
        /// Series read from scenario data under the given attribute keys; the flow lists are
        /// indexed by time step, in the same order as TimeList and PressList.
        /// </summary>
        [ScAttribute("Mvap", true, true)]
        public List<double> VapMassList { get; set; }
        [ScAttribute("Flow", true, true)]
        public List<double> FlowGList { get; set; }
        [ScAttribute("2.Flow", true, true)]
        public List<double> FlowG2List { get; set; }
        [ScAttribute("3.Flow", true, true)]
        public List<double> FlowG3List { get; set; }
        [ScAttribute("bot.Flow", true, true)]
        public List<double> FlowGBotList { get; set; }

        /// <summary>
        /// Flow on the top list at peak pressure, or, when that is not positive, the first flow.
        /// Example: a closed valve at peak (0) with first flow at index 12 gives FlowGList[12]. It
        /// needs CheckForFlow to have run, because a maxPIndex of -1 would fail.
        /// </summary>
        [ScFormat(NanMethod.NA)]
        public override DivQuantity ReliefRate
        {
            get
            {
                // NOTE: flow values may not be at t = 0
                if (FlowGList[maxPIndex] > 0)
                    return new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, FlowGList[maxPIndex]);
                else
                    return new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, FlowGList[firstIndex]);
            }
            set => throw new NotSupportedException();
        }

        /// <summary>
        /// Uses the top flow list at firstIndex, which comes from the first flowing pipe and not
        /// necessarily the top one.
        /// </summary>
        [ScFormat(NanMethod.NA)]
        public DivQuantity FirstReliefRate
        {
            get
            {
                return new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, FlowGList[firstIndex]);
            }
        }

        /// <summary>
        /// Top flow list at maxIndex as set by CheckForFlow.
        /// </summary>
        [ScFormat(NanMethod.NA)]
        public DivQuantity MaxReliefRate
        {
            get
            {
                return new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, FlowGList[maxIndex]);
            }
        }

        /// <summary>
        /// Initial temperature and pressure, backed by plain fields; GetPageValues converts them
        /// with ToTemp and ToP.
        /// </summary>
        [ScAttribute("To", false, true)]
        public double To { get => to; set => to = value; }
        [ScAttribute("Po", false, true)]
        public double Po { get => po; set => po = value; }

        #endregion

        public override void AddFlowRateToDict(int pipe, Dictionary<string, string> dict)
        {
            var index = FirstFlowIndices[pipe];
            var fr = GetFlow(pipe, index);
            var frval = new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, fr).Val;
            dict.Add("@FirstReliefRate", frval.ToString("#,0.00"));
            if (CapasityObject != null)
            {
                Dictionary<string, string> dict2 = new Dictionary<string, string>();
                CapasityObject.AddFlowRateToDict(pipe, dict2);
                dict.Add("@FirstReliefRateCap", dict2["@FirstReliefRate"]);
            }
        }

        /// <summary>
        /// Collects page-level placeholder values into dict2. It sets the "flow" unit system
        /// itself, so it formats correctly even when called apart from WireSection. Only
        /// InitialMass sits outside a try, so an empty VapMassList makes the whole method throw.
        /// </summary>
        public override void GetPageValues(Dictionary<string, string> dict2)
        {
            ioUnit.UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;
            string ms0 = StringHelper.ToRateString(UnitTool.ToMass(InitialMass));
            dict2.Add("@InitialMass", ms0);
            string ms;
            // Each of the following values is guarded on its own, so a missing or unconvertible
            // value just leaves its key out of dict2.
            try
            {
                double val = UnitTool.ToTemp(To);
                ms = val.ToString("#,0.00");
                dict2.Add("@Temp", ms);
            }
            catch (Exception)
            {
            }

            try
            {
                double val = UnitTool.ToP(Po);
                string ms3 = val.ToString("#,0.00");
                dict2.Add("@Pressure", ms3);
            }
            catch (Exception)
            {
            }

            try
            {
                double val = UnitTool.ToP(TopFlowBackP.SiVal);
                string ms2 = val.ToString("#,0.00");
                dict2.Add("@TopFlowBackP", ms2);
            }
            catch (Exception)
            {
            }

            try
            {
                double val = UnitTool.ToP(BottomFlowBackP.SiVal);
                string ms2 = val.ToString("#,0.00");
                dict2.Add("@BottomFlowBackP", ms2);
            }
            catch (Exception)
            {
            }

            try
            {
                var setp = UnitTool.ToP(SetP.SiVal);
                dict2.Add("@SetP", setp.ToString("#,0.00"));
            }
            catch (Exception)
            {

            }


            try
            {
                double val = UnitTool.ToTime(FirstTime);
                dict2.Add("@FirstTime", val.ToString("#,0.00"));
            }
            catch (Exception)
            {
            }
            try
            {
                double val = UnitTool.ToTemp(FirstOutT);
                ms = val.ToString("#,0.00");
                dict2.Add("@FirstOutT", ms);
            }
            catch (Exception)
            {
            }
            try
            {
                // FirstOutP is multiplied by 1e6 (MPa to Pa) before ToP. Example: 0.5 becomes
                // 500000 Pa before conversion.
                double val = FirstOutP * 1e6;
                val = UnitTool.ToP(val);
                ms = val.ToString("#,0.00");
                dict2.Add("@FirstOutP", ms);
            }
            catch (Exception)
            {
            }
            try
            {
                double val = UnitTool.ToMassPerTime(FirstReliefRate.SiVal);
                ms = val.ToString("#,0.00");
                dict2.Add("@FirstReliefRate", ms);
            }
            catch (Exception)
            {
            }
            try
            {
                double val = UnitTool.ToTime(Time);
                ms = val.ToString("#,0.00");
                dict2.Add("@Time", ms);
            }
            catch (Exception)
            {
            }
            try
            {
                double val = UnitTool.ToTemp(OutT);
                ms = val.ToString("#,0.00");
                dict2.Add("@OutT", ms);
            }
            catch (Exception)
            {
            }
            try
            {
                // Pressure at the peak index, converted from MPa. If maxIndex is -1 the index
                // fails, the exception is caught, and "@OutP" is omitted.
                double val = PressList[maxIndex] * 1e6;
                val = UnitTool.ToP(val);
                ms = val.ToString("#,0.00");
                dict2.Add("@OutP", ms);
            }
            catch (Exception)
            {
            }
            try
            {
                double val = UnitTool.ToMassPerTime(MaxReliefRate.SiVal);
                ms = val.ToString("#,0.00");
                dict2.Add("@MaxReliefRate", ms);
            }
            catch (Exception)
            {
            }
            try
            {
                // MaxP is converted from MPa and formatted by ToRateString, not by the fixed
                // "#,0.00" used for most other values.
                double val = UnitTool.ToPressureFromMPA(MaxP);
                string ms3 = StringHelper.ToRateString(val);
                dict2.Add("@MaxP", ms3);
            }
            catch (Exception)
            {
            }
            try
            {
                double val = UnitTool.ToTemp(MaxT);
                string ms3 = StringHelper.ToRateString(val);
                dict2.Add("@MaxT", ms3);
            }
            catch (Exception)
            {
            }
        }
    }
}
