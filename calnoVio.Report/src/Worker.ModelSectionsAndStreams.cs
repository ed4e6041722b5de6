/*
 * Builds report sections and stream definitions for relief scenarios. The static methods append
 * WPF document blocks to a caller's list. For mixture models they add mole-fraction stream
 * sections. For header and vessel models they add, in a fixed sequence, notes, a calculation
 * section, node, piping layout and stream sections, then the charts that the ReportArgs graph
 * flags select. The instance methods walk every relief device's scenario pairs and derive a stream
 * name and phase tag from each capacity scenario's pipe model. They store the result as the
 * scenario's CapStream and queue workers for DoStreamHelper's batch run, collecting text in the
 * shared sb and streamList fields, which each call replaces at its start.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Documents;
using calnoVio.DBObj;
using calnoVio.Report.Common;
using Helpers;
using calnoVio.Report.Model;
using calnoVio.Report.Model.Methods;
using calnoVio.Report.Reports;
using calnoVio.Report.Reports.Charts;
using calnoVio.ReportCommon;
using calnoVio.ScObj;
using calnoVio.StreamBuilder;
using calnoVio.StreamBuilder.Models;
using log4net;
using calnoVio.Report.Tools;



namespace calnoVio.Report
{
    public partial class Worker
    {
        #region static functions

        /// <summary>
        /// Mole fractions are listed only for dynamic models and for "qszfirev". The "ubhl" model
        /// has its own stream section, and every other model adds nothing.
        /// </summary>
        private static void AddMixtureSection(DBManager db, List<Block> blockList, Scenario sc, ScModel scModel,
            string strTitle, string mfracEntryName = null)
        {
            if (Constants.IsDynamicModel(scModel.ModelKey) || scModel.ModelKey == "qszfirev")
            {
                // The mixture key has no model segment, so every model of a scenario reads the
                // same mixture, while the fraction key includes the model. For scenario "S1" and
                // model "qszfirev", the keys are "S1.scenario.i.Mixture" and
                // "S1.scenario.qszfirev.i.mfrac".
                var mix = ObjectCache.Get<Mixture>(db.GetDesc(string.Format("{0}.scenario.i.Mixture", sc.Name)));
                if (mfracEntryName == null)
                {
                    // With no entry name given, the default key is built from the scenario
                    // name, like the mixture key above.
                    mfracEntryName = string.Format("{0}.scenario.{1}.i.mfrac", sc.Name, scModel.ModelKey);
                }
                List<double> mfracList = db.GetList(mfracEntryName);
                var mixCount = mix.Count;
                // A missing fraction entry is logged and the method returns before touching
                // blockList, so the caller's list keeps exactly the blocks it already had.
                if (mfracList == null)
                {
                    Global.writeLog(
                        string.Format("Error from AddMixtureSection: Cannot find entry {0}.", mfracEntryName));
                    return;
                }
                var error = string.Empty;
                // Fewer fractions than mixture components means the data cannot be laid out. No
                // section is added in that case. Extra fractions beyond the component count are
                // still accepted.
                if (mfracList.Count < mixCount)
                {
                    try
                    {
                        error = string.Format(
                        "Invalid mole fraction data for model '{0}' of scenario '{1}' \n mixture = {2}\n mixture component count = {3}\n mole fraction count = {4}.\n",
                        Constants.GetMethodName(sc.Name, scModel.ModelKey), sc.Name, mix.Name, mix.Count, mfracList.Count);
                    }
                    catch (Exception ex)
                    {
                        // This only runs if the message formatting itself throws. The mismatch
                        // message built in the try is never written to the log.
                        error = error + "\n" + ex.StackTrace;
                        
                        Global.writeLog(error, true, ex);
                    }

                }
                else
                {
                    // The whole fraction list goes to the section builder untrimmed, so any
                    // fractions past the component count reach it too.
                    blockList.Add(SectionHelpers.GetStreamSection(mix, mfracList, strTitle, sc.Name, scModel.ModelKey));

                    // The initial-stream section is added only for dynamic models other than
                    // "qszfirev" that have nonzero final flow.
                    if (scModel.ModelKey != "qszfirev" && CheckForFlow(sc.Name, scModel.ModelKey) && Constants.IsDynamicModel(scModel.ModelKey))
                    {
                        // The initial-stream section gets an empty title rather than strTitle. It
                        // is appended after the main stream section, so the two appear in that
                        // order.
                        blockList.Add(SectionHelpers.GetInitialStreamSection(mix, mfracList, "", sc.Name, scModel.ModelKey));
                    }
                }
            }
            else if (scModel.ModelKey == "ubhl")
            {
                // This branch reads its data straight from the database and scenario, so
                // mfracEntryName and strTitle have no effect for "ubhl".
                blockList.Add(SectionHelpers.GetUbhlStreamSection(db, sc));
            }
        }

        /// <summary>
        /// Flow counts as present when the last value of the FlowL or FlowG series is nonzero. An
        /// empty list makes indexing throw, and the catch then reports no flow. Sorting happens
        /// after the check and does not change the result.
        /// </summary>
        public static bool CheckForFlow(string strScenarioName, string strModelKey)
        {

            // Only flowPresent is returned. The two per-series flags just feed the final OR.
            bool gasFlow = false;
            bool LiqFlow = false;
            bool flowPresent = false;
            try
            {
                // Any non-dynamic model skips the database reads and returns false.
                if (Common.Constants.IsDynamicModel(strModelKey))
                {
                    List<double> FlowL = SuperHelper.Db.GetList(string.Format("{0}.scenario.{1}.o.FlowL", strScenarioName, strModelKey));
                    // For example, FlowL = [5.0, 2.0, 0.0] ends in 0.0 and counts as no flow,
                    // while [0.0, 1.5] ends in 1.5 and counts as flow. Only the last element
                    // matters, not the largest.
                    if (FlowL != null && (FlowL[FlowL.Count - 1]) != 0.0)
                    {
                        FlowL.Sort();
                        gasFlow = true;
                    }


                    // The FlowG check runs even when FlowL already showed flow. An empty FlowG
                    // then throws into the catch before flowPresent is set, so the method returns
                    // false despite FlowL.
                    List<double> FlowG = SuperHelper.Db.GetList(string.Format("{0}.scenario.{1}.o.FlowG", strScenarioName, strModelKey));
                    if (FlowG != null && (FlowG[FlowG.Count - 1]) != 0.0)
                    {
                        FlowG.Sort();
                        LiqFlow = true;
                    }
                    if (gasFlow || LiqFlow)
                    {
                        flowPresent = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // The same "has no flow" text is logged whatever the exception was, and the
                // exception object goes along for detail.
                Global.writeLog(string.Format("Scenario {0} Model {1} has no flow", strScenarioName, strModelKey), false, ex);
            }
            return flowPresent;
        }

        /// <summary>
        /// For each scenario and header model pair from the group, blocks are appended in a fixed
        /// order: notes, calculation section, node section, piping layout, stream section, then the
        /// model's charts. Each pair's blocks stay contiguous in blockList.
        /// </summary>
        private static void GetHeaderModels(DBManager db, ScenarioGroup group, List<Block> blockList, ReportArgs args)
        {
            foreach (var item in group.GetScenarioAndHeaderModels())
            {
                var sc = item.Item1;
                var scModel = item.Item2;

                var methodName = Common.Constants.GetMethodName(sc.Name, scModel.ModelKey);

                blockList.Add(SectionHelpers.GetCalcModelNotesSection(sc, scModel));

                var calcFrame = scModel.CalcObj.GetDocName();
                // The XAML resource name is "Calculations." plus the calculation object's document
                // name. A document name "X" therefore loads "Calculations.X".
                var calcSection = XamlHelper.Load<Section>(string.Format("Calculations.{0}", calcFrame));
                // The loaded section is wired to its calculation object before it joins the block
                // list, so the section in the report carries that object's data.
                scModel.CalcObj.WireSection(calcSection);
                blockList.Add(calcSection);

                // Header and vessel calculation objects are both used as HeaderObjBase. Any other
                // type makes the cast null, and the next call throws.
                var calcObj = scModel.CalcObj as HeaderObjBase;
                blockList.Add(calcObj.GetNodeSection());

                // For method name "M" and piping "P1", the title reads "M (SUPPORT) PIPING LAYOUT
                // (P1)". The layout uses the calculation object's piping, while the charts below
                // use the scenario's.
                var strHeader = string.Format("{0} (SUPPORT) PIPING LAYOUT ({1})", methodName, calcObj.Piping.Name);
                blockList.Add(CalcPidSectionHelper.GetSection(strHeader, calcObj.Piping));

                blockList.Add(calcObj.GetStreamSection());


                var scName = sc.Name;
                var modelKey = scModel.ModelKey;
                // Every chart call below gets this scenario-level piping together with the
                // scenario name and model key.
                var pipe = sc.Piping;
                // ReSharper disable once UnusedVariable            
                var va = sc.Vessel;

                // A header model key other than "headerg", "header2p" or "headerl" still gets all
                // sections above but no charts.
                if (modelKey == "headerg")
                {
                    // One failing chart skips the remaining charts for this model only. The loop
                    // then continues with the next model after a warning.
                    try
                    {
                        // HasGraph's first argument selects the chart group for each model: 8 for
                        // "headerg", 9 for "header2p", 7 for "headerl". The second argument is a
                        // single-bit flag, so each chart is toggled independently.
                        if (args.HasGraph(8, 32))
                        {
                            // Charts are appended in the order of these if statements, not in bit
                            // order. Sound power (32) comes first and adds two blocks, a section
                            // and a chart, ahead of the Mach chart (8).
                            blockList.Add(ChartHelper.GetSoundPowerLevelSection(scName, modelKey, pipe));
                            blockList.Add(ChartHelper.GetSoundPowerLevelChart(scName, modelKey, pipe));
                        }

                        if (args.HasGraph(8, 8))
                        {
                            blockList.Add(ChartHelper.GetMachNumberProfileChart(scName, modelKey, pipe));
                        }

                        if (args.HasGraph(8, 2))
                        {
                            blockList.Add(ChartHelper.GetTemperatureChart(scName, modelKey, pipe));
                        }

                        if (args.HasGraph(8, 4))
                        {
                            blockList.Add(ChartHelper.GetVelocityChart(scName, modelKey, pipe));
                        }

                        if (args.HasGraph(8, 1))
                        {
                            blockList.Add(ChartHelper.GetPressureProfileChart(scName, modelKey, pipe));
                        }

                        if (args.HasGraph(8, 128))
                        {
                            blockList.Add(ChartHelper.GetTemperatureRiseRateChart(scName, modelKey, pipe));
                        }

                        if (args.HasGraph(8, 64))
                        {
                            blockList.Add(ChartHelper.GetDensityChart(scName, modelKey, pipe));
                        }

                        if (args.HasGraph(8, 16))
                        {
                            blockList.Add(ChartHelper.GetImpulseChart(scName, modelKey, pipe));
                        }
                    }
                    catch (Exception ex)
                    {
                        Messenger.Show(string.Format("Unable to generate chart for {0}\n{1}", scName, ex.Message),
                            "Warning");
                    }
                }
                else if (modelKey == "header2p")
                {
                    try
                    {
                        // Unlike the other groups, "header2p" offers fraction (256) and quality
                        // (512) charts and has no sound power or Mach number charts.
                        if (args.HasGraph(9, 1))
                        {
                            blockList.Add(ChartHelper.GetPressureProfileChart(scName, modelKey, pipe));
                        }

                        if (args.HasGraph(9, 2))
                        {
                            blockList.Add(ChartHelper.GetTemperatureChart(scName, modelKey, pipe));
                        }

                        if (args.HasGraph(9, 4))
                        {
                            blockList.Add(ChartHelper.GetVelocityChart(scName, modelKey, pipe));
                        }

                        if (args.HasGraph(9, 128))
                        {
                            blockList.Add(ChartHelper.GetTemperatureRiseRateChart(scName, modelKey, pipe));
                        }

                        if (args.HasGraph(9, 64))
                        {
                            blockList.Add(ChartHelper.GetDensityChart(scName, modelKey, pipe));
                        }

                        if (args.HasGraph(9, 256))
                        {
                            blockList.Add(ChartHelper.GetFractionChart(scName, modelKey, pipe));
                        }

                        if (args.HasGraph(9, 512))
                        {
                            blockList.Add(ChartHelper.GetQualityChart(scName, modelKey, pipe));
                        }

                        if (args.HasGraph(9, 16))
                        {
                            blockList.Add(ChartHelper.GetImpulseChart(scName, modelKey, pipe));
                        }
                    }
                    catch (Exception ex)
                    {
                        Messenger.Show(string.Format("Unable to generate chart for {0}\n{1}", scName, ex.Message),
                            "Warning");
                    }
                }
                else if (modelKey == "headerl")
                {
                    try
                    {

                        // "headerl" offers the six charts common to all three header groups, with
                        // no model-specific extras.
                        if (args.HasGraph(7, 1))
                        {
                            blockList.Add(ChartHelper.GetPressureProfileChart(scName, modelKey, pipe));
                        }

                        if (args.HasGraph(7, 2))
                        {
                            blockList.Add(ChartHelper.GetTemperatureChart(scName, modelKey, pipe));
                        }

                        if (args.HasGraph(7, 4))
                        {
                            blockList.Add(ChartHelper.GetVelocityChart(scName, modelKey, pipe));
                        }

                        if (args.HasGraph(7, 64))
                        {
                            blockList.Add(ChartHelper.GetDensityChart(scName, modelKey, pipe));
                        }

                        if (args.HasGraph(7, 128))
                        {
                            blockList.Add(ChartHelper.GetTemperatureRiseRateChart(scName, modelKey, pipe));
                        }

                        if (args.HasGraph(7, 16))
                        {
                            blockList.Add(ChartHelper.GetImpulseChart(scName, modelKey, pipe));
                        }
                    }
                    catch (Exception ex)
                    {
                        Messenger.Show(string.Format("Unable to generate chart for {0}\n{1}", scName, ex.Message),
                            "Warning");
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same section sequence and HeaderObjBase cast as GetHeaderModels, but
        /// iterates the group's vessel models.
        /// </summary>
        private static void GetVesselModels(DBManager db, ScenarioGroup group, List<Block> blockList, ReportArgs args)
        {

            foreach (var item in group.GetScenarioAndVesselModels())
            {
                var sc = item.Item1;
                var scModel = item.Item2;

                var methodName = Common.Constants.GetMethodName(sc.Name, scModel.ModelKey);

                blockList.Add(SectionHelpers.GetCalcModelNotesSection(sc, scModel));
                var calcFrame = scModel.CalcObj.GetDocName();
                var calcSection = XamlHelper.Load<Section>(string.Format("Calculations.{0}", calcFrame));
                scModel.CalcObj.WireSection(calcSection);
                blockList.Add(calcSection);

                var calcObj = scModel.CalcObj as HeaderObjBase;
                blockList.Add(calcObj.GetNodeSection());

                var strHeader = string.Format("{0} (SUPPORT) PIPING LAYOUT ({1})", methodName, calcObj.Piping.Name);
                blockList.Add(CalcPidSectionHelper.GetSection(strHeader, calcObj.Piping));

                blockList.Add(calcObj.GetStreamSection());


                var scName = sc.Name;
                var modelKey = scModel.ModelKey;
                var pipe = sc.Piping;
                // Only "m2p" gets a chart here, and only the pressure profile. Other vessel models
                // get the sections alone.
                if (modelKey == "m2p")
                {
                    try
                    {
                        // Vessel model "m2p" checks group 7, the same group that "headerl" uses.
                        if (args.HasGraph(7, 1))
                        {
                            blockList.Add(ChartHelper.GetPressureProfileChart(scName, modelKey, pipe));
                        }
                    }
                    catch (Exception ex)
                    {
                        Messenger.Show(string.Format("Unable to generate chart for {0}\n{1}", scName, ex.Message),
                            "Warning");
                    }
                }
            }
        }

        #endregion static functions
        #region class functions

        /// <summary>
        /// Returns the generated stream text. The sb and streamList fields are replaced at the
        /// start, so each call's output holds only its own streams. As a side effect, every
        /// scenario with a known pipe model gets a new CapStream.
        /// </summary>
        public string GenerateStreams(bool continueForUnprepared)
        {
            var tStart = DateTime.Now;
            var iflowStreams = new List<IFlowStreamWorker>();

            #region open stream
            try
            {
              
                log.Info("Beginning Generate Stream");
                tStart = DateTime.Now;
                // Progress is always reported as 0 percent. Only the message carries information.
                bkWorker.ReportProgress(0, string.Format("Begin creating streams for file {0}", args.FileName));


                // Relief devices are visited in a fixed order: PRVs first, then rupture disks,
                // then open lines. Streams for the batch are queued in that same order.
                var releaseList = new List<IReliefDevice>(ProjectHelper.Project.PRVList);
                releaseList.AddRange(ProjectHelper.Project.RDList);
                releaseList.AddRange(ProjectHelper.OpenLineList);

                // These fields are replaced before the loop, so workers and text from any earlier
                // call do not carry over into this batch.
                sb = new StringBuilder();
                streamList = new List<BaseStreamWorker>();
                foreach (var relief in releaseList)
                {
                    foreach (var sp in relief.ScenarioPairList)
                    {
                        var sc = sp.CapSc;

                        string streamName;
                        BaseStreamWorker worker;

                        // For scenario "S1", "pipeg" gives stream "S1-G-IN" tagged "vap", "pipel"
                        // gives "S1-L-IN" tagged "liq", and "pipe2p" gives "S1-2P-IN" tagged "2p".
                        if (sc.PipeModel == "pipeg")
                        {
                            streamName = string.Format("{0}-G-IN", sc.Name);
                            worker = new PipegStreamWorker(sc.Name, streamName, true);
                            sc.CapStream = new CapacityStream(streamName, "vap");
                        }
                        else if (sc.PipeModel == "pipel")
                        {
                            streamName = string.Format("{0}-L-IN", sc.Name);
                            worker = new PipelStreamWorker(sc.Name, streamName, true);
                            sc.CapStream = new CapacityStream(streamName, "liq");
                        }
                        else if (sc.PipeModel == "pipe2p")
                        {
                            streamName = string.Format("{0}-2P-IN", sc.Name);
                            worker = new Pipe2pStreamWorker(sc.Name, streamName, true);
                            sc.CapStream = new CapacityStream(streamName, "2p");
                        }
                        else if (sc.PipeModel == "apigrv")
                        {
                            // The API gas model uses the "-V-IN" suffix with a "vap" tag, unlike
                            // "pipeg", whose gas stream uses "-G-IN".
                            streamName = string.Format("{0}-V-IN", sc.Name);
                            worker = new Api520VapStreamWorker(sc.Name, streamName, true);
                            sc.CapStream = new CapacityStream(streamName, "vap");
                        }
                        else if (sc.PipeModel == "apilrv")
                        {
                            // API liquid and steam stream names have no "-IN" suffix, and their
                            // workers are built without the third constructor argument. Downstream
                            // lookups by name must use the same form.
                            streamName = string.Format("{0}-L", sc.Name);
                            worker = new Api520LiqStreamWorker(sc.Name, streamName);
                            sc.CapStream = new CapacityStream(streamName, "liq");
                        }
                        else if (sc.PipeModel == "apisteam")
                        {
                            streamName = string.Format("{0}-V", sc.Name);
                            worker = new Api520SteamStreamWorker(sc.Name, streamName);
                            sc.CapStream = new CapacityStream(streamName, "vap");
                        }
                        else if (sc.PipeModel == "iflow")
                        {
                            // An "iflow" scenario must carry an IFlowObj. Any other object aborts
                            // the whole loop through the outer catch, which logs and rethrows it.
                            var capObj = sc.CapObj as IFlowObj;
                            if (capObj == null)
                                throw new ApplicationException(string.Format("Expect iflow object, but get {0}, for {1}",
                                    sc.CapObj.GetType(), sc.Name));

                            // Phase matching is asymmetric. Vapor needs an exact match on "VAPOR",
                            // while any phase containing "LIQUID" counts as liquid. Every other
                            // phase falls through to two-phase.
                            if (capObj.FinalPhase == "VAPOR")
                            {
                                streamName = string.Format("{0}-V-IN", sc.Name);
                                sc.CapStream = new CapacityStream(streamName, "vap");
                            }
                            else if (capObj.FinalPhase.Contains("LIQUID"))
                            {
                                streamName = string.Format("{0}-L-IN", sc.Name);
                                sc.CapStream = new CapacityStream(streamName, "liq");
                            }
                            else
                            {
                                // Both comparisons are case-sensitive. A phase of "vapor" or
                                // "Subcooled liquid" matches neither test and lands here as
                                // two-phase.
                                streamName = string.Format("{0}-2P-IN", sc.Name);
                                sc.CapStream = new CapacityStream(streamName, "2p");
                            }


                            // Iflow scenarios get their own worker list and skip streamList.
                            // Because of the continue, they never reach BatchGenerateStream.
                            iflowStreams.Add(new IFlowStreamWorker(sc.Name, streamName, true));
                            continue;
                        }
                        else
                        {
                            // An unknown model is logged at info level only. The scenario gets no
                            // worker and keeps any CapStream it already had.
                            log.InfoFormat("Unknown pipe model <{0}> for <{1}>", sc.PipeModel, sc.Name);
                            continue;
                        }

                        // Only the six pipe and API branches reach this line, and each of them
                        // sets worker, so every queued entry is non-null.
                        streamList.Add(worker);
                    }
                }
            }
            catch (Exception ex)
            {
                // By the time this rethrows, sb and streamList are already replaced and partly
                // filled, and CapStream values set before the failure stay on their scenarios.
                log.Error("Error in GenerateStreams", ex);
                throw;
            }
            #endregion open 

            #region save stream
            // errors starts null, so cleanup runs only when the batch reported errors. The finally
            // block runs before either return and before any exception leaves.
            string errors = null;
            try
            {
                // The stream text is appended after any content already in sb. A non-null result
                // returns right away, so the timing report below only runs when the batch returns
                // null. A failure goes to the caller, as in the open-stream part.
                var strStreams = DoStreamHelper.BatchGenerateStream(streamList, continueForUnprepared,
                    out errors);

                // A null batch result falls through and returns sb. Nothing was appended to the
                // new builder, so the result is an empty string.
                if (strStreams != null)
                {
                    sb.AppendLine(strStreams);
                    return sb.ToString();
                }
            }
            catch (Exception ex)
            {
                log.Error("Error in BatchGenerateStreams", ex);
                throw;
            }
            finally
            {
                //clean up
                if (errors != null)
                    DoStreamHelper.CleanInstance(errors);
            }
            #endregion save

            var tEnd = DateTime.Now;
            // Elapsed time is measured from the timestamp taken when logging began inside the
            // first try.
            bkWorker.ReportProgress(0, string.Format("Total stream creation time: {0}", TimeSpanToStr(tEnd - tStart)));


            return sb.ToString();
        }

        /// <summary>
        /// This mirrors GenerateStreams step for step. The differences are that it reports no
        /// progress and writes no timing line at the end.
        /// </summary>
        public string GenerateStreamsForCapacity(bool continueForUnprepared)
        {
            // Builds the same scenario-to-stream mapping as GenerateStreams and also replaces the
            // shared sb and streamList fields.
            DateTime tStart = DateTime.Now;            
            List<IFlowStreamWorker> iflowStreams = new List<IFlowStreamWorker>();
            #region open stream
            try
            {
                
                log.Info("Beginning Generate Stream");
                tStart = DateTime.Now;



                List<IReliefDevice> releaseList = new List<IReliefDevice>(ProjectHelper.Project.PRVList);
                releaseList.AddRange(ProjectHelper.Project.RDList);
                releaseList.AddRange(ProjectHelper.OpenLineList);

                // As in GenerateStreams, these fields are reset so the batch below sees only this
                // call's workers.
                sb = new StringBuilder();
                streamList = new List<BaseStreamWorker>();
                foreach (var relief in releaseList)
                {
                    foreach (var sp in relief.ScenarioPairList)
                    {
                        var sc = sp.CapSc;

                        string streamName;
                        BaseStreamWorker worker;

                        if (sc.PipeModel == "pipeg")
                        {
                            streamName = string.Format("{0}-G-IN", sc.Name);
                            worker = new PipegStreamWorker(sc.Name, streamName, true);
                            sc.CapStream = new CapacityStream(streamName, "vap");
                        }
                        else if (sc.PipeModel == "pipel")
                        {
                            streamName = string.Format("{0}-L-IN", sc.Name);
                            worker = new PipelStreamWorker(sc.Name, streamName, true);
                            sc.CapStream = new CapacityStream(streamName, "liq");
                        }
                        else if (sc.PipeModel == "pipe2p")
                        {
                            streamName = string.Format("{0}-2P-IN", sc.Name);
                            worker = new Pipe2pStreamWorker(sc.Name, streamName, true);
                            sc.CapStream = new CapacityStream(streamName, "2p");
                        }
                        else if (sc.PipeModel == "apigrv")
                        {
                            streamName = string.Format("{0}-V-IN", sc.Name);
                            worker = new Api520VapStreamWorker(sc.Name, streamName, true);
                            sc.CapStream = new CapacityStream(streamName, "vap");
                        }
                        else if (sc.PipeModel == "apilrv")
                        {
                            streamName = string.Format("{0}-L", sc.Name);
                            worker = new Api520LiqStreamWorker(sc.Name, streamName);
                            sc.CapStream = new CapacityStream(streamName, "liq");
                        }
                        else if (sc.PipeModel == "apisteam")
                        {
                            streamName = string.Format("{0}-V", sc.Name);
                            worker = new Api520SteamStreamWorker(sc.Name, streamName);
                            sc.CapStream = new CapacityStream(streamName, "vap");
                        }
                        else if (sc.PipeModel == "iflow")
                        {
                            // A scenario whose capacity object is not an IFlowObj throws here. The
                            // outer catch logs it and rethrows it to the caller.
                            var capObj = sc.CapObj as IFlowObj;
                            if (capObj == null)
                                throw new ApplicationException(string.Format("Expect iflow object, but get {0}, for {1}",
                                    sc.CapObj.GetType(), sc.Name));

                            if (capObj.FinalPhase == "VAPOR")
                            {
                                streamName = string.Format("{0}-V-IN", sc.Name);
                                sc.CapStream = new CapacityStream(streamName, "vap");
                            }
                            else if (capObj.FinalPhase.Contains("LIQUID"))
                            {
                                streamName = string.Format("{0}-L-IN", sc.Name);
                                sc.CapStream = new CapacityStream(streamName, "liq");
                            }
                            else
                            {
                                streamName = string.Format("{0}-2P-IN", sc.Name);
                                sc.CapStream = new CapacityStream(streamName, "2p");
                            }

                            iflowStreams.Add(new IFlowStreamWorker(sc.Name, streamName, true));
                            continue;
                        }
                        else
                        {
                            log.InfoFormat("Unknown pipe model <{0}> for <{1}>", sc.PipeModel, sc.Name);
                            continue;
                        }

                        streamList.Add(worker);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Error in GenerateStreams", ex);
                throw;
            }
            #endregion open 

            #region save stream
            string errors = null;
            try
            {
                // The batch receives only streamList. Iflow workers are never added to it, so they
                // are not part of this run.
                var strStreams = DoStreamHelper.BatchGenerateStream(streamList, continueForUnprepared,
                    out errors);

                if (strStreams != null)
                {
                    sb.AppendLine(strStreams);
                    return sb.ToString();
                }
            }
            catch (Exception ex)
            {
                // A batch exception is logged at info level without the exception object and is
                // not rethrown. Execution then runs the finally cleanup and returns sb's contents,
                // which are empty.
                log.Info("Error in BatchGenerateStreams");
            }
            finally
            {
                //clean up
                if (errors != null)
                    DoStreamHelper.CleanInstance(errors);
            }
            #endregion save

            return sb.ToString();
        }
        
        /// <summary>
        /// This only assigns CapStream names and phases per scenario, and builds no workers. The
        /// names and phase tags must stay identical to those in GenerateStreams so that both paths
        /// refer to the same streams. The returned builder is always empty, so success returns an
        /// empty string. An exception returns null instead.
        /// </summary>
        private static string AssignStreams()
        {
            
            // Any exception inside this try makes the method return null. Scenarios handled before
            // the failure keep their newly assigned CapStream.
            try
            {
                log.Info("Entering AssignStreams");



                List<IReliefDevice> releaseList = new List<IReliefDevice>(ProjectHelper.Project.PRVList);
                releaseList.AddRange(ProjectHelper.Project.RDList);
                releaseList.AddRange(ProjectHelper.OpenLineList);

                // This local builder shadows the instance field, so a call here leaves the shared
                // sb untouched.
                StringBuilder sb = new StringBuilder();
                foreach (var relief in releaseList)
                {
                    foreach (var sp in relief.ScenarioPairList)
                    {
                        var sc = sp.CapSc;

                        CapacityStream strm;

                        if (sc.PipeModel == "pipeg")
                        {
                            strm = new CapacityStream(string.Format("{0}-G-IN", sc.Name), "vap");
                        }
                        else if (sc.PipeModel == "pipel")
                        {
                            strm = new CapacityStream(string.Format("{0}-L-IN", sc.Name), "liq");
                        }
                        else if (sc.PipeModel == "pipe2p")
                        {
                            strm = new CapacityStream(string.Format("{0}-2P-IN", sc.Name), "2p");
                        }
                        else if (sc.PipeModel == "apigrv")
                        {
                            strm = new CapacityStream(string.Format("{0}-V-IN", sc.Name), "vap");
                        }
                        else if (sc.PipeModel == "apilrv")
                        {
                            strm = new CapacityStream(string.Format("{0}-L", sc.Name), "liq");
                        }
                        else if (sc.PipeModel == "apisteam")
                        {
                            strm = new CapacityStream(string.Format("{0}-V", sc.Name), "vap");
                        }
                        else if (sc.PipeModel == "iflow")
                        {
                            // Unlike the stream methods, a wrong capacity object type here ends up
                            // in the local catch and yields null rather than an exception for the
                            // caller.
                            var capObj = sc.CapObj as IFlowObj;
                            if (capObj == null)
                                throw new ApplicationException(string.Format("Expect iflow object, but get {0}, for {1}",
                                    sc.CapObj.GetType(), sc.Name));

                            if (capObj.FinalPhase == "VAPOR")
                            {
                                strm = new CapacityStream(string.Format("{0}-V-IN", sc.Name), "vap");
                            }
                            else if (capObj.FinalPhase.Contains("LIQUID"))
                            {
                                strm = new CapacityStream(string.Format("{0}-L-IN", sc.Name), "liq");
                            }
                            else
                            {
                                strm = new CapacityStream(string.Format("{0}-2P-IN", sc.Name), "2p");
                            }
                        }
                        else
                        {
                            log.InfoFormat("Unknown pipe model <{0}> for <{1}>", sc.PipeModel, sc.Name);
                            // A scenario with an unknown model keeps whatever CapStream it had.
                            continue;
                        }

                        // This single assignment serves all known models, including every iflow
                        // phase, since no branch except the unknown-model one skips it.
                        sc.CapStream = strm;
                    }
                }

                return sb.ToString();
            }
            catch (Exception ex)
            {
                // The exception is logged at error level without its details, using the same text
                // as the entry log line.
                log.Error("Entering AssignStreams");
                return null;
            }
        }



        #endregion class functions
    }
}
