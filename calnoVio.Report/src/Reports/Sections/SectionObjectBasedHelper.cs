/*
 * Builds flow-document parts for object-based scenarios: a header table that names the relief
 * device, the scenario and its calculation methods, and an ordered list of sections for each
 * capacity scenario. For each capacity scenario the list gets its notes, its calculation section
 * and an optional stability section. After those come the charts chosen by the report options for
 * that scenario's pipe model. Errors are caught per scenario and per chart block and then logged
 * or shown as a warning, so one failing scenario does not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Documents;
using calnoVio.Report.Common;
using calnoVio.Report.Model;
using calnoVio.Report.Model.Methods;
using calnoVio.Report.Reports.Charts;
using calnoVio.Report.Tools;
using calnoVio.ReportCommon;

namespace calnoVio.Report.Reports.Sections
{
    public static class SectionObjectBasedHelper
    {

        public static Table GetCalcHeaderTable(Scenario scenario)
        {
            Table table = XamlHelper.Load<Table>("Sections.CalcHeaderObjectBasedTable");

            (table.FindName("run_scenario") as Run).Text = "Scenario";
            Dictionary<string, string> dict = new Dictionary<string, string>();

            // The device comes from the scenario's piping; with no piping, or no device on it, the
            // header shows "[No Device]".
            IReliefDevice prd = null;
            if (scenario.Piping != null)
            {
                prd = scenario.Piping.ReliefDevice;
            }
            if (prd != null)
            {
                string sDeviceName;
                if (prd.IsSpare)
                {
                    // A spare device named D1 is shown as "D1[SPARE]".
                    sDeviceName = string.Format("{0}[SPARE]", prd.Name);
                } else
                {
                    sDeviceName = prd.Name;
                }
                dict.Add("@PrdName", sDeviceName);
            }
            else
            {
                dict.Add("@PrdName", "[No Device]");
            }
            dict.Add("@ScName", scenario.Name);

            StringBuilder model = new StringBuilder();
            // ii counts entries across both loops, so the "; " separator also falls between the
            // last ordinary model and the first capacity model.
            int ii = 0;
            foreach (var model1 in scenario.ObjectBasedPart.ModelList)
            {
                

                if (ii++ != 0)
                {
                    model.Append("; ");
                }
                // With a device, each entry is prefixed by its name and "; ". Example: device D1
                // and models whose display names are A and B give "D1; A; D1; B"; without a
                // device, the same models give "A; B".
                if (prd != null) {
                    if (prd.IsSpare)
                    {
                        string sDeviceName;
                        sDeviceName = string.Format("{0}[SPARE]", prd.Name);
                        model.Append(sDeviceName);
                        model.Append("; ");
                    }
                    else
                    {
                        model.Append(prd.Name);
                        model.Append("; ");
                    }
                }
                // The model key is looked up in Constants.Model_Name_Dict to get the display name.
                model.Append(Constants.Model_Name_Dict[model1.ModelKey]);
            }
            foreach (var model2 in scenario.ObjectBasedPart.CapModelList)
            {
                if (ii++ != 0)
                {
                    model.Append("; ");
                }
                if (prd != null)
                {
                    if (prd.IsSpare)
                    {
                        string sDeviceName;
                        sDeviceName = string.Format("{0}[SPARE]", prd.Name);
                        model.Append(sDeviceName);
                        model.Append("; ");
                    }
                    else
                    {
                        model.Append(prd.Name);
                        model.Append("; ");
                    }
                }
                // Capacity models are named through the same table, keyed by their PipeModel.
                model.Append(Constants.Model_Name_Dict[model2.PipeModel]);
            }

            dict.Add("@MethodName", model.ToString());

            // Wiring runs only after all three placeholders are in the dictionary; the logo is
            // then placed in the cell named logoCell.
            ObjectHelper.WireDict<Table>(table, dict);
            ImageHelper.AddMainLogoToCell(table.FindName("logoCell") as TableCell);
            return table;
        }

        /// <summary>
        /// Returns sections in output order: for each capacity scenario, its inner sections come
        /// first, then the charts requested for its pipe model in the order written in that model's
        /// block.
        /// </summary>
        public static List<Section> GetCapacityScenarioSections(Scenario scenario, FixedReportOptions args)
        {
            List<Section> list = new List<Section>();

            // The foreach casts each CapModelList item to CapacityScenario.
            foreach (CapacityScenario capSc in scenario.ObjectBasedPart.CapModelList)
            {
                // Inner sections are added before the pipe model is checked, so every capacity
                // scenario gets them even when its model has no charts.
                GetCapacityScenarioSection_Inner(list, capSc);
                string capScName = capSc.Name;
                string pipeModel = capSc.PipeModel;
                Piping pipe = capSc.Piping;
                // Each pipe model reads its own option group through args.HasGraph: "pipeg" uses
                // 0, "pipel" 1, "pipe2p" 2, "mugf" 37 and "m2p" 41, and the second argument picks
                // the chart within that group. Other models add no charts.
                if (pipeModel == "pipeg")
                {
                    try //make sure the entire add is succesful so sound etc will get done or none done for that model
                    {
                        // A sound power request adds two entries, the sound power section and then
                        // its chart.
                        if (args.HasGraph(0, 32))
                        {
                            list.Add(ChartHelper.GetSoundPowerLevelSection(capScName, pipeModel, pipe));
                            list.Add(ChartHelper.GetSoundPowerLevelChart(capScName, pipeModel, pipe));
                        }
                        if (args.HasGraph(0, 8))
                        {
                            list.Add(ChartHelper.GetMachNumberProfileChart(capScName, pipeModel, pipe));
                        }
                        if (args.HasGraph(0, 2))
                        {
                            list.Add(ChartHelper.GetTemperatureChart(capScName, pipeModel, pipe));
                        }
                        if (args.HasGraph(0, 4))
                        {
                            list.Add(ChartHelper.GetVelocityChart(capScName, pipeModel, pipe));
                        }
                        if (args.HasGraph(0, 1))
                        {
                            list.Add(ChartHelper.GetPressureProfileChart(capScName, pipeModel, pipe));
                        }
                        if (args.HasGraph(0, 128))
                        {
                            list.Add(ChartHelper.GetTemperatureRiseRateChart(capScName, pipeModel, pipe));
                        }
                        if (args.HasGraph(0, 64))
                        {
                            list.Add(ChartHelper.GetDensityChart(capScName, pipeModel, pipe));
                        }
                        if (args.HasGraph(0, 16))
                        {
                            list.Add(ChartHelper.GetImpulseChart(capScName, pipeModel, pipe));
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception skips the rest of this scenario's charts, but charts
                        // already added stay in the list. A warning naming the scenario is shown
                        // and the loop goes on to the next scenario.
                        Tools.Messenger.Show(string.Format("Unable to generate chart for {0}\n{1}", capScName, ex.Message), "Warning");
                    }
                }

                else if (pipeModel == "pipe2p")//2phase
                {
                    try
                    {
                        if (args.HasGraph(2, 1))
                        {
                            list.Add(ChartHelper.GetPressureProfileChart(capScName, pipeModel, pipe));
                        }
                        if (args.HasGraph(2, 2))
                        {
                            list.Add(ChartHelper.GetTemperatureChart(capScName, pipeModel, pipe));
                        }
                        if (args.HasGraph(2, 4))
                        {
                            list.Add(ChartHelper.GetVelocityChart(capScName, pipeModel, pipe));
                        }
                        if (args.HasGraph(2, 32))
                        {
                            list.Add(ChartHelper.GetSoundPowerLevelSection(capScName, pipeModel, pipe));
                            list.Add(ChartHelper.GetSoundPowerLevelChart(capScName, pipeModel, pipe));
                        }
                        if (args.HasGraph(2, 128))
                        {
                            list.Add(ChartHelper.GetTemperatureRiseRateChart(capScName, pipeModel, pipe));
                        }
                        if (args.HasGraph(2, 64))
                        {
                            list.Add(ChartHelper.GetDensityChart(capScName, pipeModel, pipe));
                        }
                        // Only the two-phase block offers fraction and quality charts.
                        if (args.HasGraph(2, 256))
                        {
                            list.Add(ChartHelper.GetFractionChart(capScName, pipeModel, pipe));
                        }
                        if (args.HasGraph(2, 512))
                        {
                            list.Add(ChartHelper.GetQualityChart(capScName, pipeModel, pipe));
                        }
                        if (args.HasGraph(2, 16))
                        {
                            list.Add(ChartHelper.GetImpulseChart(capScName, pipeModel, pipe));
                        }
                    }
                    catch (Exception ex)
                    {
                        Tools.Messenger.Show(string.Format("Unable to generate chart for {0}\n{1}", capScName, ex.Message), "Warning");
                    }
                }
                else if (pipeModel == "pipel")//liquid
                {
                    try
                    {
                        if (args.HasGraph(1, 1))
                        {
                            list.Add(ChartHelper.GetPressureProfileChart(capScName, pipeModel, pipe));
                        }
                        if (args.HasGraph(1, 2))
                        {
                            list.Add(ChartHelper.GetTemperatureChart(capScName, pipeModel, pipe));
                        }
                        if (args.HasGraph(1, 4))
                        {
                            list.Add(ChartHelper.GetVelocityChart(capScName, pipeModel, pipe));
                        }
                        if (args.HasGraph(1, 32))
                        {
                            list.Add(ChartHelper.GetSoundPowerLevelSection(capScName, pipeModel, pipe));
                            list.Add(ChartHelper.GetSoundPowerLevelChart(capScName, pipeModel, pipe));
                        }
                        if (args.HasGraph(1, 64))
                        {
                            list.Add(ChartHelper.GetDensityChart(capScName, pipeModel, pipe));
                        }
                        if (args.HasGraph(1, 128))
                        {
                            list.Add(ChartHelper.GetTemperatureRiseRateChart(capScName, pipeModel, pipe));
                        }
                        if (args.HasGraph(1, 16))
                        {
                            list.Add(ChartHelper.GetImpulseChart(capScName, pipeModel, pipe));
                        }
                    }
                    catch (Exception ex)
                    {
                        Tools.Messenger.Show(string.Format("Unable to generate chart for {0}\n{1}", capScName, ex.Message), "Warning");
                    }
                }
                else if (pipeModel == "m2p")
                {
                  
                    try
                    {
                        // The m2p and mugf blocks offer only pressure profile and temperature
                        // charts.
                        if (args.HasGraph(41, 1))
                        {
                            list.Add(ChartHelper.GetPressureProfileChart(capScName, pipeModel, pipe));
                        }
                        if (args.HasGraph(41, 2))
                        {
                            list.Add(ChartHelper.GetTemperatureChart(capScName, pipeModel, pipe));
                        }
                    }
                    catch (Exception ex)
                    {
                        Tools.Messenger.Show(string.Format("Unable to generate chart for {0}\n{1}", capScName, ex.Message), "Warning");
                    }
                }
                else if (pipeModel == "mugf")
                {
                    try
                    {
                        if (args.HasGraph(37, 1))
                        {
                            list.Add(ChartHelper.GetPressureProfileChart(capScName, pipeModel, pipe));
                        }
                        if (args.HasGraph(37, 2))
                        {
                            list.Add(ChartHelper.GetTemperatureChart(capScName, pipeModel, pipe));
                        }
                    }
                    catch (Exception ex)
                    {
                        Tools.Messenger.Show(string.Format("Unable to generate chart for {0}\n{1}", capScName, ex.Message), "Warning");
                    }
                }
            }
            // An empty CapModelList yields an empty list.
            return list;
        }

        /// <summary>
        /// Appends up to three sections for one capacity scenario: the note list titled by the
        /// capacity object, the calculation section and, for a CapacityObjBase with a stability
        /// section, that section when it is not null.
        /// </summary>
        private static void GetCapacityScenarioSection_Inner(List<Section> list, CapacityScenario capSc)
        {
            try
            {
                string commentTitle = capSc.CapObj.GetCommentsSectionTitle(capSc);
                list.Add(SectionHelpers.GetNoteListSection(commentTitle, capSc.NoteList));

                string sDocName = capSc.CapObj.GetDocName();
                // The calculation layout is picked by document name: a capacity object whose
                // GetDocName returns X loads "Calculations.X", which is then wired with this
                // scenario.
                Section section = XamlHelper.Load<Section>(string.Format("Calculations.{0}", sDocName));
                capSc.CapObj.WireCapacitySection(section, capSc);
                list.Add(section);

                if (capSc.CapObj is CapacityObjBase)
                {
                    CapacityObjBase capObjB = capSc.CapObj as CapacityObjBase;
                    if (capObjB.HasStabilitySection)
                    {
                        Section section1 = capObjB.WireStabilitySection();
                        if (section1 != null)
                        {
                            list.Add(section1);
                        }

                    }
                }

            }
            catch (Exception)
            {
                // A failure is logged with the scenario name and swallowed. Sections added before
                // it stay in the list, so a scenario may appear with only its notes.
                Helpers.Global.writeLog(string.Format("{0} has an error", capSc.Name));
            }
        }



    }
}
