/*
 * Builds the report pages for one scenario. CreateOne collects WPF flow-document blocks in order:
 * the header, the applicability notes, each relief model's notes, its calculation section loaded
 * from XAML, a noise summary and charts, then each capacity model's sections and one
 * stream-composition section. It places the non-null blocks into an A4 document and appends it as
 * a Relief page. The stream data comes from the first capacity model if there is one, otherwise
 * from the first relief model. A mismatch in component count between mixture and mole fractions
 * suppresses the whole page. The AddCharts overloads reset the shared ChartConstants flags before
 * calling BuildChart.
 */
using calnoVio.ReportCommon;
using System;
using System.Collections.Generic;
using System.Linq;
using calnoVio.Report.Common;
using calnoVio.Report.Model;
using calnoVio.Report.Reports;
using calnoVio.Report.Model.Methods;
using calnoVio.Report.Reports.ReliefDevices;
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.Report.Tools;
using System.Windows.Documents;
using System.Windows.Controls;
using calnoVio.Report.Reports.Sections;
using calnoVio.ScObj;

namespace calnoVio.Report
{
    public partial class Worker
    {
        /// <summary>
        /// Appends one Relief page for scenario sc to list, titled pageTitle. The default
        /// modelNumber of -1 reports every relief model; any other value reports only the model at
        /// that position in ModelList. Capacity models are always all reported. Optional fault-tree
        /// pages go to the pageWrapperList field instead of list.
        /// </summary>
        void CreateOne(List<PageWrapper> list, Scenario sc, string pageTitle, int modelNumber = -1)
        {
            // These locals carry the chosen stream source (capacity or relief model, mixture, mole
            // fractions) from the selection step below to the assembly step under the bypass
            // check.
            string modelKey = string.Empty;
            CalcObject reliefModel = null;
            bool bypassScenario = false;
            string arrayKey = string.Empty;
            Section stream = null;
            // -1 means no stream section, 0 means it comes from the first capacity model, 1 means
            // it comes from the first relief model's mfrac array or the fixed apisteam fraction.
            int doc_TYPE = -1;
            List<double> mf = null;
            Mixture mixture = null;
            CapacityScenario capModel = null;

            // The database supplies mixture names and mole-fraction arrays for the stream section.
            DBObj.DBManager db = ScObj.SuperHelper.Db;

            List<Block> blocks = new List<Block>();

            // Blocks appear in the final document in the order they are added to this list.
            blocks.Add(SectionObjectBasedHelper.GetCalcHeaderTable(sc));

            blocks.Add(SectionHelpers.GetNoteListSection("SCENARIO APPLICABILITY", sc.NoteList, sc));



            if (modelNumber == -1)
            {
                foreach (ScModel m in sc.ObjectBasedPart.ModelList)
                {

                    string methodName_temp = Constants.GetMethodName(sc.Name, m.ModelKey);

                    blocks.Add(SectionHelpers.GetCalcModelNotesSection(sc, m));


                    Section se = null;

                    // Models keyed "pb1" get no calculation section; the null added below is
                    // skipped when the document is assembled.
                    if (m.ModelKey == "pb1")
                    {
                        se = null;
                    }
                    else
                    {
                        try
                        {


                            // The doc name picks the XAML resource "Calculations.<docName>", which
                            // WireSection then fills from the model. A failure is logged and only
                            // this section is dropped, so the rest of the report still builds.
                            string docName = m.CalcObj.GetDocName();
                            se = Tools.XamlHelper.Load<Section>(string.Format("Calculations.{0}", docName));
                            m.CalcObj.WireSection(se);
                        }
                        catch (Exception ex)
                        {
                            Helpers.Global.writeLog(ex.Message, true, ex);
                            se = null;
                        }
                    }

                    blocks.Add(se);

                    // add noise summary
                    NoiseSummarySection section_noise_summary = new NoiseSummarySection(string.Format("{0}.scenario.{1}", sc.Name, m.ModelKey), null);

                    if (section_noise_summary != null)
                    {
                        // The helper builds the noise section for the key
                        // "<scenario>.scenario.<modelKey>"; a null result adds nothing.
                        Reports.Others.NoiseSummarySectionHelper helper = new Reports.Others.NoiseSummarySectionHelper(section_noise_summary);
                        Section section_noise = helper.CreateReport(sc, m);

                        if (section_noise != null)
                        {
                            blocks.Add(section_noise);
                        }
                    }

                    // Charts are added after each model's own sections so they stay grouped with
                    // that model.
                    AddCharts(blocks, sc, m);

                }
            }
            else
            {
                // The single-model branch repeats the loop body for one entry, so modelNumber must
                // be a valid ModelList index.
                ScModel m = sc.ObjectBasedPart.ModelList[modelNumber];
                string methodName_temp = Constants.GetMethodName(sc.Name, m.ModelKey);

                blocks.Add(SectionHelpers.GetCalcModelNotesSection(sc, m));

                Section secx = null;

                if (m.ModelKey == "pb1")
                {
                    secx = null;
                }
                else
                {
                    try
                    {

                        string docName = m.CalcObj.GetDocName();
                        secx = Tools.XamlHelper.Load<Section>(string.Format("Calculations.{0}", docName));
                        m.CalcObj.WireSection(secx);
                    }
                    catch (Exception ex)
                    {
                        Helpers.Global.writeLog(ex.Message, true, ex);
                        secx = null;
                    }
                }

                blocks.Add(secx);

                // add noise summary
                NoiseSummarySection section_noise_summary = new NoiseSummarySection(string.Format("{0}.scenario.{1}", sc.Name, m.ModelKey), null);

                if (section_noise_summary != null)
                {
                    Reports.Others.NoiseSummarySectionHelper helper = new Reports.Others.NoiseSummarySectionHelper(section_noise_summary);
                    Section section_noise = helper.CreateReport(sc, m);

                    if (section_noise != null)
                    {
                        blocks.Add(section_noise);
                    }
                }

                AddCharts(blocks, sc, m);

            }



            // Capacity models follow the relief models, each with its notes, its calculation
            // section and a chart built from its own PipeModel and Piping.
            foreach (CapacityScenario cap in sc.ObjectBasedPart.CapModelList)
            {
                string docname = Constants.GetMethodName(sc.Name, cap.PipeModel);
                blocks.Add(SectionHelpers.GetCapCalcModelNotesSection(sc, cap));
                Section se = null;

                if (cap.PipeModel == "pb1")
                {
                    se = null;
                }
                else
                {
                    try
                    {
                        string docName = cap.CapObj.GetDocName();
                        se = Tools.XamlHelper.Load<Section>(string.Format("Calculations.{0}", docName));
                        // Here a load or wiring failure is swallowed without a log entry and the
                        // section is left out.
                        cap.CapObj.WireCapacitySection(se, cap);
                    }
                    catch
                    {
                        se = null;
                    }
                }

                blocks.Add(se);


                BuildChart(blocks, sc.Name, cap.PipeModel, cap.Piping);



            }



            // A capacity model takes precedence over relief models as the stream source; only the
            // first entry of either list is used.
            if (sc.ObjectBasedPart.CapModelList.Count > 0)
            {
                //usando CapModelList
                capModel = sc.ObjectBasedPart.CapModelList[0];
                // The mixture name is stored under "<name>.scenario.i.Mixture"; an absent entry
                // yields "".
                string mixObj = db.GetDesc($"{capModel.Name}.scenario.i.Mixture", "");
                mixture = ObjectCache.Get<Mixture>(mixObj);
                // For example, a 3-component mixture with 2 mole fractions sets bypassScenario,
                // and no page is produced for this scenario.
                if (mixture.MwList.Count != capModel.MoleFractions.Count)
                {
                    Helpers.Global.writeLog($"For capacity {capModel.Name}, the mixture {mixObj} has {mixture.MwList.Count} components, but capacity mole fraction only has {capModel.MoleFractions.Count} components! - Scenario bypassed", true, null);
                    bypassScenario = true;
                }
                doc_TYPE = 0;
            }
            else if (sc.ObjectBasedPart.ModelList.Count > 0)
            {
                //usando ModelList
                try
                {
                    // If the first relief model is "pb1", doc_TYPE stays -1 and no stream section
                    // is produced.
                    if (sc.ObjectBasedPart.ModelList[0].ModelKey != "pb1")
                    {
                        reliefModel = sc.ObjectBasedPart.ModelList[0].CalcObj;
                        string mixObj = db.GetDesc($"{reliefModel.Name}.scenario.i.Mixture", "");
                        mixture = ObjectCache.Get<Mixture>(mixObj);

                        //remove "scenario"

                        modelKey = reliefModel.Key.Substring("scenario.".Length);

                        // modelKey is the model Key with the "scenario." prefix cut off, e.g.
                        // "scenario.apisteam" becomes "apisteam". That model is treated as one
                        // component with fraction 1.0.
                        if (modelKey == "apisteam")
                        {
                            mf = new List<double> { 1.0 };
                        }
                        else
                        {
                            // Other models read mole fractions from
                            // "<name>.scenario.<modelKey>.i.mfrac". If that array is absent, mf
                            // stays null, doc_TYPE stays -1 and no stream section is built.
                            arrayKey = $"{reliefModel.Name}.scenario.{modelKey}.i.mfrac";

                            if (db.HasArray(arrayKey))
                            {
                                mf = db.GetList(arrayKey);
                            }
                        }

                        if (mf != null)
                        {
                            if (mixture.MwList.Count != mf.Count)
                            {
                                Helpers.Global.writeLog($"For capacity {reliefModel.Name}, the mixture {mixObj} has {mixture.MwList.Count} components, but capacity mole fraction only has {mf.Count} components! - Scenario bypassed", true, null);
                                bypassScenario = true;
                            }
                            doc_TYPE = 1;
                        }

                    }
                }
                catch(Exception ex)
                {
                    // The error is only logged. bypassScenario keeps its value, so the page is
                    // still built, possibly without a stream section.
                    Helpers.Global.writeLog($"Error in CalcObj - Scenario = {sc.Name} - Model {sc.ObjectBasedPart.ModelList[0].Name}", true, ex);
                }
            }

            // When bypassed, neither the Relief page nor any fault-tree page is added for this
            // scenario.
            if (!bypassScenario)
            {

                switch (doc_TYPE)
                {
                    case 0: //CapModelList
                        stream = SectionHelpers.GetStreamSection(mixture, capModel.MoleFractions, "", "", "");
                        break;
                    case 1: //ModelList
                        // The relief path also passes the scenario name and first model key; the
                        // capacity path passes empty strings.
                        stream = SectionHelpers.GetStreamSection(mixture, mf, string.Empty, sc.Name, sc.ObjectBasedPart.ModelList[0].ModelKey);
                        break;
                    default:
                        break;
                }

                if (stream != null)
                {
                    blocks.Add(stream);

                    // For models that IsDynamicModel accepts, an initial-stream section follows
                    // the stream section. It is named after the relief model.
                    if (Constants.IsDynamicModel(modelKey))
                    {
                        blocks.Add(SectionHelpers.GetInitialStreamSection(mixture, mf, null, reliefModel.Name, modelKey));
                    }
                }

                var doc = SectionHelpers.GetA4Doc();

                doc = SectionHelpers.GetA4Doc();
                // Null entries, from "pb1" models or failed loads, are filtered out here.
                foreach (var bloco in blocks)
                {
                    if (bloco != null)
                    {
                        doc.Blocks.Add(bloco);
                    }
                }

                // The whole document becomes a single paginated entry tagged as a Relief page.
                list.Add(new PageWrapper(((IDocumentPaginatorSource)doc).DocumentPaginator, pageTitle, (int)ReportPageTypeEnum.Relief, -1));

                // Fault-tree pages are generated only when the ReportTypes flags in args include
                // FaultTree.
                if (args.ReportTypes.HasFlag(ReportTypeEnum.FaultTree))
                {
                    FaultTreeGraphHelper fhelper = new FaultTreeGraphHelper(sc);
                    List<Tuple<DocumentPaginator, double, double>> list_faul_models = fhelper.GenerateReports();
                    int model_number = 1;
                    bool multiples_models = list_faul_models.Count > 1;
                    string new_title;

                    PageManager pm = new PageManager();

                    foreach (var model_item in list_faul_models)
                    {
                        var paginator = model_item.Item1;
                        // Each tuple carries a paginator plus a width and height that are scaled
                        // by Constants.INCH_TO_96_DPI to set the page size.
                        double width = model_item.Item2 * Constants.INCH_TO_96_DPI;
                        double height = model_item.Item3 * Constants.INCH_TO_96_DPI;

                        new_title = "";

                        // With several fault-tree models the titles become " - 1", " - 2", " - 3"
                        // in order; a single model gets an empty title.
                        if (multiples_models)
                        {
                            new_title += " - " + (model_number++).ToString();
                        }

                        pm.AddPage(new_title, 2,
                                new PageWrapper(paginator, new System.Windows.Size(width, height), Constants.Margin_Half, new_title, (int)ReportPageTypeEnum.Relief, -1));
                    }


                    // The pages collected by the PageManager are appended to the pageWrapperList
                    // field.
                    foreach (var page_item in pm.GetPages())
                    {
                        pageWrapperList.Add(page_item);
                    }


                }

            }

        }

        /// <summary>
        /// Chart entry point for a capacity scenario. It resets bUserNotified to false and
        /// bUserContinue to true before building the chart from the scenario's Piping and the given
        /// model key. Any exception is logged, so a chart failure never aborts the page.
        /// </summary>
        public void AddCharts(List<Block> blockList, CapacityScenario sc, string scModel)
        {
            string scName = sc.Name;
            try
            {
                ChartConstants.bUserNotified = false;
                ChartConstants.bUserContinue = true;
                //
                Piping piping = sc.Piping;


                BuildChart(blockList, scName, scModel, piping);

            }
            catch (Exception ex)
            {
                Helpers.Global.writeLog(ex.Message, true, null);
            }
        }

        /// <summary>
        /// Chart entry point for a relief model. It builds from the scenario's Piping, not the
        /// model's, together with the model's ModelKey, after the same flag reset. Exceptions are
        /// logged and the model's other blocks are kept.
        /// </summary>
        public void AddCharts(List<Block> blockList, Scenario sc, ScModel scModel)
        {
            string scName = sc.Name;

            try
            {
                ChartConstants.bUserNotified = false;
                ChartConstants.bUserContinue = true;

                string scModelName = scModel.ModelKey;
                Piping piping = sc.Piping;
                BuildChart(blockList, scName, scModelName, piping);

            }
            catch(Exception ex)
            {
                Helpers.Global.writeLog(ex.Message, true, null);
            }
        }



    }
}
