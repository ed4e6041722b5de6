/*
 * Builds the report's result charts and one results table as WPF flow-document Sections, reading
 * calculation results that are stored under keys of the form "{name}.scenario.{model}.…" in the
 * shared database from SuperHelper.Db. Each chart method reads the lists it needs and converts the
 * values in place into the user's current display units with UnitTool. It then hands the lists to
 * a chart control, forces a layout pass at a fixed size, and wraps the control in a
 * BlockUIContainer inside a bordered Section. The model string chooses which keys are read, which
 * conversions apply and which series the chart shows. Any exception is logged through
 * Global.LogError and turns the result into null, so callers must accept a null Section; the
 * building-loading charts also return null when the scenario has no building.
 */
using calnoVio.Report.Common;
using calnoVio.Report.Model;
using calnoVio.Report.Model.PidElements;
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Helpers;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts
{
    /// <summary>
    /// Declares no fields. Each method fetches the database and builds its own control or template
    /// on every call, so no state is carried between calls. Every chart method shares the (name,
    /// model, piping) signature and the Section-or-null result, which lets callers treat them
    /// alike.
    /// </summary>
    static class ChartHelper
    {
        /// <summary>
        /// Produces a table rather than a chart. It loads a XAML section template, keeps the first
        /// data row as a pattern, then emits one row per piping element with its index, type and
        /// name, plus the Dot, Lw, limit and dLw values and a risk verdict. If anything fails,
        /// including a list-length mismatch, it logs the error and returns null.
        /// </summary>
        public static Section GetSoundPowerLevelSection(string name, string model, Piping piping)
        {
            // The name is used only to label the log entry written in the catch block.
            string chartName = string.Format("Sound Power Level");
            // The template must contain elements named "trg_header" and "trg_data". If FindName
            // misses one, the `as` cast yields null and the first member access throws, which ends
            // in the catch with a null result.
            Section section = XamlHelper.Load<Section>("Calculations.CalcVibrationRiskSection");

            try
            {
                // Both lookups use `as`, so a wrongly typed element becomes null rather than
                // throwing here.
                TableRowGroup header = section.FindName("trg_header") as TableRowGroup;
                TableRowGroup data = section.FindName("trg_data") as TableRowGroup;
                // The pattern row is serialized to XAML before the rows are cleared, so a fresh
                // copy can be parsed for each element. A WPF element can have only one logical
                // parent, so the template row object itself cannot be added more than once.
                string dataXaml = System.Windows.Markup.XamlWriter.Save(data.Rows[0]);
                // Clearing removes the pattern row, so the table holds only generated rows; the
                // header group is left untouched.
                data.Rows.Clear();

                DBObj.DBManager db = SuperHelper.Db;
                // For name "Line1" and model "pipeg" the prefix is "Line1.scenario.pipeg.", and
                // every lookup below appends a suffix to it.
                string key = string.Format("{0}.scenario.{1}.", name, model);
                Dictionary<string, string> reportHeader = new Dictionary<string, string>();
                // The header's "@Msg" placeholder receives the description stored under
                // "o.SPL.iEta", or an empty string when GetDesc finds none.
                reportHeader.Add("@Msg", db.GetDesc(key + "o.SPL.iEta", ""));

                // header
                ObjectHelper.WireDict<TableRowGroup>(header, reportHeader);

                // data
                List<double> SplList = db.GetList(key + "o.SPL.Lw");
                // The four lists are aligned with the piping elements by index: entry i of each
                // list belongs to PipingElmList[i].
                List<double> limitList = db.GetList(key + "o.SPL.Limit");
                List<double> DLList = db.GetList(key + "o.SPL.Dot");
                List<double> dLwList = db.GetList(key + "o.SPL.dLw");
                // The element count is the reference length that every result list must match.
                int count = piping.PipingElmList.Count;
                // Any length mismatch rejects the whole table instead of emitting partial rows.
                // The exception message goes only to the log, because the catch swallows it and
                // returns null. A null list makes the .Count access throw, which also lands in the
                // catch.
                if (SplList.Count != count || limitList.Count != count || DLList.Count != count || dLwList.Count != count)
                {
                    throw new ApplicationException(string.Format("Cannot generate sound power level chart for {0}. The flow model may not converge.", name));
                }
                // Rows follow the order of PipingElmList, and ppeIdx selects the matching entry in
                // each result list.
                for (int ppeIdx = 0; ppeIdx < count; ppeIdx++)
                {
                    Dictionary<string, string> data_dict = new Dictionary<string, string>();
                    // The element supplies only the text of the first column; every number comes
                    // from the result lists.
                    IPipingElement ppe = piping.PipingElmList[ppeIdx];
                    // name & index
                    string row = string.Format("{0:000}, {1}, {2}", ppeIdx + 1, ppe.Type, ppe.Name);
                    // Only Segment elements can be marked as nodes. Other element types never get
                    // the suffix, and the `as` cast is safe after the `is` check.
                    if (ppe is Segment && (ppe as Segment).IsNode)
                    {
                        row += " [NODE]";
                    }
                    // Each key in data_dict names a placeholder expected in the pattern row's
                    // XAML.
                    data_dict.Add("@Name", row);

                    // dt
                    data_dict.Add("@Dt", DLList[ppeIdx].ToString("0.00"));

                    // Lwx
                    data_dict.Add("@MaxSPL", SplList[ppeIdx].ToString("0.00"));

                    // Limit
                    data_dict.Add("@LimitSPL", limitList[ppeIdx].ToString("0.00"));

                    // DLw
                    data_dict.Add("@SPLDiff", dLwList[ppeIdx].ToString("0.00"));

                    // Zero counts as risk: a dLw of 0.00 gives "Yes", while -0.01 gives "Not
                    // Likely".
                    bool risk = dLwList[ppeIdx] >= 0;
                    string text = risk ? "Yes" : "Not Likely";
                    // Risk
                    data_dict.Add("@Risk", text);

                    // Parsing the saved XAML gives each element an independent row object.
                    TableRow rowObj = System.Windows.Markup.XamlReader.Parse(dataXaml) as TableRow;
                    // Set font color
                    if (risk)
                    {
                        // This reaches into the last cell only, then its first block cast to
                        // Paragraph and that paragraph's first inline cast to Run. The template
                        // must keep that shape; otherwise a cast yields null and the row throws,
                        // which fails the whole table. The styling is applied before the
                        // placeholders are wired.
                        Run run = (((rowObj.Cells.Last().Blocks.FirstBlock as Paragraph).Inlines.FirstInline) as Run);
                        run.Foreground = Brushes.Red;
                        run.FontWeight = FontWeights.Bold;
                    }
                    // The placeholders are wired per row, after any styling, and the row is then
                    // appended in element order.
                    ObjectHelper.WireDict<System.Windows.Documents.TableRow>(rowObj, data_dict);
                    data.Rows.Add(rowObj);
                }
            }
            catch (Exception ex)
            {
                // The log entry carries the name, model and table label. Setting section to null
                // tells the caller that nothing usable was built.
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// Sound Power Level Chart
        /// </summary>
        public static Section GetSoundPowerLevelChart(string name, string model, Piping piping)
        {
            // Plots sound power level along the pipe. The x values are the "o.z" positions
            // converted to display length, and the "o.SPL" and "o.SPL.LIMIT" series are passed as
            // stored, with no unit conversion. These keys differ from the ones the table method
            // above reads.
            string chartName = string.Format("Sound Power Level");
            // The section is created before the try block, so on success it is returned with the
            // chart inside it, and on failure the catch replaces it with null.
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                // A missing list makes a later access throw, and the method then returns null.
                List<double> axialDist = db.GetList(key + "o.z");
                List<double> maxList = db.GetList(key + "o.SPL");
                List<double> limitList = db.GetList(key + "o.SPL.LIMIT");

                // Only the x positions are converted here; the loop length comes from axialDist,
                // and the SPL lists keep their stored values.
                for (int i = 0; i < axialDist.Count; i++)
                {
                    axialDist[i] = UnitTool.ToLen(axialDist[i]);
                }

                // The same warning description the table header uses is passed to the chart as its
                // message.
                string msgWarning = db.GetDesc(key + "o.SPL.iEta", "");

                SoundPowerLevelChart chart = new SoundPowerLevelChart();
                string chartTitle = null;
                // The title is set only when the model has an entry in Model_Name_Dict. For an
                // unknown model, modelTitle keeps whatever text the control defines.
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        // The piping object is formatted with its ToString, which gives text like
                        // "Title (…)".
                        chart.modelTitle.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }
                chart.AxialDistanceList = axialDist;
                chart.MaxList = maxList;
                chart.LimitList = limitList;
                chart.Msg = msgWarning;

                // Every chart in this class uses this fixed layout size. Measure, Arrange and
                // UpdateLayout make the control compute its layout before it is placed in the
                // document, because it is not yet in any visual tree and would otherwise have no
                // size.
                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                // A BlockUIContainer is the flow-document block that can host a UIElement, and the
                // section holds it as its only block.
                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                // A 10-unit top margin and a 1-unit black border frame each chart; every method in
                // this class uses the same values.
                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// Velocity Chart
        /// </summary>
        public static Section GetVelocityChart(string name, string model, Piping piping)
        {
            // Plots velocity along the pipe. Which series are converted and shown depends on the
            // model family: gas, liquid, two-phase pipe, or two-phase header. For a model outside
            // those families, no series and no ModelKey are set, and the control is laid out with
            // whatever it shows by default.
            string chartName = string.Format("Velocity Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                // All seven lists are read whatever the model is, and each branch below uses only
                // its own subset.
                List<double> axialDist = db.GetList(key + "o.z");
                List<double> gasVel = db.GetList(key + "o.u");
                List<double> gasSonic = db.GetList(key + "o.co");
                List<double> vap2P = db.GetList(key + "o.uv");
                List<double> liq2P = db.GetList(key + "o.ul");
                List<double> vapSonic2P = db.GetList(key + "o.cov");
                List<double> liqSonic2P = db.GetList(key + "o.col");

                // The chart receives the model both through its constructor and, in each branch,
                // through ModelKey.
                VelocityChart chart = new VelocityChart(model);
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }

                // Gas models plot flow velocity and sonic velocity on converted positions. The
                // loop runs over axialDist, so both velocity lists must be at least as long as the
                // position list.
                if (model == "pipeg" || model == "headerg")
                {
                    chart.ModelKey = model;
                    for (int i = 0; i < axialDist.Count; i++)
                    {
                        // Positions are converted in place; the same list object is then assigned
                        // to the chart.
                        axialDist[i] = UnitTool.ToLen(axialDist[i]);
                        if (gasVel != null || gasSonic != null)
                        {
                            gasVel[i] = UnitTool.ToVelocity(gasVel[i]);
                            gasSonic[i] = UnitTool.ToVelocity(gasSonic[i]);
                        }
                    }
                    chart.AxialDistanceList = axialDist;
                    chart.VelList = gasVel;
                    chart.SpeSoundList = gasSonic;
                    // ShowG is called after the lists are assigned, so the chart has its data when
                    // the gas series are switched on.
                    chart.ShowG();
                }
                else if (model == "pipel" || model == "headerl")
                {
                    // The liquid branch converts and shows only the flow velocity; it has no
                    // sonic-speed series.
                    chart.ModelKey = model;
                    for (int i = 0; i < axialDist.Count; i++)
                    {
                        axialDist[i] = UnitTool.ToLen(axialDist[i]);
                        if (gasVel != null)
                        {
                            gasVel[i] = UnitTool.ToVelocity(gasVel[i]);
                        }
                    }
                    chart.AxialDistanceList = axialDist;
                    chart.VelList = gasVel;
                    chart.ShowL();
                }
                else if (model == "pipe2p")
                {
                    chart.ModelKey = model;
                    for (int i = 0; i < axialDist.Count; i++)
                    {
                        axialDist[i] = UnitTool.ToLen(axialDist[i]);
                        if (vap2P != null || liq2P != null || vapSonic2P != null || liqSonic2P != null)
                        {
                            vap2P[i] = UnitTool.ToVelocity(vap2P[i]);
                            liq2P[i] = UnitTool.ToVelocity(liq2P[i]);
                            vapSonic2P[i] = UnitTool.ToVelocity(vapSonic2P[i]);
                            liqSonic2P[i] = UnitTool.ToVelocity(liqSonic2P[i]);
                        }
                    }
                    chart.AxialDistanceList = axialDist;
                    chart.Vel2pList = vap2P;
                    chart.Liq2pList = liq2P;
                    chart.VapSonic2pList = vapSonic2P;
                    chart.LiqSonic2pList = liqSonic2P;
                    chart.ShowP2P();
                }
                else if (model == "header2p")
                {
                    chart.ModelKey = model;
                    for (int i = 0; i < axialDist.Count; i++)
                    {
                        axialDist[i] = UnitTool.ToLen(axialDist[i]);
                        if (vap2P != null || liq2P != null)
                        {
                            vap2P[i] = UnitTool.ToVelocity(vap2P[i]);
                            liq2P[i] = UnitTool.ToVelocity(liq2P[i]);
                        }
                    }
                    chart.AxialDistanceList = axialDist;
                    chart.Vel2pList = vap2P;
                    chart.Liq2pList = liq2P;
                    chart.ShowH2P();
                }

                // The layout, container and border steps are the same as in the other chart
                // methods.
                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// Impulse Chart
        /// </summary>
        public static Section GetImpulseChart(string name, string model, Piping piping)
        {
            // Plots the stored "o.I" profile along the pipe. The values are converted with
            // ToForce, and the positions with ToLen.
            string chartName = string.Format("Impulse Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                // The loop below runs over axialDist but also indexes staImpul, so the impulse
                // list must be at least as long as the position list; otherwise the index throws
                // and the method returns null.
                List<double> staImpul = db.GetList(key + "o.I");
                List<double> axialDist = db.GetList(key + "o.z");
                for (int i = 0; i < axialDist.Count; i++)
                {
                    axialDist[i] = UnitTool.ToLen(axialDist[i]);
                    staImpul[i] = UnitTool.ToForce(staImpul[i]);
                }
                // The impulse chart has no ModelKey or Show call; it draws the two lists it is
                // given.
                ImpulseProfileChart chart = new ImpulseProfileChart();
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }
                chart.AxialDistanceList = axialDist;
                chart.SteStaImpulList = staImpul;

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        // Temperature Chart
        public static Section GetTemperatureChart(string name, string model, Piping piping)
        {
            // Plots temperature against position, or against time for vessel and pool models.
            // Extra curves (stagnation, inner wall, dew or bubble point) are added only when their
            // flags or lists are present. Conversions are in place, and some lists are converted
            // before the chart exists while others are converted after their assignment.
            string chartName = string.Format("Temperature Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                // Missing flags default to 0, which selects the plain static-temperature plot. Any
                // nonzero value turns on the dew-point branch for gas models and the bubble-point
                // branch for "pipel".
                int IsDew = db.GetInt(key + "o.IsDew", 0);
                int IsBub = db.GetInt(key + "o.IsBub", 0);
                // Lists for every model family are read up front. A key that the calculation did
                // not store is expected to come back null, which the branches below test for.
                List<double> axialDist = db.GetList(key + "o.z");
                List<double> temp = db.GetList(key + "o.T");
                List<double> tstag = db.GetList(key + "o.Tstag");
                List<double> taw = db.GetList(key + "o.Taw");
                List<double> dew = db.GetList(key + "o.Tdew");
                List<double> dewz = db.GetList(key + "o.Zdew");
                List<double> tg_temp = db.GetList(key + "o.Temp");
                List<double> tg_time = db.GetList(key + "o.Time");
                List<double> tg_grd = db.GetList(key + "o.Tgrd");
                List<double> l_temp = db.GetList(key + "o.Temp");
                List<double> l_stag = db.GetList(key + "o.Tbulk");
                List<double> bub = db.GetList(key + "o.Tbub");

                // For "m2p" and "mugf" the time and temperature histories are converted here,
                // before the chart is created. The matching branch further down assigns them
                // without converting again. The loop runs over tg_temp, so tg_time must be at
                // least as long.
                switch (model)
                {
                    case "m2p":
                    case "mugf":
                        if (tg_temp != null)
                        {
                            for (int i = 0; i < tg_temp.Count; i++)
                            {
                                tg_time[i] = UnitTool.ToTime(tg_time[i]);
                                tg_temp[i] = UnitTool.ToTemp(tg_temp[i]);
                            }
                        }
                        break;
                }

                // The temperature chart takes the model in its constructor and again through
                // ModelKey in each branch.
                TemperatureProfileChart chart = new TemperatureProfileChart(model);
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        // Unlike most charts here, this title never includes the piping text; both
                        // branches produce the bare model title.
                        chart.modelTitle.Text = string.Format("{0}", chartTitle);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }

                // Gas models: with IsDew equal to 0 only static temperature is plotted. Otherwise
                // stagnation and inner-wall curves are added when present, and a dew-point curve
                // is always added.
                if (model == "pipeg" || model == "headerg")
                {
                    chart.ModelKey = model;
                    // The plain branch converts positions and temperatures over the full axial
                    // grid.
                    if (IsDew == 0)
                    {
                        for (int i = 0; i < axialDist.Count; i++)
                        {
                            axialDist[i] = UnitTool.ToLen(axialDist[i]);
                            temp[i] = UnitTool.ToTemp(temp[i]);
                        }
                        chart.AxialDistanceList = axialDist;
                        chart.TempList = temp;
                    }
                    else if (IsDew != 0)
                    {
                        for (int i = 0; i < axialDist.Count; i++)
                        {
                            // In the dew branch each optional series is converted only when
                            // present. Positions are converted together with temperature, so a
                            // null temperature list leaves the positions unconverted.
                            if (axialDist != null)
                            {
                                if (temp != null)
                                {
                                    axialDist[i] = UnitTool.ToLen(axialDist[i]);
                                    temp[i] = UnitTool.ToTemp(temp[i]);
                                }
                                if (tstag != null)
                                {
                                    tstag[i] = UnitTool.ToTemp(tstag[i]);
                                }
                                if (taw != null)
                                {
                                    taw[i] = UnitTool.ToTemp(taw[i]);
                                }
                            }
                        }
                        // The list is assigned even when null, but ShowStag runs only for a
                        // present list, so a missing series stays hidden instead of being switched
                        // on empty.
                        chart.StagList = tstag;
                        if (tstag != null)
                        {
                            chart.ShowStag();
                        }
                        // Inner-wall temperature follows the same rule: the list is always
                        // assigned and shown only when it exists.
                        chart.InnWallList = taw;
                        if (taw != null)
                        {
                            chart.ShowInnwall();
                        }
                        chart.AxialDistanceList = axialDist;
                        chart.TempList = temp;
                        // The dew curve has its own positions in "o.Zdew", so it is converted over
                        // dewz.Count rather than the axial grid. Each dew temperature pairs with
                        // the dew position at the same index.
                        for (int i = 0; i < dewz.Count; i++)
                        {
                            if (dew != null && dewz != null)
                            {
                                dew[i] = UnitTool.ToTemp(dew[i]);
                                dewz[i] = UnitTool.ToLen(dewz[i]);
                            }
                        }

                        chart.DewAxialDistanceList = dewz;
                        chart.DewPointList = dew;
                        // In this branch ShowDew is called without a null check on the dew lists.
                        chart.ShowDew();
                    }
                }
                else if (model == "pipel")
                {
                    // "pipel" is the only model with a bubble-point overlay on the axial
                    // temperature plot.
                    chart.ModelKey = model;
                    if (IsBub == 0)
                    {
                        for (int i = 0; i < axialDist.Count; i++)
                        {
                            axialDist[i] = UnitTool.ToLen(axialDist[i]);
                            temp[i] = UnitTool.ToTemp(temp[i]);
                        }
                        chart.AxialDistanceList = axialDist;
                        chart.TempList = temp;
                    }
                    else if (IsBub != 0)
                    {
                        // The bubble lists are fetched again into new locals, and the bubble curve
                        // has its own positions from "o.Zbub".
                        List<double> bubPoints = db.GetList(key + "o.Tbub");
                        List<double> bubZs = db.GetList(key + "o.Zbub");
                        for (int i = 0; i < axialDist.Count; i++)
                        {
                            axialDist[i] = UnitTool.ToLen(axialDist[i]);
                            temp[i] = UnitTool.ToTemp(temp[i]);
                        }
                        // Bubble temperatures are converted over the length of the bubble position
                        // list, so the two bubble lists must be aligned.
                        for (int i = 0; i < bubZs.Count; i++)
                        {
                            bubPoints[i] = UnitTool.ToTemp(bubPoints[i]);
                            bubZs[i] = UnitTool.ToLen(bubZs[i]);
                        }
                        chart.AxialDistanceList = axialDist;
                        chart.TempList = temp;
                        chart.BubAxialList = bubZs;
                        chart.BubPointList = bubPoints;
                        // The bubble curve is switched on after both of its lists are assigned.
                        chart.showBub();
                    }
                }
                else if (model == "pipe2p" || model == "headerl" || model == "header2p")
                {
                    // Two-phase pipes and liquid or two-phase headers get only the static
                    // temperature profile.
                    chart.ModelKey = model;
                    for (int i = 0; i < axialDist.Count; i++)
                    {
                        axialDist[i] = UnitTool.ToLen(axialDist[i]);
                        temp[i] = UnitTool.ToTemp(temp[i]);
                    }
                    chart.AxialDistanceList = axialDist;
                    chart.TempList = temp;
                }
                else if (model == "m2p" || model == "mugf")
                {
                    // For vessel models the x axis is time: AxialDistanceList is used as a generic
                    // x series, and tg_time was already converted in the switch above.
                    chart.ModelKey = model;
                    chart.AxialDistanceList = tg_time;
                    if (tg_temp != null)
                    {
                        // The temperature list is assigned only when present; otherwise TempList
                        // keeps its previous value.
                        chart.TempList = tg_temp;
                    }
                }
                else if (model == "lpool" || model == "hcfp")
                {
                    // Pool models plot histories over time. Each list is converted inside one loop
                    // over tg_time, so every present list must be at least that long.
                    chart.ModelKey = model;
                    chart.AxialDistanceList = tg_time;
                    for (int i = 0; i < tg_time.Count; i++)
                    {
                        tg_time[i] = UnitTool.ToTime(tg_time[i]);
                        // The "o.Temp" list is converted here without a null check, unlike the
                        // optional lists that follow.
                        l_temp[i] = UnitTool.ToTemp(l_temp[i]);
                        if (tg_grd != null)
                        {
                            tg_grd[i] = UnitTool.ToTemp(tg_grd[i]);
                        }
                        if (l_stag != null)
                        {
                            l_stag[i] = UnitTool.ToTemp(l_stag[i]);
                        }
                        if (bub != null)
                        {
                            bub[i] = UnitTool.ToTemp(bub[i]);
                        }
                        // The mapping across properties is StagList ← "o.Temp", TempList ←
                        // "o.Tgrd", InnWallList ← "o.Tbulk" and BubPointList ← "o.Tbub". These
                        // assignments repeat on every pass with the same list objects.
                        chart.StagList = l_temp;
                        chart.TempList = tg_grd;
                        chart.InnWallList = l_stag;
                        chart.BubPointList = bub;
                    }
                    // Each extra pool series is shown according to its own source list: ShowStag
                    // follows "o.Tgrd", ShowInnwall follows "o.Tbulk", and showBub follows
                    // "o.Tbub".
                    if (tg_grd != null)
                    {
                        chart.ShowStag();
                    }
                    if (l_stag != null)
                    {
                        chart.ShowInnwall();
                    }
                    if (bub != null)
                    {
                        chart.showBub();
                    }
                }

                // The layout and framing are the same as in every other chart method.
                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// Mach Number Profile Chart
        /// </summary>
        public static Section GetMachNumberProfileChart(string name, string model, Piping piping)
        {
            // Plots a Mach number computed here from velocity and sound speed, for "pipe2p" and
            // "pipeg" only. For any other model the lists stay empty, so the chart is built with
            // no points rather than the method returning null.
            string chartName = string.Format("Mach Number Profile Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                // The lists start empty instead of null, so the assignments after the switch are
                // valid for every model.
                List<double> axialDist = new List<double>();
                List<double> drhomdP = new List<double>();
                List<double> q = new List<double>();
                List<double> um = new List<double>();
                List<double> liqSonic = new List<double>();
                List<double> gasVel = new List<double>();
                List<double> gasSonic = new List<double>();
                List<double> machList = new List<double>();

                switch (model)
                {
                    // Two-phase Mach number is the mixture velocity divided by sqrt(1/drhomdP).
                    // For example, drhomdP = 1e-4 gives a divisor of 100, and um = 50 gives 0.5.
                    // Every value except the positions is used in stored units, which keeps the
                    // ratio dimensionless.
                    case "pipe2p":
                        {
                            axialDist = db.GetList(key + "o.z");
                            liqSonic = db.GetList(key + "o.col");
                            drhomdP = db.GetList(key + "o.drhomdP");
                            q = db.GetList(key + "o.q");
                            um = db.GetList(key + "o.um");
                            // The list is already empty here; clearing it only confirms that it
                            // starts from nothing.
                            machList.Clear();
                            for (int i = 0; i < axialDist.Count; i++)
                            {
                                axialDist[i] = UnitTool.ToLen(axialDist[i]);
                                double divider = drhomdP[i];
                                // A drhomdP of 0 makes 1/0 positive infinity, so the divisor is
                                // infinite and the Mach number comes out 0, unless the quality
                                // test below replaces the divisor.
                                divider = Math.Sqrt(1 / divider);
                                // When the quality q is at most 1e-4, the liquid sound speed is
                                // used instead. With q = 0, liqSonic = 1000 and um = 50, the
                                // result is 0.05.
                                if (q[i] <= 1e-4)
                                {
                                    divider = liqSonic[i];
                                }
                                double machUp = um[i] / divider;
                                // The result is clamped to the range 0 to 1: um = 150 over a
                                // divisor of 100 gives 1.5, which becomes 1.0, and negative values
                                // become 0.
                                machUp = Math.Max(machUp, 0.0);
                                machUp = Math.Min(machUp, 1.0);
                                machList.Add(machUp);
                            }
                        }
                        break;
                    // The gas Mach number is u divided by co and is not clamped, so supersonic
                    // values above 1 reach the chart. A co of 0 yields infinity, or NaN when u is
                    // also 0, because double division does not throw.
                    case "pipeg":
                        {
                            axialDist = db.GetList(key + "o.z");
                            gasSonic = db.GetList(key + "o.co");
                            gasVel = db.GetList(key + "o.u");
                            machList.Clear();
                            for (int i = 0; i < axialDist.Count; i++)
                            {
                                axialDist[i] = UnitTool.ToLen(axialDist[i]);
                                double machUp = gasVel[i] / gasSonic[i];
                                machList.Add(machUp);
                            }
                        }
                        break;
                }

                // The Mach chart receives positions and Mach values only; it has no model-specific
                // switches.
                MachNumberProfileChart chart = new MachNumberProfileChart();
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }
                chart.AxialDistanceList = axialDist;
                chart.MachList = machList;

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// Pressure Profile Chart
        /// </summary>
        public static Section GetPressureProfileChart(string name, string model, Piping piping)
        {
            // Plots pressure along the pipe for pipe and header models, with a stagnation curve
            // computed here. For "m2p" and "mugf" it plots vessel pressure over time, with
            // relabelled title and axes. Models outside these lists get neither series.
            string chartName = string.Format("Pressure Profile Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                List<double> axialDist = db.GetList(key + "o.z");
                List<double> staticPress = db.GetList(key + "o.P");
                List<double> dPress = db.GetList(key + "o.dP");
                // stagPress is filled point by point below, only for models listed in the switch.
                // For other models it stays empty.
                List<double> stagPress = new List<double>();
                List<double> density = db.GetList(key + "o.rho");
                List<double> velocity = db.GetList(key + "o.u");
                List<double> temperature = db.GetList(key + "o.T");

                // A null position list skips all axial conversion, and the chart then receives the
                // null list.
                if (axialDist != null)
                {
                    for (int i = 0; i < axialDist.Count; i++)
                    {
                        if (staticPress != null)
                        {
                            if (density != null && velocity != null)
                            {
                                // Stagnation pressure is P + rho·u²/2, computed in stored units
                                // and then converted as a whole. For example, P = 100000, rho =
                                // 1.2 and u = 10 give 100060 before conversion. Both case groups
                                // use the same formula.
                                switch (model)
                                {
                                    case "pipeg":
                                    case "pipe2p":
                                    case "pipel":
                                    case "headerl":
                                    case "header2p":
                                        {
                                            stagPress.Add(UnitTool.ToP(staticPress[i] + density[i] * velocity[i] * velocity[i] / 2.0));
                                        }
                                        break;
                                    case "headerg":
                                        {
                                            stagPress.Add(UnitTool.ToP(staticPress[i] + 0.5 * density[i] * velocity[i] * velocity[i]));
                                        }
                                        break;
                                }
                            }
                            // Static pressure is converted only after the stagnation sum has used
                            // its stored value. Converting it first would add a display-unit
                            // pressure to rho·u² in stored units.
                            staticPress[i] = UnitTool.ToP(staticPress[i]);
                        }
                        axialDist[i] = UnitTool.ToLen(axialDist[i]);
                        // The pressure-difference list is converted on every pass without a null
                        // check, so it must be present and at least as long as axialDist.
                        dPress[i] = UnitTool.ToP(dPress[i]);
                    }
                }

                // These are the vessel-history lists. Only "m2p" and "mugf" convert them, although
                // they are read for every model.
                List<double> pr_pres = db.GetList(key + "o.Pres");
                List<double> pr_time = db.GetList(key + "o.Time");

                if (pr_time != null)
                {
                    // The loop runs over pr_pres, and its pressures are converted with
                    // ToPressureFromMPA rather than ToP.
                    for (int i = 0; i < pr_pres.Count; i++)
                    {
                        if (pr_pres != null)
                        {
                            switch (model)
                            {
                                case "m2p":
                                case "mugf":
                                    pr_time[i] = UnitTool.ToTime(pr_time[i]);
                                    pr_pres[i] = UnitTool.ToPressureFromMPA(pr_pres[i]);
                                    break;
                            }
                        }
                    }
                }

                PressureProfileChart chart = new PressureProfileChart();
                // Vessel models turn the chart into a pressure history: the title and both axis
                // labels change, and the current time and pressure unit names are embedded in the
                // labels.
                switch (model)
                {
                    case "m2p":
                    case ("mugf"):
                        chart.lblTitle.Content = "Pressure History";
                        chart.txtXAxis.Text = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                        chart.txtYAxis.Text = string.Format("Vessel Contents Pressure, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
                        chart.stacPres.Text = string.Format("Vessel contents pressure, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
                        break;
                }

                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    // Both branches of this switch set the title the same way, with the piping
                    // text when piping is present.
                    switch (model)
                    {
                        case "m2p":
                        case "mugf":
                            if (piping != null)
                            {
                                chart.modelTitle.Text = string.Format("{0} ({1})", chartTitle, piping);
                            }
                            else
                            {
                                chart.modelTitle.Text = chartTitle;
                            }
                            break;
                        default:
                            if (piping != null)
                            {
                                chart.modelTitle.Text = string.Format("{0} ({1})", chartTitle, piping);
                            }
                            else
                            {
                                chart.modelTitle.Text = chartTitle;
                            }
                            break;
                    }
                }

                switch (model)
                {
                    case "pipeg":
                    case "pipe2p":
                    case "pipel":
                    case "headerl":
                    case "header2p":
                        // Pipe models plot static pressure, or fall back to the
                        // pressure-difference list when static pressure is missing, together with
                        // the stagnation curve.
                        chart.AxialDistanceList = axialDist;
                        if (staticPress != null)
                        {
                            chart.StaticPresList = staticPress;
                        }
                        else if (dPress != null)
                        {
                            chart.StaticPresList = dPress;
                        }
                        chart.StagPresList = stagPress;
                        break;
                    case "m2p":
                    case "mugf":
                        // For vessel models the x series is time; AxialDistanceList serves as the
                        // generic x axis.
                        chart.AxialDistanceList = pr_time;
                        if (pr_pres != null)
                        {
                            chart.StaticPresList = pr_pres;
                        }
                        break;
                    case "headerg":
                        // "headerg" assigns static pressure without the fallback to the
                        // pressure-difference list.
                        chart.AxialDistanceList = axialDist;
                        chart.StaticPresList = staticPress;
                        chart.StagPresList = stagPress;
                        break;
                }

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }


        /// <summary>
        /// Density Chart
        /// </summary>
        public static Section GetDensityChart(string name, string model, Piping piping)
        {
            // Plots density along the pipe. Two-phase models use the mixture density "o.rhom", and
            // single-phase models use "o.rho". Any other model gets no series.
            string chartName = string.Format("Density Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                // Both density lists are read for every model, but only one is used, chosen by the
                // model.
                List<double> den2P = db.GetList(key + "o.rhom");
                List<double> denLiq = db.GetList(key + "o.rho");
                List<double> axialDist = db.GetList(key + "o.z");

                DensityChart chart = new DensityChart(model);

                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }

                // In both branches the positions drive the loop, the density list is converted
                // only when present, and the chart receives the list even when it is null.
                switch (model)
                {
                    case "pipe2p":
                    case "header2p":
                        {
                            chart.ModelKey = model;
                            for (int i = 0; i < axialDist.Count; i++)
                            {
                                axialDist[i] = UnitTool.ToLen(axialDist[i]);
                                if (den2P != null)
                                {
                                    // ToDensityMass converts each density in place into the
                                    // current density unit.
                                    den2P[i] = UnitTool.ToDensityMass(den2P[i]);
                                }
                            }
                            chart.AxialDistanceList = axialDist;
                            chart.Den2PList = den2P;
                        }
                        break;
                    case "pipel":
                    case "pipeg":
                    case "headerg":
                    case "headerl":
                        {
                            chart.ModelKey = model;
                            for (int i = 0; i < axialDist.Count; i++)
                            {
                                axialDist[i] = UnitTool.ToLen(axialDist[i]);
                                if (denLiq != null)
                                {
                                    denLiq[i] = UnitTool.ToDensityMass(denLiq[i]);
                                }
                            }
                            chart.AxialDistanceList = axialDist;
                            chart.DenLiqList = denLiq;
                        }
                        break;
                }

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }


        /// <summary>
        /// Temperature Rise Rate Chart
        /// </summary>
        public static Section GetTemperatureRiseRateChart(string name, string model, Piping piping)
        {
            // Plots the rate of temperature rise along the pipe. The stored rate is rescaled from
            // its stored units into the user's temperature unit per the user's length unit.
            string chartName = string.Format("Temperature Rise Rate Chart");
            // The section is built as in the other chart methods and is replaced by null if
            // anything below throws.
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                List<double> axialDist = db.GetList(key + "o.z");
                // The stored "o.dT" values are the rates that the rescaling below changes.
                List<double> temp = db.GetList(key + "o.dT");

                // This chart takes no model key; it plots the two lists it receives.
                TemperatureRiseRateProfileChart chart = new TemperatureRiseRateProfileChart();

                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }
                // Two temperatures exactly one kelvin apart are converted and subtracted, which
                // gives the size of one kelvin step in the current temperature unit. Subtracting
                // cancels the offset that a direct temperature conversion would add. For Celsius
                // the result is 1.0; for Fahrenheit it is 33.8 − 32 = 1.8.
                double tempK2 = 274.15;
                double tempK1 = 273.15;
                int tempK2Unit = ioUnit.UnitManager.Instance.GetUnitType(UnitConverter.TEMP).CurrentUnit.UnitIndex;
                ioUnit.UnitConverter.Convert(UnitConverter.TEMP, UnitConverter.DEGK, tempK2Unit, ref tempK2);
                ioUnit.UnitConverter.Convert(UnitConverter.TEMP, UnitConverter.DEGK, tempK2Unit, ref tempK1);
                // col1 scales the numerator of the rate: a rate is a temperature difference, so it
                // needs the step size and not an absolute conversion.
                double col1 = tempK2 - tempK1;

                // col2 is one meter converted to the user's current length unit. Dividing by it
                // rescales the denominator of the rate.
                double col2 = 1;
                int col2Unit = ioUnit.UnitManager.Instance.GetUnitType(UnitConverter.LENGTH).CurrentUnit.UnitIndex;
                ioUnit.UnitConverter.Convert(UnitConverter.LENGTH, UnitConverter.METERS, col2Unit, ref col2);
                // Worked example with a Fahrenheit temperature unit and a feet length unit: col1 =
                // 1.8 and col2 ≈ 3.28084, so a stored rate of 2 becomes 2 × 1.8 / 3.28084 ≈ 1.097.
                // The loop runs over axialDist, so the rate list must be at least as long.
                for (int i = 0; i < axialDist.Count; i++)
                {
                    axialDist[i] = UnitTool.ToLen(axialDist[i]);
                    temp[i] = (temp[i] * col1) / col2;
                }
                chart.AxialDistanceList = axialDist;
                chart.TempList = temp;

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }


        /// <summary>
        /// Fraction Chart
        /// </summary>
        public static Section GetFractionChart(string name, string model, Piping piping)
        {
            // Plots the stored "o.alpha" fraction along the pipe. Only the positions are
            // converted; the fractions are passed as stored.
            string chartName = string.Format("Fraction Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                List<double> axialDist = db.GetList(key + "o.z");
                // The fraction list is not indexed in this method, so its length is not checked
                // against the positions.
                List<double> fracs = db.GetList(key + "o.alpha");

                FractionChart chart = new FractionChart();

                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }
                // Only the x axis is converted to the display length unit.
                for (int i = 0; i < axialDist.Count; i++)
                {
                    axialDist[i] = UnitTool.ToLen(axialDist[i]);
                }
                chart.AxialDistanceList = axialDist;
                chart.FractionList = fracs;

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// Quality Chart
        /// </summary>
        public static Section GetQualityChart(string name, string model, Piping piping)
        {
            // Plots the stored quality "o.q" along the pipe. Only the positions are converted; the
            // quality values are passed as stored.
            string chartName = string.Format("QualityChart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                List<double> axialDist = db.GetList(key + "o.z");
                // The quality list is passed to the chart without being read here, so a null list
                // reaches the chart unchanged.
                List<double> quanlitys = db.GetList(key + "o.q");

                QualityChart chart = new QualityChart();

                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }
                for (int i = 0; i < axialDist.Count; i++)
                {
                    axialDist[i] = UnitTool.ToLen(axialDist[i]);
                }
                chart.AxialDistanceList = axialDist;
                chart.QualityList = quanlitys;

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Diameter Chart
        /// </summary>
        public static Section GetDiameterChart(string name, string model, Piping piping)
        {
            // Plots pool diameter over time for "lpool" and "hcfp". "hcfp" adds a second diameter
            // history read from "o.di.*". Other models get no series.
            string chartName = string.Format("Diameter Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                // The second series starts as empty lists, so models other than "hcfp" skip its
                // conversion loop naturally.
                List<double> di_diam = new List<double>();
                List<double> di_time = new List<double>();
                string key = string.Format("{0}.scenario.{1}.", name, model);
                List<double> diam = db.GetList(key + "o.Diam");
                List<double> time = db.GetList(key + "o.Time");
                // Only "hcfp" reads the extra keys.
                if (model == "hcfp")
                {
                    di_diam = db.GetList(key + "o.di.Diam");
                    di_time = db.GetList(key + "o.di.Time");
                }

                DiameterChart chart = new DiameterChart(model);
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        // As in the other pool charts, the title omits the piping text in both
                        // branches.
                        chart.modelTitle.Text = string.Format("{0}", chartTitle);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }

                switch (model)
                {
                    case "lpool":
                    case "hcfp":
                        {
                            chart.ModelKey = model;
                            // The loop runs over the diameter list, and time is converted
                            // alongside it only when present. Each diameter pairs with the time at
                            // the same index.
                            for (int i = 0; i < diam.Count; i++)
                            {
                                diam[i] = UnitTool.ToLen(diam[i]);
                                if (time != null)
                                {
                                    time[i] = UnitTool.ToTime(time[i]);
                                }
                            }
                            // This nested switch narrows the pool branch to "hcfp" so that only
                            // that model converts the second series.
                            switch (model)
                            {
                                case "hcfp":
                                    {
                                        for (int i = 0; i < di_diam.Count; i++)
                                        {
                                            di_diam[i] = UnitTool.ToLen(di_diam[i]);
                                            if (di_time != null)
                                            {
                                                di_time[i] = UnitTool.ToTime(di_time[i]);
                                            }
                                        }
                                    }
                                    break;
                            }
                            // Time is the x axis even though the property is named
                            // AxialDistanceList; the time charts in this class all use it as the
                            // generic x series.
                            chart.AxialDistanceList = time;
                            chart.DiameterList = diam;
                            switch (model)
                            {
                                case "hcfp":
                                    {
                                        // The second series gets its own time axis, so its points
                                        // need not line up with the first series.
                                        chart.DAxialDistanceList = di_time;
                                        chart.DDiameterList = di_diam;
                                    }
                                    break;
                            }
                        }
                        break;
                }

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// BubPoint Temp chart
        /// </summary>
        public static Section GetBubPointTempChart(string name, string model, Piping piping)
        {
            // Plots bubble-point temperature against the mass lost, for "hcfp" only. The x axis
            // label is replaced with fixed text.
            string chartName = string.Format("Bubble Point Temp Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                List<double> bubPoint = db.GetList(key + "o.Tbub");
                // The x values come from "o.Mlost" and are converted with ToMass.
                List<double> bubAxial = db.GetList(key + "o.Mlost");

                BubPointTempChart chart = new BubPointTempChart(model);
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0}", chartTitle);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }
                switch (model)
                {
                    case "hcfp":
                        chart.ModelKey = model;
                        // The loop runs over bubPoint.Count and indexes bubAxial without a check,
                        // so the mass list must be at least as long.
                        for (int i = 0; i < bubPoint.Count; i++)
                        {
                            bubAxial[i] = UnitTool.ToMass(bubAxial[i]);
                            if (bubPoint != null)
                            {
                                bubPoint[i] = UnitTool.ToTemp(bubPoint[i]);
                            }
                        }
                        chart.AxialDistanceList = bubAxial;
                        chart.bubList = bubPoint;
                        // The label text is fixed and carries no unit name, unlike the labels that
                        // embed the current unit.
                        chart.txtXAxis.Text = "MASS LOST TO AIR";
                        break;
                }

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// Pool Burning Rate Chart
        /// </summary>
        public static Section GetPoolBurningRateChart(string name, string model, Piping piping)
        {
            // Plots a burning mass rate for "hcfp". The rate is computed here as the stored flux
            // times the circular pool area, then converted, and plotted against converted time.
            string chartName = string.Format("Pool Burning Rate Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                // Both mdot and Mflux are read from "o.Mflux". mdot is then overwritten entry by
                // entry with the computed rate, so it serves only as the output buffer of the
                // right length.
                List<double> mdot = db.GetList(key + "o.Mflux");
                List<double> time = db.GetList(key + "o.Time");
                List<double> Mflux = db.GetList(key + "o.Mflux");
                List<double> Diam = db.GetList(key + "o.Diam");
                List<double> maxMdot = new List<double>();

                PoolBurningRateChart chart = new PoolBurningRateChart(model);
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0}", chartTitle);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }

                switch (model)
                {
                    case "hcfp":
                        {
                            chart.ModelKey = model;
                            int count = mdot.Count;
                            for (int i = 0; i < mdot.Count; i++)
                            {
                                if (Mflux != null && Diam != null)
                                {
                                    double AreaFlux = Diam[i];
                                    // Rate = flux × π·d²/4, which is the area of a circle of
                                    // diameter d. For example, a flux of 0.05 and a diameter of 2
                                    // give 0.05 × π ≈ 0.157, computed in stored units.
                                    double Flux = Mflux[i] * Math.PI * AreaFlux * AreaFlux / 4.0;
                                    maxMdot.Add(Flux);
                                }
                                // This reads the value just appended for the same index. If either
                                // source list is null nothing is appended and this index throws,
                                // so the method logs and returns null.
                                mdot[i] = UnitTool.ToMassPerTime(maxMdot[i]);
                                if (time != null)
                                {
                                    time[i] = UnitTool.ToTime(time[i]);
                                }
                            }
                            chart.AxialDistanceList = time;
                            chart.mdotList = mdot;
                        }
                        break;
                }

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// Overall Pool Chart
        /// </summary>
        public static Section GetOverallPoolChart(string name, string model, Piping piping)
        {
            // Plots pool mass histories for "lpool" and "hcfp": mass in the pool ("o.Mpool"), mass
            // lost to air ("o.Mlost") and the "o.msoil" series, all against time.
            string chartName = string.Format("Overall Pool Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                List<double> time = db.GetList(key + "o.Time");
                List<double> MaxMliq = db.GetList(key + "o.Mpool");
                List<double> massLost = db.GetList(key + "o.Mlost");
                List<double> msoil = db.GetList(key + "o.msoil");

                OverallPoolChart chart = new OverallPoolChart();
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0}", chartTitle);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }

                switch (model)
                {
                    case "lpool":
                    case "hcfp":
                        {
                            chart.ModelKey = model;

                            // The loop runs over the pool-mass list. Time and the two loss lists
                            // are indexed by the same position, so they must be at least as long.
                            for (int i = 0; i < MaxMliq.Count; i++)
                            {
                                MaxMliq[i] = UnitTool.ToMass(MaxMliq[i]);
                                if (time != null)
                                {
                                    time[i] = UnitTool.ToTime(time[i]);
                                }

                                if (massLost != null || msoil != null)
                                {
                                    // The two loss lists are converted together; if either is
                                    // present, both are indexed.
                                    massLost[i] = UnitTool.ToMass(massLost[i]);
                                    msoil[i] = UnitTool.ToMass(msoil[i]);
                                }
                            }
                            // The "o.msoil" list goes to massLostToSpillList, and "o.Mlost" goes
                            // to massLostToAirList.
                            chart.AxialDistanceList = time;
                            chart.massInPoolList = MaxMliq;
                            chart.massLostToSpillList = msoil;
                            chart.massLostToAirList = massLost;
                        }
                        break;
                }

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// Depth Chart
        /// </summary>
        public static Section GetDepthChart(string name, string model, Piping piping)
        {
            // Plots average pool depth over time, for "hcfp" only. The y label is rebuilt with the
            // current length unit.
            string chartName = string.Format("Depth Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                List<double> depth = db.GetList(key + "o.Depth");
                List<double> time = db.GetList(key + "o.Time");

                DepthChart chart = new DepthChart();
                // ModelKey is set for every model before the switch, so even unsupported models
                // give the chart a key, with no data.
                chart.ModelKey = model;
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0}", chartTitle);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }
                switch (model)
                {
                    case "hcfp":
                        chart.ModelKey = model;
                        for (int i = 0; i < depth.Count; i++)
                        {
                            // Each stored depth is divided by 1000 before the length conversion.
                            depth[i] = UnitTool.ToLen(depth[i] / 1000);
                            if (time != null)
                            {
                                time[i] = UnitTool.ToTime(time[i]);
                            }
                        }
                        chart.AxialDistanceList = time;
                        chart.DepthList = depth;
                        // The label shows the unit name of the current length setting, so it
                        // agrees with the converted depths.
                        chart.depth.Text = string.Format("Average Pool Liquid Depth. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
                        break;
                }

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// PMLR Chart
        /// </summary>
        public static Section GetPMLRChart(string name, string model, Piping piping)
        {
            // Plots a mass rate computed as the stored "o.Mflux" times π·d²/4 against time. Unlike
            // the burning-rate chart, it does this for every model and includes the piping text in
            // the title.
            string chartName = string.Format("PMLR Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                List<double> mflux = db.GetList(key + "o.Mflux");

                // pple and mflux come from the same key. mflux is overwritten with the computed
                // rates, and pple supplies the flux for each computation.
                List<double> pple = db.GetList(key + "o.Mflux");
                List<double> diam = db.GetList(key + "o.Diam");
                List<double> maxMdot = new List<double>();

                List<double> time = db.GetList(key + "o.Time");

                PMLRChart chart = new PMLRChart();
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }

                // The model key is set whatever the model is; there is no model switch in this
                // method.
                chart.ModelKey = model;

                for (int i = 0; i < mflux.Count; i++)
                {
                    if (mflux != null)
                    {
                        if (pple != null && diam != null)
                        {
                            double AreaFlux = diam[i];
                            // With pple = 0.05 and diam = 2, the rate is 0.05 × π × 4 / 4 ≈ 0.157
                            // in stored units, before ToMassPerTime.
                            double Flux = pple[i] * Math.PI * AreaFlux * AreaFlux / 4.0;
                            maxMdot.Add(Flux);
                        }
                        // This uses the value appended for the same index, so maxMdot must have
                        // grown on this pass; otherwise the index throws and the method returns
                        // null.
                        mflux[i] = UnitTool.ToMassPerTime(maxMdot[i]);
                    }
                    // Time is converted in the same pass, indexed by the flux list.
                    if (time != null)
                    {
                        time[i] = UnitTool.ToTime(time[i]);
                    }
                }

                chart.AxialDistanceList = time;
                chart.PMLRList = mflux;

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// Reg rate Chart
        /// </summary>
        public static Section GetRegRateChart(string name, string model, Piping piping)
        {
            // Plots the stored "o.Ydot" rate, converted with ToLenPerTime, against time for
            // "lpool" and "hcfp".
            string chartName = string.Format("Reg Rate Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                List<double> rlrate = db.GetList(key + "o.Ydot");
                List<double> time = db.GetList(key + "o.Time");

                RegRateChart chart = new RegRateChart();
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0}", chartTitle);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }

                switch (model)
                {
                    case "lpool":
                    case "hcfp":
                        chart.ModelKey = model;
                        // The rate list sets the loop length, and time is converted alongside it
                        // when present.
                        for (int i = 0; i < rlrate.Count; i++)
                        {
                            rlrate[i] = UnitTool.ToLenPerTime(rlrate[i]);
                            if (time != null)
                            {
                                time[i] = UnitTool.ToTime(time[i]);
                            }
                        }
                        // A model outside the two pool keys leaves the chart without series.
                        chart.AxialDistanceList = time;
                        chart.regRateList = rlrate;
                        break;
                }

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }
        /// <summary>
        /// Mass Loss Chart
        /// </summary>
        public static Section GetMassLossChart(string name, string model, Piping piping)
        {
            // Plots the stored "o.Mflux" as a flux per area against time for "lpool" and "hcfp".
            // It converts with ToMassPerTimePerArea and does not multiply by the pool area as the
            // burning-rate charts do.
            string chartName = string.Format("Mass Loss Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                List<double> mflux = db.GetList(key + "o.Mflux");
                List<double> time = db.GetList(key + "o.Time");

                MassLossChart chart = new MassLossChart();
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0}", chartTitle);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }

                switch (model)
                {
                    case "lpool":
                    case "hcfp":
                        {
                            chart.ModelKey = model;
                            // The flux list sets the loop length; time must be at least as long
                            // when present.
                            for (int i = 0; i < mflux.Count; i++)
                            {
                                mflux[i] = UnitTool.ToMassPerTimePerArea(mflux[i]);
                                if (time != null)
                                {
                                    time[i] = UnitTool.ToTime(time[i]);
                                }
                            }
                            chart.AxialDistanceList = time;
                            chart.mfluxPlotList = mflux;
                        }
                        break;
                }

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// PSVP Chart
        /// </summary>
        public static Section GetPSVPChart(string name, string model, Piping piping)
        {
            // Plots surface pressure "o.Psurf" against time, for "lpool" only.
            string chartName = string.Format("PSVP Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                List<double> psurf = db.GetList(key + "o.Psurf");
                List<double> time = db.GetList(key + "o.Time");

                PSVPChart chart = new PSVPChart();
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    // piping is cleared before the check, so the title is always the bare model
                    // name from the dictionary.
                    piping = null;
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }

                switch (model)
                {
                    case "lpool":
                        {
                            chart.ModelKey = model;
                            for (int i = 0; i < psurf.Count; i++)
                            {
                                // Surface pressure goes through ToP, the same conversion the
                                // pressure profile uses for static pressure.
                                psurf[i] = UnitTool.ToP(psurf[i]);
                                if (time != null)
                                {
                                    time[i] = UnitTool.ToTime(time[i]);
                                }
                            }
                            chart.AxialDistanceList = time;
                            chart.psurfList = psurf;
                        }
                        break;
                }

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// DPR Chart
        /// </summary>
        public static Section GetDPRChart(string name, string model, Piping piping)
        {
            // Builds the pool depth chart for "lpool" and "hcfp". The x axis is half of each
            // stored diameter. It plots the stored depth and a mirrored, negated copy of the
            // "o.Zsoil" profile.
            string chartName = string.Format("DPR Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                List<double> APD = db.GetList(key + "o.Depth");
                List<double> diam = db.GetList(key + "o.Diam");
                List<double> SPD = db.GetList(key + "o.Zsoil");
                // spd1 holds a snapshot of the converted soil profile, used for the reversal
                // below.
                List<double> spd1 = new List<double>();
                DPRChart chart = new DPRChart(model);
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0}", chartTitle);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }

                switch (model)
                {
                    case "lpool":
                    case "hcfp":
                        {
                            chart.ModelKey = model;
                            for (int i = 0; i < APD.Count; i++)
                            {
                                // Depth is divided by 1000 before the length conversion, as in the
                                // depth chart. The diameter is halved before conversion, so the x
                                // axis is a radius in display length.
                                APD[i] = UnitTool.ToLen(APD[i] / 1000);
                                if (diam != null)
                                {
                                    diam[i] = UnitTool.ToLen(diam[i] / 2);
                                }
                            }

                            {
                                // The soil profile is converted first and then copied. The copy is
                                // needed because reversing in place would read entries that have
                                // already been overwritten.
                                int count = SPD.Count;
                                for (int i = 0; i < count; i++)
                                {
                                    if (SPD != null)
                                    {
                                        SPD[i] = UnitTool.ToLen(SPD[i]);
                                    }
                                }
                                spd1 = new List<double>(SPD);
                                for (int i = 0; i < count; i++)
                                {
                                    if (SPD != null)
                                    {
                                        // Entry i takes the negated entry from the opposite end,
                                        // so [1, 2, 3] becomes [−3, −2, −1]: the order is reversed
                                        // and the sign flipped.
                                        SPD[i] = -spd1[count - 1 - i];
                                    }
                                }
                            }
                            // The radius list is the x axis, and both depth series are drawn
                            // against it.
                            chart.AxialDistanceList = diam;
                            chart.APDList = APD;
                            chart.SPDList = SPD;
                        }
                        break;
                }

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// CHTM Chart
        /// </summary>
        public static Section GetCHTMChart(string name, string model, Piping piping)
        {
            // Plots heat terms over time for "lpool" and "hcfp": solar, conduction, ground, bulk,
            // convection, evaporation and, for "hcfp", fire. If reading the fire term throws for
            // "hcfp", no chart is built and an empty Section is returned rather than null.
            string chartName = string.Format("CHTM Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                // fireFlag records that the fire term could not be read. When it is set, the chart
                // block is skipped entirely.
                bool fireFlag = false;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                List<double> Solar = db.GetList(key + "o.Qsol");
                List<double> time = db.GetList(key + "o.Time");
                List<double> water = db.GetList(key + "o.Qcond");
                List<double> cond = db.GetList(key + "o.Qgrd");
                List<double> bulk = db.GetList(key + "o.Qbulk");
                List<double> con = db.GetList(key + "o.Qcon");
                List<double> evap = db.GetList(key + "o.Qevap");
                List<double> qfire = new List<double>();
                // The inner try confines a failure in the fire lookup to this block, so it does
                // not reach the outer catch and log an error.
                try
                {
                    switch (model)
                    {
                        case "hcfp":
                            qfire = db.GetList(key + "o.Qfire");
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Only "hcfp" reads the fire term, so only that model can set the flag.
                    switch (model)
                    {
                        case "hcfp":
                            fireFlag = true;
                            break;
                    }
                    var d = ex.Message;
                }

                if (!fireFlag)
                {
                    // The chart is built only when the fire term was read, or was never needed.
                    CHTMChart chart = new CHTMChart(model);
                    string chartTitle = null;
                    if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                    {
                        if (piping != null)
                        {
                            chart.modelTitle.Text = string.Format("{0}", chartTitle);
                        }
                        else
                        {
                            chart.modelTitle.Text = chartTitle;
                        }
                    }

                    switch (model)
                    {
                        case "lpool":
                        case "hcfp":
                            {
                                chart.ModelKey = model;
                                for (int i = 0; i < Solar.Count; i++)
                                {
                                    // Every heat term is converted with ToPowerFromKw. The solar
                                    // list sets the loop length, and the other lists are indexed
                                    // by the same position.
                                    Solar[i] = UnitTool.ToPowerFromKw(Solar[i]);
                                    // Time and the other heat terms are converted only when time
                                    // is present; without time, only the solar values are
                                    // converted.
                                    if (time != null)
                                    {
                                        time[i] = UnitTool.ToTime(time[i]);
                                        // If any one of the five lists is present, all five are
                                        // indexed, so they must be present together.
                                        if (water != null || cond != null || bulk != null || con != null || evap != null)
                                        {
                                            water[i] = UnitTool.ToPowerFromKw(water[i]);
                                            cond[i] = UnitTool.ToPowerFromKw(cond[i]);
                                            bulk[i] = UnitTool.ToPowerFromKw(bulk[i]);
                                            con[i] = UnitTool.ToPowerFromKw(con[i]);
                                            evap[i] = UnitTool.ToPowerFromKw(evap[i]);
                                        }
                                        switch (model)
                                        {
                                            case "hcfp":
                                                {
                                                    // The fire term is converted only for "hcfp" and
                                                    // only when present, inside the same pass.
                                                    if (qfire != null)
                                                    {
                                                        qfire[i] = UnitTool.ToPowerFromKw(qfire[i]);
                                                    }
                                                }
                                                break;
                                        }
                                    }
                                }
                                chart.AxialDistanceList = time;
                                chart.SolarList = Solar;
                                chart.WaterMoistureList = water;
                                chart.CondList = cond;
                                chart.BulkList = bulk;
                                chart.ConList = con;
                                chart.EvapoList = evap;
                                // FireList is assigned only for "hcfp"; "lpool" leaves it unset.
                                switch (model)
                                {
                                    case "hcfp":
                                        {
                                            chart.FireList = qfire;
                                        }
                                        break;
                                }
                            }
                            break;
                    }

                    Size size = new Size(604.8, 288);
                    Rect rect = new Rect(size);
                    chart.Measure(size);
                    chart.Arrange(rect);
                    chart.UpdateLayout();

                    BlockUIContainer container = new BlockUIContainer();
                    container.Child = chart;

                    // A fresh Section replaces the one created at the start, and the chart is
                    // placed in it.
                    section = new Section();
                    section.Margin = new Thickness(0, 10, 0, 0);
                    section.BorderBrush = Brushes.Black;
                    section.BorderThickness = new Thickness(1);
                    section.Blocks.Add(container);
                }
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }
        /// <summary>
        /// PML LFL Chart
        /// </summary>
        public static Section GetPMLLFLChart(string name, string model, Piping piping)
        {
            // Plots the "o.lfl", "o.ufl" and "o.Csurf" series against converted time, for "lpool"
            // only. The three series keep their stored values.
            string chartName = string.Format("PML LFL Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                List<double> lfl = db.GetList(key + "o.lfl");
                List<double> time = db.GetList(key + "o.Time");

                List<double> ufl = db.GetList(key + "o.ufl");
                List<double> csurf = db.GetList(key + "o.Csurf");

                PMLLFLChart chart = new PMLLFLChart();
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    // Clearing piping makes the title always the bare model name.
                    piping = null;
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }

                switch (model)
                {
                    case "lpool":
                        {
                            chart.ModelKey = model;
                            // Each pass converts only time; the three series are written back
                            // unchanged.
                            for (int i = 0; i < lfl.Count; i++)
                            {
                                lfl[i] = (lfl[i]);
                                if (time != null)
                                {
                                    time[i] = UnitTool.ToTime(time[i]);
                                }

                                // If either "o.ufl" or "o.Csurf" is present, both are indexed, so
                                // they must be present together.
                                if (ufl != null || csurf != null)
                                {
                                    ufl[i] = (ufl[i]);
                                    csurf[i] = (csurf[i]);
                                }
                            }

                            chart.AxialDistanceList = time;
                            chart.lflList = lfl;
                            chart.uflList = ufl;
                            chart.csurfList = csurf;
                        }
                        break;
                }


                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }
        /// <summary>
        /// Pool Diameter Chart
        /// </summary>
        public static Section GetPoolDiameterChart(string name, string model, Piping piping)
        {
            // Plots ten snapshots of the pool radius for "lpool". Each snapshot is the first time
            // the radius reaches 100%, 90%, …, 10% of its maximum, and its legend shows that time.
            string chartName = string.Format("Pool Diameter Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                List<double> diam = db.GetList(key + "o.Diam");
                List<double> time = db.GetList(key + "o.Time");

                // r receives the snapshot radii in display length, in descending order.
                List<double> r = new List<double>();

                List<Tuple<double, double>> value = new List<Tuple<double, double>>();

                PoolDiameterChart chart = new PoolDiameterChart();
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    // This title never includes piping.
                    chart.modelTitle.Text = chartTitle;
                }

                switch (model)
                {
                    case "lpool":
                        chart.ModelKey = model;
                        // The maximum radius is half of the largest stored diameter. An empty
                        // diameter list makes Max throw, so the method returns null.
                        double MaxRadius = (diam.Max());
                        MaxRadius /= 2;
                        string timeDisplay = UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME);

                        // For a maximum radius of 10, the targets are 10, 9, …, 1. With radii [1,
                        // 3, 6, 10], the targets 10 to 7 pick index 3, 6 to 4 pick index 2, 3 and
                        // 2 pick index 1, and 1 picks index 0.
                        for (int i = 0; i < 10; i++)
                        {
                            int instant = 0;
                            double TimeRatio = MaxRadius * (10 - i) / 10;
                            // The scan restarts from index 0 for each target and stops at the
                            // first radius that reaches it, so the times are first-crossing times.
                            for (; instant < diam.Count; instant++)
                            {
                                if ((diam[instant] / 2) >= TimeRatio)
                                {
                                    break;
                                }
                            }
                            // Each snapshot pairs the radius in display length with its time in
                            // display time, both taken from the same index.
                            value.Add(new Tuple<double, double>(UnitTool.ToLen(diam[instant] / 2), UnitTool.ToTime(time[instant])));
                        }
                        // The sort is by radius, largest first. Equal radii from repeated indices
                        // stay as separate entries, so the legend always has ten lines.
                        value.Sort((Tuple<double, double> d1, Tuple<double, double> d2) => { return -d1.Item1.CompareTo(d2.Item1); });
                        for (int i = 0; i < value.Count; i++)
                        {
                            r.Add(value[i].Item1);
                            // "E3" prints three decimals in scientific form: 12.34 becomes
                            // "1.234E+001". The current time unit name follows the number.
                            chart.LegendList.Add(string.Format("at {0:E3} {1}", value[i].Item2, timeDisplay));
                        }
                        // Only the radii are handed over as data; the matching times appear only
                        // in the legend strings.
                        chart.RadiusList = r;
                        break;
                }

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }
        /// <summary>
        /// OverpressureDistanceChart
        /// </summary>
        public static Section GetOverpressureDistanceChart(string name, string model, Piping piping)
        {
            // Plots the overpressure profile against distance, and adds a second overpressure
            // series from "o.Op" and "o.Xd" with a visible label. The x values go through ToLog10
            // after the length conversion.
            string chartName = string.Format("Overpressure Distance Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                List<double> OPprofile = db.GetList(key + "o.OPprofile");
                List<double> Xprofile = db.GetList(key + "o.Xprofile");
                List<double> Op = db.GetList(key + "o.Op");
                List<double> Xd = db.GetList(key + "o.Xd");

                OverpressureDistanceChart chart = new OverpressureDistanceChart(model);
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    // piping is cleared first, so the title is always the bare model name.
                    piping = null;
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }
                // The profile distances set the loop length, and profile pressures are converted
                // with ToAbsoluteP at the same index.
                for (int i = 0; i < Xprofile.Count; i++)
                {
                    if (Xprofile != null)
                    {
                        Xprofile[i] = UnitTool.ToLen(Xprofile[i]);
                    }
                    if (OPprofile != null)
                    {
                        OPprofile[i] = UnitTool.ToAbsoluteP(OPprofile[i]);
                    }
                }

                // The second series is converted only when its distances exist; its pressures use
                // the same absolute-pressure conversion.
                if (Xd != null)
                {
                    for (int i = 0; i < Xd.Count; i++)
                    {
                        if (Op != null)
                        {
                            Op[i] = UnitTool.ToAbsoluteP(Op[i]);
                        }
                        Xd[i] = UnitTool.ToLen(Xd[i]);
                    }
                }

                // ToLog10 runs on the converted lengths, so the transformed values derive from
                // display lengths, and a change of length unit shifts them.
                chart.AxialDistanceList = Xprofile.ToLog10();
                chart.xDistanceList = Xd.ToLog10();

                chart.oppList = OPprofile;
                // The label carries the current pressure unit name, and the label and its line are
                // made visible only in this method.
                chart.opc.Text = string.Format("Overpressure, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
                chart.opcList = Op;
                chart.opcLine.Visibility = Visibility.Visible;
                chart.opc.Visibility = Visibility.Visible;

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }
        /// <summary>
        /// OverpressureDistanceChartStrehlow
        /// </summary>
        public static Section GetOverpressureDistanceChartStrehlow(string name, string model, Piping piping)
        {
            // Shares the overpressure chart control and all data handling with the plain distance
            // chart. It does not set the "o.Op" series on the chart or make its label visible, so
            // only the profile curve and the "o.Xd" positions are passed.
            string chartName = string.Format("Overpressure Distance Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                List<double> OPprofile = db.GetList(key + "o.OPprofile");
                List<double> Xprofile = db.GetList(key + "o.Xprofile");
                List<double> Op = db.GetList(key + "o.Op");
                List<double> Xd = db.GetList(key + "o.Xd");

                OverpressureDistanceChart chart = new OverpressureDistanceChart(model);
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    // Clearing piping keeps the title to the bare model name.
                    piping = null;
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }
                // The conversion steps match the plain distance chart: the profile distances set
                // the loop length.
                for (int i = 0; i < Xprofile.Count; i++)
                {
                    if (Xprofile != null)
                    {
                        Xprofile[i] = UnitTool.ToLen(Xprofile[i]);
                    }
                    if (OPprofile != null)
                    {
                        OPprofile[i] = UnitTool.ToAbsoluteP(OPprofile[i]);
                    }
                }

                if (Xd != null)
                {
                    for (int i = 0; i < Xd.Count; i++)
                    {
                        if (Op != null)
                        {
                            Op[i] = UnitTool.ToAbsoluteP(Op[i]);
                        }
                        Xd[i] = UnitTool.ToLen(Xd[i]);
                    }
                }

                // The same ToLog10 step as above, applied after the length conversion.
                chart.AxialDistanceList = Xprofile.ToLog10();
                chart.xDistanceList = Xd.ToLog10();
                chart.oppList = OPprofile;

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// ImpulseDistanceChart
        /// </summary>
        public static Section GetImpulseDistanceChart(string name, string model, Piping piping)
        {
            // Plots the "o.ImpProfile" values against distance. The values are converted with
            // ToAbsoluteP, and the distances go through ToLog10 after the length conversion.
            string chartName = string.Format("Impulse Distance Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                List<double> Poprofile = db.GetList(key + "o.ImpProfile");

                List<double> Xprofile = db.GetList(key + "o.Xprofile");

                ImpulseDistanceChart chart = new ImpulseDistanceChart();
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    // Clearing piping keeps the title to the bare model name.
                    piping = null;
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }
                // The impulse values and the distances are converted in separate loops, so their
                // lengths are not checked against each other here.
                for (int i = 0; i < Poprofile.Count; i++)
                {
                    Poprofile[i] = UnitTool.ToAbsoluteP(Poprofile[i]);
                }
                for (int i = 0, count = Xprofile.Count; i < count; i++)
                {
                    if (Xprofile != null)
                    {
                        Xprofile[i] = UnitTool.ToLen(Xprofile[i]);
                    }
                }
                // The log transform runs after the length conversion.
                chart.AxialDistanceList = Xprofile.ToLog10();
                chart.IMPList = Poprofile;

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// PostivePhaseDurationDistanceChart
        /// </summary>
        public static Section GetPostivePhaseDurationDistanceChart(string name, string model, Piping piping)
        {
            // Plots the "o.tprofile" values against distance, multiplied by 1000 and with no unit
            // conversion. The distances go through ToLog10 after conversion.
            string chartName = string.Format("Postive Phase Duration Distance Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                List<double> tProfile = db.GetList(key + "o.tprofile");
                List<double> Xprofile = db.GetList(key + "o.Xprofile");

                PostivePhaseDurationDistanceChart chart = new PostivePhaseDurationDistanceChart();
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    // Clearing piping keeps the title to the bare model name.
                    piping = null;
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }

                for (int i = 0; i < tProfile.Count; i++)
                {
                    //Calculator assumes s. So convert to ms. 
                    tProfile[i] = tProfile[i] * 1000;
                }

                // Only the distances follow the user's length unit; the durations keep the fixed
                // scaling above.
                for (int i = 0, count = Xprofile.Count; i < count; i++)
                {
                    if (Xprofile != null)
                    {
                        Xprofile[i] = UnitTool.ToLen(Xprofile[i]);
                    }
                }

                chart.AxialDistanceList = Xprofile.ToLog10();
                chart.ppdList = tProfile;

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// OverpressureAreaChart
        /// </summary>
        public static Section GetOverpressureAreaChart(string name, string model, Piping piping)
        {
            // Plots overpressure against area with a log-transformed area axis. The tank models
            // "tkop" and "tkop2p" show only the profile curve, and every other model also shows
            // the "o.Op" series.
            string chartName = string.Format("Overpressure Area Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                List<double> OPprofile = db.GetList(key + "o.OPprofile");
                List<double> Op = db.GetList(key + "o.Op");
                List<double> Aprofile = db.GetList(key + "o.Aprofile");
                List<double> Ad = db.GetList(key + "o.Ad");

                OverpressureAreaChart chart = new OverpressureAreaChart();
                // The model key is set before the title and the data, for every model.
                chart.ModelKey = model;

                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    // Clearing piping keeps the title to the bare model name.
                    piping = null;
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }

                // The area list sets the loop length, and the profile pressures are converted at
                // the same index.
                for (int i = 0, count = Aprofile.Count; i < count; i++)
                {
                    if (Aprofile != null)
                    {
                        Aprofile[i] = UnitTool.ToArea(Aprofile[i]);
                    }
                    if (OPprofile != null)
                    {
                        OPprofile[i] = UnitTool.ToAbsoluteP(OPprofile[i]);
                    }
                }

                // The second series is converted only when its areas exist. Its areas pass through
                // ToLog10 below, as the profile areas do.
                if (Ad != null)
                {
                    for (int i = 0; i < Ad.Count; i++)
                    {
                        Ad[i] = UnitTool.ToArea(Ad[i]);
                        if (Op != null)
                        {
                            Op[i] = UnitTool.ToAbsoluteP(Op[i]);
                        }
                    }
                }

                chart.AxialDistanceList = Aprofile.ToLog10();
                chart.xDistanceList = Ad.ToLog10();
                // The two tank models show the profile curve labelled "Overpressure, unit". The
                // default branch also shows the "o.Op" series and labels the profile "Overpressure
                // unit", without a comma.
                switch (model)
                {
                    case "tkop":
                    case "tkop2p":
                        {
                            chart.AdList = Ad.ToLog10();
                            chart.oppList = OPprofile;
                            chart.opp.Visibility = Visibility.Visible;
                            chart.oppLine.Visibility = Visibility.Visible;

                            chart.opp.Text = string.Format("Overpressure, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
                        }
                        break;
                    default:
                        {
                            chart.AdList = Ad.ToLog10();
                            chart.oppList = OPprofile;
                            chart.opcList = Op;
                            chart.opp.Text = "Overpressure " + UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES);
                            chart.opc.Visibility = Visibility.Visible;
                            chart.opcLine.Visibility = Visibility.Visible;
                            chart.opp.Text = "Overpressure " + UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES);
                        }
                        break;

                }

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// FrontSideRearChart
        /// </summary>
        public static Section GetFrontSideRearChart(string name, string model, Piping piping)
        {
            // Plots pressure over time on the front, side and rear walls of a building and labels
            // each curve with its impulse. It returns null, without logging, when the scenario has
            // no building.
            string chartName = string.Format("Front Side Rear Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                // The flag defaults to false, so a missing key also means no building.
                bool isbldg = db.GetBool(key + "i.isbldg", false);
                if (!isbldg)
                {
                    // This return is inside the try block but throws nothing, so the caller gets
                    // null with no log entry.
                    return null;
                }

                // Missing building inputs default to NaN and stay NaN through the conversion, so
                // they would print as "NaN" in the title.
                double height = UnitTool.ToLen(db.GetVal(key + "i.bldg.height", double.NaN));
                double Distance = UnitTool.ToLen(db.GetVal(key + "i.bldg.distance", double.NaN));
                double width = UnitTool.ToLen(db.GetVal(key + "i.bldg.width", double.NaN));
                double langth = UnitTool.ToLen(db.GetVal(key + "i.bldg.length", double.NaN));

                // The wall impulses are converted with ToAbsoluteP, and the labels below add the
                // pressure unit name.
                double Ifw = UnitTool.ToAbsoluteP(db.GetVal(key + "o.bldg.Ifw", double.NaN));
                double Isw = UnitTool.ToAbsoluteP(db.GetVal(key + "o.bldg.Isw", double.NaN));
                double Irw = UnitTool.ToAbsoluteP(db.GetVal(key + "o.bldg.Irw", double.NaN));

                List<double> fwp = db.GetList(key + "o.bldg.fwp");
                List<double> swp = db.GetList(key + "o.bldg.swp");
                List<double> rwp = db.GetList(key + "o.bldg.rwp");

                List<double> fwt = db.GetList(key + "o.bldg.fwt");
                List<double> swt = db.GetList(key + "o.bldg.swt");
                List<double> rwt = db.GetList(key + "o.bldg.rwt");


                FrontSideRearChart chart = new FrontSideRearChart();
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }

                // isbldg is known to be true here because of the early return.
                if (isbldg)
                {
                    // Each wall loop runs over its pressure list and also indexes its time list.
                    // Pressures are converted to absolute pressure, and times are multiplied by
                    // 1000 without a unit conversion.
                    for (int i = 0; i < fwp.Count; i++)
                    {
                        fwp[i] = UnitTool.ToAbsoluteP(fwp[i]);
                        fwt[i] = fwt[i] * 1000;
                    }
                    for (int i = 0; i < swp.Count; i++)
                    {
                        swp[i] = UnitTool.ToAbsoluteP(swp[i]);
                        swt[i] = swt[i] * 1000;
                    }
                    for (int i = 0; i < rwp.Count; i++)
                    {
                        rwp[i] = UnitTool.ToAbsoluteP(rwp[i]);
                        rwt[i] = rwt[i] * 1000;
                    }
                    chart.xfrontList = fwt;
                    chart.FrontList = fwp;
                    chart.xsideList = swt;
                    chart.SideList = swp;
                    chart.xrearList = rwt;
                    chart.RearList = rwp;

                    // "#,0.000" adds thousands separators and three decimals: 1234.5 prints as
                    // "1,234.500". The unit name follows the number directly, with no space.
                    chart.front.Text = string.Format("Front Wall. Impulse = {0:#,0.000}{1}", Ifw, UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
                    chart.side.Text = string.Format("Side Wall. Impulse = {0:#,0.000}{1}", Isw, UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
                    chart.rear.Text = string.Format("Rear Wall. Impulse = {0:#,0.000}{1}", Irw, UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
                    // The building sizes print with default double formatting, and a single length
                    // unit name is appended after the last one only.
                    chart.lblTitle.Content = string.Format("Front, Side, and Rear Wall Loadings. X={0}, H={1}, W={2}, L={3}{4}", Distance, height, width, langth,
                        UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
                }

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;


                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// BuildingFrameChart
        /// </summary>
        public static Section GetBuildingFrameChart(string name, string model, Piping piping)
        {
            // Plots the front- and rear-wall pressure histories, each with its impulse label, and
            // returns null without logging when there is no building.
            string chartName = string.Format("Building Frame Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                // As in the three-wall chart, a missing flag means no building.
                bool isbldg = db.GetBool(key + "i.isbldg", false);
                if (!isbldg)
                {
                    return null;
                }

                // Missing sizes stay NaN through conversion and print as "NaN".
                double height = UnitTool.ToLen(db.GetVal(key + "i.bldg.height", double.NaN));
                double Distance = UnitTool.ToLen(db.GetVal(key + "i.bldg.distance", double.NaN));
                double width = UnitTool.ToLen(db.GetVal(key + "i.bldg.width", double.NaN));
                double langth = UnitTool.ToLen(db.GetVal(key + "i.bldg.length", double.NaN));

                double Ifw = UnitTool.ToAbsoluteP(db.GetVal(key + "o.bldg.Ifw", double.NaN));
                double Irw = UnitTool.ToAbsoluteP(db.GetVal(key + "o.bldg.Irw", double.NaN));

                List<double> fwp = db.GetList(key + "o.bldg.fwp");
                List<double> rwp = db.GetList(key + "o.bldg.rwp");

                List<double> fwt = db.GetList(key + "o.bldg.fwt");
                List<double> rwt = db.GetList(key + "o.bldg.rwt");


                BuildingframeChart chart = new BuildingframeChart();
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }

                if (isbldg)
                {
                    // The front and rear loops are independent: each runs over its own pressure
                    // list and indexes the matching time list, which is multiplied by 1000.
                    for (int i = 0; i < fwp.Count; i++)
                    {
                        fwp[i] = UnitTool.ToAbsoluteP(fwp[i]);
                        fwt[i] = fwt[i] * 1000;
                    }

                    for (int i = 0; i < rwp.Count; i++)
                    {
                        rwp[i] = UnitTool.ToAbsoluteP(rwp[i]);
                        rwt[i] = rwt[i] * 1000;
                    }
                    chart.xfrontList = fwt;
                    chart.FrontList = fwp;
                    chart.xrearList = rwt;
                    chart.RearList = rwp;

                    chart.front.Text = string.Format("Front Wall. Impulse = {0:#,0.000}{1}", Ifw, UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
                    chart.rear.Text = string.Format("Rear Wall. Impulse = {0:#,0.000}{1}", Irw, UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));

                    // The title uses the same layout as the three-wall chart with a different
                    // caption.
                    chart.lblTitle.Content = string.Format("BUILDING FRAME LOADING. X={0}, H={1}, W={2}, L={3}{4}", Distance, height, width, langth,
                        UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
                }

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;


                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// FrontChart
        /// </summary>
        public static Section GetFrontChart(string name, string model, Piping piping)
        {
            // Plots only the front-wall pressure history and its impulse label. It returns null
            // without logging when there is no building.
            string chartName = string.Format("Front Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                bool isbldg = db.GetBool(key + "i.isbldg", false);
                if (!isbldg)
                {
                    return null;
                }

                // The building sizes default to NaN and are used only in the title text.
                double height = UnitTool.ToLen(db.GetVal(key + "i.bldg.height", double.NaN));
                double Distance = UnitTool.ToLen(db.GetVal(key + "i.bldg.distance", double.NaN));
                double width = UnitTool.ToLen(db.GetVal(key + "i.bldg.width", double.NaN));
                double langth = UnitTool.ToLen(db.GetVal(key + "i.bldg.length", double.NaN));

                double Ifw = UnitTool.ToAbsoluteP(db.GetVal(key + "o.bldg.Ifw", double.NaN));
                UnitTool.ToAbsoluteP(db.GetVal(key + "o.bldg.Irw", double.NaN));

                List<double> fwp = db.GetList(key + "o.bldg.fwp");

                List<double> fwt = db.GetList(key + "o.bldg.fwt");


                FrontChart chart = new FrontChart();
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }

                if (isbldg)
                {
                    // Front pressures are converted to absolute pressure, and their times are
                    // multiplied by 1000 at the same index.
                    for (int i = 0; i < fwp.Count; i++)
                    {
                        fwp[i] = UnitTool.ToAbsoluteP(fwp[i]);
                        fwt[i] = fwt[i] * 1000;
                    }

                    chart.xfrontList = fwt;
                    chart.FrontList = fwp;

                    chart.front.Text = string.Format("Front Wall. Impulse = {0:#,0.000}{1}", Ifw, UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));

                    chart.lblTitle.Content = string.Format("FRONT LOADING. X={0}, H={1}, W={2}, L={3}{4}", Distance, height, width, langth,
                        UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
                }

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;


                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// SideChart
        /// </summary>
        public static Section GetSideChart(string name, string model, Piping piping)
        {
            // Plots only the side-wall pressure history and its impulse label. It returns null
            // without logging when there is no building. The chart name passed to the log keeps
            // the stray "(" as written.
            string chartName = string.Format("Side Chart(");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                bool isbldg = db.GetBool(key + "i.isbldg", false);
                if (!isbldg)
                {
                    return null;
                }

                // The building sizes default to NaN and appear only in the title.
                double height = UnitTool.ToLen(db.GetVal(key + "i.bldg.height", double.NaN));
                double Distance = UnitTool.ToLen(db.GetVal(key + "i.bldg.distance", double.NaN));
                double width = UnitTool.ToLen(db.GetVal(key + "i.bldg.width", double.NaN));
                double langth = UnitTool.ToLen(db.GetVal(key + "i.bldg.length", double.NaN));

                double Isw = UnitTool.ToAbsoluteP(db.GetVal(key + "o.bldg.Isw", double.NaN));

                db.GetList(key + "o.bldg.fwp");
                List<double> swp = db.GetList(key + "o.bldg.swp");
                db.GetList(key + "o.bldg.rwp");

                List<double> swt = db.GetList(key + "o.bldg.swt");

                SideChart chart = new SideChart();
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }

                if (isbldg)
                {
                    // Side pressures set the loop length, and the times are multiplied by 1000 at
                    // the same index.
                    for (int i = 0; i < swp.Count; i++)
                    {
                        swp[i] = UnitTool.ToAbsoluteP(swp[i]);
                        swt[i] = swt[i] * 1000;
                    }

                    chart.xsideList = swt;
                    chart.SideList = swp;

                    chart.side.Text = string.Format("Side Wall. Impulse = {0:#,0.000}{1}", Isw, UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));

                    chart.lblTitle.Content = string.Format("Side Wall Loadings. X={0}, H={1}, W={2}, L={3}{4}", Distance, height, width, langth,
                        UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
                }

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;


                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// RearChart
        /// </summary>
        public static Section GetRearChart(string name, string model, Piping piping)
        {
            // Plots only the rear-wall pressure history and its impulse label. It returns null
            // without logging when there is no building.
            string chartName = string.Format("Rear Chart(");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                bool isbldg = db.GetBool(key + "i.isbldg", false);
                if (!isbldg)
                {
                    return null;
                }

                // The building sizes default to NaN and appear only in the title.
                double height = UnitTool.ToLen(db.GetVal(key + "i.bldg.height", double.NaN));
                double Distance = UnitTool.ToLen(db.GetVal(key + "i.bldg.distance", double.NaN));
                double width = UnitTool.ToLen(db.GetVal(key + "i.bldg.width", double.NaN));
                double langth = UnitTool.ToLen(db.GetVal(key + "i.bldg.length", double.NaN));

                UnitTool.ToAbsoluteP(db.GetVal(key + "o.bldg.Ifw", double.NaN));
                UnitTool.ToAbsoluteP(db.GetVal(key + "o.bldg.Isw", double.NaN));
                double Irw = UnitTool.ToAbsoluteP(db.GetVal(key + "o.bldg.Irw", double.NaN));

                List<double> rwp = db.GetList(key + "o.bldg.rwp");

                List<double> rwt = db.GetList(key + "o.bldg.rwt");

                RearChart chart = new RearChart();
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }

                if (isbldg)
                {
                    // Rear pressures set the loop length, and their times are multiplied by 1000
                    // at the same index.
                    for (int i = 0; i < rwp.Count; i++)
                    {
                        rwp[i] = UnitTool.ToAbsoluteP(rwp[i]);
                        rwt[i] = rwt[i] * 1000;
                    }
                    chart.xrearList = rwt;
                    chart.RearList = rwp;

                    chart.rear.Text = string.Format("Rear Wall. Impulse = {0:#,0.000}{1}", Irw, UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));

                    chart.lblTitle.Content = string.Format("Rear Wall Loadings. X={0}, H={1}, W={2}, L={3}{4}", Distance, height, width, langth,
                        UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
                }

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;


                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// OverpressurePostivePhaseChart
        /// </summary>
        public static Section GetOverpressurePostivePhaseChart(string name, string model, Piping piping)
        {
            // Plots "o.DP" against "o.TS". The TS values are multiplied by 1000 with no unit
            // conversion, and the DP values are converted to absolute pressure.
            string chartName = string.Format("Overpressure Postive Phase Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                List<double> DP = db.GetList(key + "o.DP");
                List<double> TS = db.GetList(key + "o.TS");

                OverpressurePostivePhaseChart chart = new OverpressurePostivePhaseChart();

                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }

                // TS sets the loop length and DP is indexed alongside it, so DP must be at least
                // as long.
                for (int i = 0; i < TS.Count; i++)
                {
                    if (TS != null)
                    {
                        TS[i] = TS[i] * 1000;
                    }
                    DP[i] = UnitTool.ToAbsoluteP(DP[i]);
                }
                chart.AxialDistanceList = TS;
                chart.dpList = DP;

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// OverpressureDistanceFromCenterChart
        /// </summary>
        public static Section GetOverpressureDistanceFromCenter(string name, string model, Piping piping)
        {
            // Plots "o.DP", converted to absolute pressure, against "o.ROL", converted to display
            // length.
            string chartName = string.Format("Overpressure Distance From Center Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                List<double> DP = db.GetList(key + "o.DP");
                List<double> ROL = db.GetList(key + "o.ROL");

                OverpressureDistanceFromCenterChart chart = new OverpressureDistanceFromCenterChart();

                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }

                // ROL sets the loop length and DP is indexed alongside it, so DP must be at least
                // as long.
                for (int i = 0, count = ROL.Count; i < count; i++)
                {
                    if (ROL != null)
                    {
                        ROL[i] = UnitTool.ToLen(ROL[i]);
                    }
                    DP[i] = UnitTool.ToAbsoluteP(DP[i]);
                }
                chart.AxialDistanceList = ROL;
                chart.dpList = DP;


                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// PositivePhaseDistanceFromCenterChart
        /// </summary>
        public static Section GetPositivePhaseDistanceFromCenterChart(string name, string model, Piping piping)
        {
            // Plots "o.TS", multiplied by 1000 with no unit conversion, against "o.ROL" in display
            // length.
            string chartName = string.Format("Positive Phase Distance From Center Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                List<double> TS = db.GetList(key + "o.TS");
                List<double> ROL = db.GetList(key + "o.ROL");

                PositivePhaseDistanceFromCenterChart chart = new PositivePhaseDistanceFromCenterChart();

                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }

                // ROL sets the loop length and TS is indexed alongside it, so TS must be at least
                // as long.
                for (int i = 0, count = ROL.Count; i < count; i++)
                {
                    if (ROL != null)
                    {
                        ROL[i] = UnitTool.ToLen(ROL[i]);
                    }
                    TS[i] = TS[i] * 1000;
                }
                chart.AxialDistanceList = ROL;
                chart.tsList = TS;

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// Source Strength Chart
        /// </summary>
        public static Section GetSourceStrengthChart(string name, string model, Piping piping)
        {
            // Plots a rate over time read from "i.rate" and "i.Time". These keys use the "i."
            // prefix rather than the "o." prefix the other charts read.
            string chartName = string.Format("Source Strength Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string key = string.Format("{0}.scenario.{1}.", name, model);
                List<double> rate = db.GetList(key + "i.rate");
                List<double> time = db.GetList(key + "i.Time");

                SourceStrengthChart chart = new SourceStrengthChart();
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }
                // Time sets the loop length. The rate is converted with ToMassPerTime at the same
                // index, so the rate list must be at least as long.
                for (int i = 0, count = time.Count; i < count; i++)
                {
                    time[i] = UnitTool.ToTime(time[i]);
                    rate[i] = UnitTool.ToMassPerTime(rate[i]);
                }
                chart.AxialDistanceList = time;
                chart.rateList = rate;


                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// Plots up to four temperature–pressure curve pairs from the phase-envelope results:
        /// bubble, dew, the "T"/"Pr" pair and the flow pair. Pressures are stored as values that
        /// ConvertTempPres multiplies by the reference pressure Po.
        /// </summary>
        public static Section GetPhaseEnvelope(string name, string model, Piping piping)
        {
            string chartName = string.Format("Phase Envelope Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                // These suffixes start with "." and are joined to "{name}.scenario.{model}"
                // without a trailing dot, unlike the prefix form used elsewhere in this class.
                string tBubPath = ".o.plot.vdp.envelop.Tbub";
                string pBubPath = ".o.plot.vdp.envelop.Pbub";
                string tDewPath = ".o.plot.vdp.envelop.Tdew";
                string pDewPath = ".o.plot.vdp.envelop.Pdew";
                string tPath = ".o.plot.vdp.T";
                string prPath = ".o.plot.vdp.Pr";
                string tFlowPath = ".o.plot.vdp.envelop.Tflow";
                string pFlowPath = ".o.plot.vdp.envelop.Pflow";


                // Po is read once and converted to absolute pressure in display units.
                // ConvertTempPres multiplies each stored pressure by this already-converted value.
                string key0 = string.Format("{0}.scenario.{1}.o.plot.Po", name, model);
                double Po = UnitTool.ToAbsoluteP(db.GetVal(key0, double.NaN));
                string pUnit = UnitTool.GetCurrentUnitDisplay(UnitEnum.Pressure);

                string key = string.Format("{0}.scenario.{1}{2}", name, model, tBubPath);
                string key1 = string.Format("{0}.scenario.{1}{2}", name, model, pBubPath);
                string key2 = string.Format("{0}.scenario.{1}{2}", name, model, tDewPath);
                string key3 = string.Format("{0}.scenario.{1}{2}", name, model, pDewPath);
                string key4 = string.Format("{0}.scenario.{1}{2}", name, model, tPath);
                string key5 = string.Format("{0}.scenario.{1}{2}", name, model, prPath);
                string key6 = string.Format("{0}.scenario.{1}{2}", name, model, tFlowPath);
                string key7 = string.Format("{0}.scenario.{1}{2}", name, model, pFlowPath);

                // The eight lists are immediately replaced by the database results, so a missing
                // key leaves null rather than an empty list.
                List<double> tempPlot = new List<double>();
                List<double> presPlot = new List<double>();
                List<double> tempPlot0 = new List<double>();
                List<double> presPlot0 = new List<double>();
                List<double> tempPlot1 = new List<double>();
                List<double> presPlot1 = new List<double>();
                List<double> tempPlot2 = new List<double>();
                List<double> presPlot2 = new List<double>();
                List<double> dummy = new List<double>();

                tempPlot = db.GetList(key);
                presPlot = db.GetList(key1);
                tempPlot0 = db.GetList(key2);
                presPlot0 = db.GetList(key3);
                tempPlot1 = db.GetList(key4);
                presPlot1 = db.GetList(key5);
                tempPlot2 = db.GetList(key6);
                presPlot2 = db.GetList(key7);

                PhaseEnvelopeChart chart = new PhaseEnvelopeChart(model);
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }

                // Each pair is converted and assigned only when both of its lists exist, so a
                // missing curve simply stays off the chart.
                if (tempPlot != null && presPlot != null)
                {
                    // The pair's lists are converted in place before being handed to the chart;
                    // the bubble pair goes to the plain X and Y properties.
                    ConvertTempPres(ref tempPlot, ref presPlot, Po);
                    chart.TemperatureListX = tempPlot;
                    chart.PressureListY = presPlot;
                }
                if (tempPlot0 != null && presPlot0 != null)
                {
                    // The dew pair maps to the properties ending in 0.
                    ConvertTempPres(ref tempPlot0, ref presPlot0, Po);
                    chart.TemperatureListX0 = tempPlot0;
                    chart.PressureListY0 = presPlot0;
                }

                if (tempPlot1 != null && presPlot1 != null)
                {
                    // The "T"/"Pr" pair maps to the properties ending in 1.
                    ConvertTempPres(ref tempPlot1, ref presPlot1, Po);
                    chart.TemperatureListX1 = tempPlot1;
                    chart.PressureListY1 = presPlot1;
                }

                if (tempPlot2 != null && presPlot2 != null)
                {
                    // The flow pair maps to the properties ending in 2.
                    ConvertTempPres(ref tempPlot2, ref presPlot2, Po);
                    chart.TemperatureListX2 = tempPlot2;
                    chart.PressureListY2 = presPlot2;
                }

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                // A fresh Section replaces the one created at the start before the chart is added.
                section = new Section();
                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;

        }

        /// <summary>
        /// ConvertTempPres
        /// </summary>
        public static bool ConvertTempPres(ref List<double> tempPlot, ref List<double> presPlot, double dblInitPres)
        {
            // The name only labels the log entry; the log call passes empty strings for the name
            // and the model.
            string chartName = string.Format("Convert Temperature Pressure Chart");
            bool rsReturn = true;
            try
            {
                // Temperatures set the loop length, so the pressure list must be at least as long.
                // Each temperature is converted to display units, and each pressure is multiplied
                // by dblInitPres: with a Po of 5 in display units, 0.5 becomes 2.5.
                int nCount = tempPlot.Count;
                for (int i = 0; i < nCount; i++)
                {
                    tempPlot[i] = UnitTool.ToTemp(tempPlot[i]);
                    presPlot[i] *= dblInitPres;
                }
            }
            catch (Exception ex)
            {
                // If the loop throws partway, entries before the failing index are already
                // converted and the rest keep their stored values. The method logs the error and
                // returns false instead of rethrowing.
                Global.LogError(String.Empty, String.Empty, chartName, ex);
                rsReturn = false;
            }
            return rsReturn;
        }

        /// <summary>
        /// Section chart Ideal_Nozzle_MassFluxVsPipePO
        /// </summary>
        public static Section Ideal_Nozzle_MassFluxVsPipePO(string name, string model, Piping piping)
        {
            // Plots the "o.plot.vdp.mflux" values against pressure. Pressure is the stored
            // "o.plot.vdp.Pr" list multiplied by the converted Po, and the title shows Po and the
            // current pressure unit.
            string chartName = string.Format("Mass Flux Vs Pipe PO Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string pkey = ".o.plot.Po";
                string kkey = ".o.plot.vdp.Pr";
                string mkey = ".o.plot.vdp.mflux";
                string key = string.Format("{0}.scenario.{1}.o.plot.Po", name, model);
                // The prefix is built without a trailing dot because each suffix starts with one.
                pkey = string.Format("{0}.scenario.{1}{2}", name, model, pkey);
                string key0 = string.Format("{0}.scenario.{1}{2}", name, model, kkey);
                string key1 = string.Format("{0}.scenario.{1}{2}", name, model, mkey);
                List<double> kr = new List<double>();
                List<double> zoaccu2 = new List<double>();
                List<double> mflux0 = new List<double>();
                kr = db.GetList(key0);
                mflux0 = db.GetList(key1);
                // Po is converted before the scaling, so the products below are already in display
                // pressure units.
                double Po = UnitTool.ToAbsoluteP(db.GetVal(pkey, double.NaN));
                string pUnit = UnitTool.GetCurrentUnitDisplay(UnitEnum.Pressure);

                MassFluxVsP_POChart chart = new MassFluxVsP_POChart(model);
                // "0.##" prints up to two decimals and drops trailing zeros: 3.14159 prints as
                // "3.14" and 5.0 as "5".
                chart.modelTitle.Text = string.Format("Mass Flux vs P / PO  Po = {0} ({1})", Po.ToString("0.##"), pUnit);
                int count = kr.Count;
                // The scaled pressures are built in a separate list and then copied back over kr,
                // so kr ends up holding the pressures the chart plots.
                foreach (var item in kr)
                {
                    zoaccu2.Add(item * Po);
                }
                // The loop runs over kr.Count and also indexes mflux0, which is converted with
                // ToMassPerAreaPerTime at the same index.
                for (int i = 0; i < count; i++)
                {
                    kr[i] = zoaccu2[i];
                    mflux0[i] = UnitTool.ToMassPerAreaPerTime(mflux0[i]);
                }
                chart.XList = kr;
                chart.YList = mflux0;

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// Ideal_Nozzle_FlashFractionVsPipePO
        /// </summary>
        public static Section Ideal_Nozzle_FlashFractionVsPipePO(string name, string model, Piping piping)
        {
            // Plots the stored "o.plot.vdp.xflash" values, without conversion, against pressure
            // scaled by Po. modelTitle shows Po and modelTitle1 shows the model name.
            string chartName = string.Format("Flash Fraction Vs Pipe PO Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string pkey = ".o.plot.Po";
                string kkey = ".o.plot.vdp.Pr";
                string mkey = ".o.plot.vdp.xflash";

                string pkey0 = string.Format("{0}.scenario.{1}{2}", name, model, pkey);
                string kkey0 = string.Format("{0}.scenario.{1}{2}", name, model, kkey);
                string key1 = string.Format("{0}.scenario.{1}{2}", name, model, mkey);

                List<double> kr = new List<double>();
                List<double> zoaccu2 = new List<double>();
                List<double> xflash0 = new List<double>();
                kr = db.GetList(kkey0);
                // Po is converted first, so the scaled pressures below are in display units.
                double Po = UnitTool.ToAbsoluteP(db.GetVal(pkey0, double.NaN));
                foreach (var item in kr)
                {
                    zoaccu2.Add(item * Po);
                }
                xflash0 = db.GetList(key1);
                string pUnit = UnitTool.GetCurrentUnitDisplay(UnitEnum.Pressure);

                FlashFractionVsPipePOChart chart = new FlashFractionVsPipePOChart(model);
                chart.modelTitle.Text = string.Format("Flash Fraction vs P / PO  Po = {0} ({1})", Po.ToString("0.##"), pUnit);
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        // The model title goes to modelTitle1, because modelTitle already holds
                        // the Po caption.
                        chart.modelTitle1.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle1.Text = chartTitle;
                    }
                }
                // This copies the scaled pressures back over kr; the flash fractions are passed as
                // stored.
                for (int i = 0, count = kr.Count; i < count; i++)
                {
                    kr[i] = zoaccu2[i];
                }
                chart.XList = kr;
                chart.YList = xflash0;

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// Ideal_Nozzle_PressureVsDensity
        /// </summary>
        public static Section Ideal_Nozzle_PressureVsDensity(string name, string model, Piping piping)
        {
            // Plots pressure (stored "o.plot.vdp.Pr" times Po) on the y axis against density on
            // the x axis. modelTitle shows Po and modelTitle1 shows the model name.
            string chartName = string.Format("Pressure Vs Density Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string pkey = ".o.plot.Po";
                string kkey = ".o.plot.vdp.rho";
                string mkey = ".o.plot.vdp.Pr";

                string rhoKey = string.Format("{0}.scenario.{1}{2}", name, model, kkey);
                string kkey0 = string.Format("{0}.scenario.{1}{2}", name, model, mkey);
                string pkey0 = string.Format("{0}.scenario.{1}{2}", name, model, pkey);

                List<double> kr = new List<double>();
                List<double> zoaccu2 = new List<double>();
                List<double> kr0 = new List<double>();

                // Po is converted before the scaling, so the pressures are in display units.
                double Po = UnitTool.ToAbsoluteP(db.GetVal(pkey0, double.NaN));

                kr = db.GetList(rhoKey);
                kr0 = db.GetList(kkey0);
                foreach (var item in kr0)
                {
                    zoaccu2.Add(item * Po);
                }
                string pUnit = UnitTool.GetCurrentUnitDisplay(UnitEnum.Pressure);

                PressureVsDensityChart chart = new PressureVsDensityChart(model);
                chart.modelTitle.Text = string.Format("Pressure vs Density  Po = {0} ({1})", Po.ToString("0.##"), pUnit);
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        chart.modelTitle1.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle1.Text = chartTitle;
                    }
                }

                for (int i = 0, count = kr.Count; i < count; i++)
                {
                    // The density is converted by passing it through ToMass and dividing by the
                    // display size of one volume unit. For linear conversions where ToMass doubles
                    // a value and ToVol(1) gives 4, a density of 10 becomes 10 × 2 / 4 = 5. The
                    // loop runs over the density list, so the pressure list must be at least as
                    // long.
                    kr[i] = UnitTool.ToMass(kr[i]) / UnitTool.ToVol(1);
                    // The y list receives the scaled pressures at the same index.
                    kr0[i] = zoaccu2[i];
                }
                chart.XList = kr;
                chart.YList = kr0;

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// Ideal_Nozzle_TemperatureVsPressureChart
        /// </summary>
        public static Section Ideal_Nozzle_TemperatureVsPressureChart(string name, string model, Piping piping)
        {
            // Plots temperature on the y axis against pressure (stored "o.plot.vdp.Pr" times Po)
            // on the x axis. modelTitle shows Po and modelTitle1 shows the model name.
            string chartName = string.Format("Temperature Vs Pressure Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string pkey = ".o.plot.vdp.Pr";
                string kkey = ".o.plot.vdp.T";
                string mkey = ".o.plot.Po";
                string key = string.Format("{0}.scenario.{1}{2}", name, model, pkey);
                string key0 = string.Format("{0}.scenario.{1}{2}", name, model, kkey);
                string key1 = string.Format("{0}.scenario.{1}{2}", name, model, mkey);
                List<double> kr = new List<double>();
                List<double> zoaccu2 = new List<double>();
                List<double> kr0 = new List<double>();
                kr = db.GetList(key);
                kr0 = db.GetList(key0);
                // Po is converted before the scaling, so the pressures come out in display units.
                double Po = UnitTool.ToAbsoluteP(db.GetVal(key1, double.NaN));
                string pUnit = UnitTool.GetCurrentUnitDisplay(UnitEnum.Pressure);

                TemperatureVsPressureChart chart = new TemperatureVsPressureChart(model);
                chart.modelTitle.Text = string.Format("Temperature vs Pressure  Po = {0} ({1})", Po.ToString("0.##"), pUnit);
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        chart.modelTitle1.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle1.Text = chartTitle;
                    }
                }

                // The scaled pressures are collected first and copied back into kr in the loop
                // below.
                foreach (var item in kr)
                {
                    zoaccu2.Add(item * Po);
                }
                // The loop runs over the pressure list and converts temperatures at the same
                // index, so the temperature list must be at least as long.
                for (int i = 0, count = kr.Count; i < count; i++)
                {
                    kr[i] = zoaccu2[i];
                    kr0[i] = UnitTool.ToTemp(kr0[i]);
                }
                chart.XList = kr;
                chart.YList = kr0;

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// Ideal_Nozzle_SpeedOfSoundVsPressure
        /// </summary>
        public static Section Ideal_Nozzle_SpeedOfSoundVsPressure(string name, string model, Piping piping)
        {
            // Plots the "o.plot.vdp.co" speed, converted with ToLenPerTime, against pressure
            // (stored "o.plot.vdp.Pr" times Po). modelTitle shows Po and modelTitle1 shows the
            // model name.
            string chartName = string.Format("Speed Of Sound Vs Pressure Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string pkey = ".o.plot.vdp.Pr";
                string kkey = ".o.plot.vdp.co";
                string mkey = ".o.plot.Po";
                string key = string.Format("{0}.scenario.{1}{2}", name, model, pkey);
                string key0 = string.Format("{0}.scenario.{1}{2}", name, model, kkey);
                string key1 = string.Format("{0}.scenario.{1}{2}", name, model, mkey);
                List<double> kr = new List<double>();
                List<double> zoaccu2 = new List<double>();
                List<double> kr0 = new List<double>();
                kr = db.GetList(key);
                kr0 = db.GetList(key0);
                // Po is converted before the scaling, so the x values are in display pressure
                // units.
                double Po = UnitTool.ToAbsoluteP(db.GetVal(key1, double.NaN));
                string pUnit = UnitTool.GetCurrentUnitDisplay(UnitEnum.Pressure);

                SpeedOfSoundVsPressureChart chart = new SpeedOfSoundVsPressureChart(model);
                chart.modelTitle.Text = string.Format("Speed Of Sound Vs Pressure  Po = {0} ({1})", Po.ToString("0.##"), pUnit);

                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        chart.modelTitle1.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle1.Text = chartTitle;
                    }
                }

                // The count is taken before the loops; the speed list must be at least this long.
                int count = kr.Count;

                foreach (var item in kr)
                {
                    zoaccu2.Add(item * Po);
                }
                // The scaled pressures are copied back into kr, and each speed is converted at the
                // same index.
                for (int i = 0; i < count; i++)
                {
                    kr[i] = zoaccu2[i];
                    kr0[i] = UnitTool.ToLenPerTime(kr0[i]);
                }
                chart.XList = kr;
                chart.YList = kr0;

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// Ideal_Nozzle_SpeedOfSoundVsDensity
        /// </summary>
        public static Section Ideal_Nozzle_SpeedOfSoundVsDensity(string name, string model, Piping piping)
        {
            // Plots the "o.plot.vdp.co" speed, converted with ToLenPerTime, against the
            // "o.plot.vdp.rho" density, converted with ToDensityMass. It does no Po scaling and
            // sets a single title line.
            string chartName = string.Format("Speed Of Sound Vs Density Chart");
            Section section = new Section();

            try
            {
                DBObj.DBManager db = SuperHelper.Db;
                string kkey = ".o.plot.vdp.rho";
                string mkey = ".o.plot.vdp.co";
                string key = string.Format("{0}.scenario.{1}{2}", name, model, kkey);
                string key0 = string.Format("{0}.scenario.{1}{2}", name, model, mkey);

                List<double> kr = new List<double>();
                List<double> kr0 = new List<double>();
                kr = db.GetList(key);
                kr0 = db.GetList(key0);

                SpeedOfSoundVsDensityChart chart = new SpeedOfSoundVsDensityChart(model);
                string chartTitle = null;
                if (Constants.Model_Name_Dict.TryGetValue(model, out chartTitle))
                {
                    if (piping != null)
                    {
                        chart.modelTitle.Text = string.Format("{0} ({1})", chartTitle, piping);
                    }
                    else
                    {
                        chart.modelTitle.Text = chartTitle;
                    }
                }

                // The density list sets the loop length and the speed list is indexed alongside
                // it. This density conversion uses ToDensityMass, not the ToMass/ToVol quotient of
                // the pressure–density chart.
                for (int i = 0, count = kr.Count; i < count; i++)
                {
                    kr[i] = UnitTool.ToDensityMass(kr[i]);
                    kr0[i] = UnitTool.ToLenPerTime(kr0[i]);
                }
                chart.XList = kr;
                chart.YList = kr0;

                Size size = new Size(604.8, 288);
                Rect rect = new Rect(size);
                chart.Measure(size);
                chart.Arrange(rect);
                chart.UpdateLayout();

                BlockUIContainer container = new BlockUIContainer();
                container.Child = chart;

                section.Margin = new Thickness(0, 10, 0, 0);
                section.BorderBrush = Brushes.Black;
                section.BorderThickness = new Thickness(1);
                section.Blocks.Add(container);
            }
            catch (Exception ex)
            {
                Global.LogError(name, model, chartName, ex);
                section = null;
            }

            return section;
        }
    }
}
