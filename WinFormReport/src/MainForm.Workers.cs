/*
 * Runs the form's long report jobs on BackgroundWorker components and shows their progress and
 * outcome in the output box. ProcessSYRAVIODiscussionList and DoWordReportWork check that their
 * worker is idle, call BeforeDoWork and start it. The DoWork handlers hand a packed tuple or form
 * fields to the report generator classes, and Word generation runs on its own STA thread. The
 * RunWorkerCompleted handlers read e.Cancelled, e.Error and string results such as "error" or
 * "prepare" to restore buttons and show messages. In analytics mode they also upload output,
 * delete temporary files and exit. Shared state includes Global.inputFileFullPath, from which the
 * log paths are derived, discussionListFile, and the prevMsg/currMsg pair that AddMessage uses to
 * rebuild the output text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Threading;
using calnoVio.ioUnit;
using calnoVio.Report.Reports.SpreadSheets;
using calnoVio.ReportCommon;
using WinFormReport.Helpers;
using WinFormReport.Properties;

namespace WinFormReport
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Prepares and starts one discussion-list run on bwDiscussionList. It backs up any
        /// existing output, sets the global input path, writes the file list to the output box and
        /// works out the unit system. It then packs every argument into one tuple for
        /// bwDiscussionList_DoWork. It returns early, without starting the worker, if the backup
        /// fails, the worker is busy, or user-defined units are chosen but none are loaded.
        /// </summary>
        public void ProcessSYRAVIODiscussionList(string outputFull, List<string> list,StringBuilder sb, bool bReliefSystemChoice,bool bDisplayAllFlow, bool continueForUnprepared)
        {
            try
            {
                // An existing output file is kept as "<name>.bak". For example, "C:\out\list.xlsx"
                // becomes "C:\out\list.xlsx.bak".
                if (File.Exists(outputFull))
                {
                    string outputFullbak = outputFull + ".bak";
                    // File.Move throws if the destination exists, so an older .bak has to be
                    // removed before the move.
                    if (File.Exists(outputFullbak))
                    {
                        File.Delete(outputFullbak);
                    }
                    File.Move(outputFull, outputFullbak);
                }
                    
            }
            catch (Exception)
            {
                // A failure to delete or move, such as a file held open by another program, ends
                // the call here before the worker starts.
                Messenger.Error(this, string.Format("Please make sure the file {0} does not already exist, or is not used by other application!", outputFull));
                return;
            }

            // RunWorkerAsync throws InvalidOperationException on a busy worker, so a second
            // request is refused with a warning.
            if (bwDiscussionList.IsBusy)
            {
                Messenger.Warning("Please wait for the previous work to be finished!");
                return;
            }
            BeforeDoWork();

            // CreatLogFile and btnViewLog_Click derive the .log paths from this value. For
            // example, "C:\out\list.xlsx" gives "C:\out\list.cor". string.Replace is
            // case-sensitive and replaces every occurrence of ".xlsx".
            global::Helpers.Global.inputFileFullPath = outputFull.Replace(".xlsx", ".cor");
            sb.AppendLine("Begin creating discussion list for the following files:");
            foreach (string file in list)
            {
                sb.AppendLine(" * " + file);
            }
            // The caller's StringBuilder is included as is, so anything it already holds is shown
            // in front of the file list.
            txtOutput.Text += sb.ToString();
            // Kept for RunWorkerCompleted, which opens, uploads or deletes this file.
            this.discussionListFile = outputFull;

            // The radio buttons below override this starting value. If none of them is checked,
            // the value from GetCurrentSelectedUnits is used.
            var unitSystem = GetCurrentSelectedUnits();
            List<Unit> unitSystemUser = null;
            if (rbtnSiUnit.Checked)
            {
                unitSystem = UnitSystem.Si;
            }
            else if (rbtnEnglishUnit.Checked)
            {
                unitSystem = UnitSystem.English;
            }
            else if (rbtnMetricUnit.Checked)
            {
                unitSystem = UnitSystem.Metric;
            }
            else if (rbtnScUnit.Checked)
            {
                unitSystem = UnitSystem.SuperChems;
            }
            else if (rbtnUserUnits.Checked)
            {
                unitSystem = UnitSystem.UserDefined;
                // Without loaded user units the run cannot proceed. The settings tab is shown, the
                // unit group is made to blink through tmrBlink, and Global.ApplicationDone is
                // called even though BeforeDoWork has already run.
                if (userDefinedUnits == null)
                {
                    Messenger.Show("Please select user defined units!");
                    tabAll.SelectedTab = tabSettings;
                    _boxToBlink = grpUnits;
                    tmrBlink.Enabled = true;
                    Global.ApplicationDone();
                    return;
                }

                // unitSystemUser stays null for every other unit choice, and the worker casts it
                // back as null.
                unitSystemUser = userDefinedUnits;
            }

            // The column selection travels as element 0 of a one-element array and is read back
            // with GetValue(0).
            var colsCollection = new System.Collections.ArrayList[] { Helper.selectedDLColumns };
            // Index 0 holds the boxed UnitSystem and index 1 the user unit list.
            // bwDiscussionList_DoWork reads both by these positions.
            var ps = new ArrayList { unitSystem, unitSystemUser, };

            // An eight-item Tuple requires its last type argument to be a Tuple itself, so the
            // operator is wrapped and later read as param.Rest.Item1.
            var co = new Tuple<DLColumnOpertator>(Helper.columnsOperator);

            // The item order and types must match the cast in bwDiscussionList_DoWork exactly. Any
            // difference makes its as-cast return null and the run end with "Argument error".
            this.bwDiscussionList.RunWorkerAsync(new Tuple<List<string>, string, ArrayList, bool, bool, Array, bool, Tuple<DLColumnOpertator>>
                (list, outputFull, ps, bReliefSystemChoice, bDisplayAllFlow, colsCollection, continueForUnprepared, co));
        }

        #region BackGroundWorker2

        /// <summary>
        /// Expects a five-item tuple (file array, output path, unit system, two flags). Any other
        /// argument yields the text "Argument error" as the result. Columns come from
        /// Helper.selectedDLColumns, or from DefaultColumns when that is null, and the unprepared
        /// flag comes from Global.
        /// </summary>
        private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {
            Tuple<string[], string, UnitSystem, bool, bool> param = e.Argument as Tuple<string[], string, UnitSystem, bool, bool>;
            if (param == null)
            {
                e.Result = "Argument error";
                return;
            }
            string[] list = param.Item1;
            string out_dir = param.Item2;
            UnitSystem unitType = param.Item3;
            bool bReliefSystemChoice = param.Item4;
            bool bDisplayAllFlow = param.Item5;

            try
            {
                var discussionList = new SYRAVIODiscussionListHelper();
                var fixedAccuracyOption = GetFixedAccuracyOption();
                // backgroundWorker2_RunWorkerCompleted treats a null result as success and shows
                // any non-null result as error text.
                e.Result = discussionList.CreateReport(list, out_dir,unitType, fixedAccuracyOption, bReliefSystemChoice, bDisplayAllFlow,
                    Helper.selectedDLColumns ?? SYRAVIODiscussionListHelper.DefaultColumns(), (BackgroundWorker)sender, e, Global.continueforUnPrepared, userDefinedUnits,
                    Helper.chkEquipVal, Global.iBankPath, Global.tBankPath, Helper.columnsOperator);
            }
            catch (Exception ex)
            {
                // The exception message becomes the result, so it reaches the completed handler as
                // text rather than through e.Error.
                e.Result = ex.Message;
            }
        }

        /// <summary>
        /// A cancelled run only logs a message. A null result shows the View and View Log buttons.
        /// Any other result is appended as an error, and discussionListFile is cleared.
        /// </summary>
        private void backgroundWorker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ToggleRunButtons(true);
            btnCancel.Visible = false;

            if (e.Cancelled)
            {
                AddMessage("Generation cancelled!");
                return;
            }

            if (e.Result == null)
            {
                btnView.Visible = true;
                btnViewLog.Visible = true;
            }
            else
            {
                txtOutput.Text += Environment.NewLine + "Error: " + e.Result.ToString();
                this.discussionListFile = null;
            }
        }

        #endregion
        #region BackGroundWorkerWord
        private void bwWordReport_DoWork(object sender, DoWorkEventArgs e)
        {
            // Word processing runs in a thread using the STA (single thread apartment) model.
            Thread wbaThread = new Thread(this.DoRealWordReportWork);
            wbaThread.SetApartmentState(ApartmentState.STA);

            // Join blocks the worker's pool thread until the STA thread ends. RunWorkerCompleted
            // therefore fires only after the report is finished, and the Result set on the same
            // DoWorkEventArgs reaches it.
            wbaThread.Start(new workerParameters { Sender = sender, Args = e });
            wbaThread.Join();
        }

        private void bwWordReport_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The ProgressBar throws ArgumentOutOfRangeException for a value outside its
            // Minimum..Maximum range. UserState must be non-null because ToString is called on it.
            prgStatus.Value = e.ProgressPercentage;
            AddMessage(e.UserState.ToString(), !Global.GenerateAnalytics);
        }

        /// <summary>
        /// Checks run in a fixed order: cancellation, then an exception, then the "error" result
        /// set by DoRealWordReportWork, then success. In analytics mode, every path except success
        /// exits the application.
        /// </summary>
        private void bwWordReport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ToggleRunButtons(true);

            btnViewLog.Visible = false;
            btnView.Visible = false;
            btnCancel.Visible = false;
            prgStatus.Value = 0;
            prgStatus.Visible = false;

            string prod = string.Empty;

            if (e.Cancelled)
            {
                AddMessage("Report generation cancelled!");
                if (Global.GenerateAnalytics)
                {
                    Application.Exit();
                }
                return;
            }

            if (e.Error != null)
            {
                Messenger.Error("Error: " + e.Error.Message);
                AddMessage("Error: " + e.Error.Message);
                Global.ApplicationDone();
                if (Global.GenerateAnalytics)
                {
                    Application.Exit();
                }
                return;
            }

            if (e.Result != null && e.Result.ToString() == "error")
            {
                AddMessage("Failed to Create Report!");
                Global.ApplicationDone();
                btnView.Visible = false;
                if (Global.GenerateAnalytics)
                {
                    Application.Exit();
                }
                return;
            }
            // "s" is appended when more than one scenario is selected. For example, 3 scenarios
            // give "Reports generated".
            string msg = string.Format("Report{0} generated {1}!\n", _selectedScenarios.Count > 1 ? "s" : "", prod);
            AddMessage(msg);
            Global.ApplicationDone();
        }
        #endregion

        #region BackGroundWorkerSDOFWord
        private void bwSDOFWordReport_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        private void bwSDOFWordReport_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void bwSDOFWordReport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }
        #endregion

        #region BackGroundWorkerDiscussion
        private void bwDiscussionList_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Same as the Word progress handler. The percentage must fit the progress bar's range,
            // and UserState must not be null.
            prgStatus.Value = e.ProgressPercentage;
            AddMessage(e.UserState.ToString(), !Global.GenerateAnalytics);
        }


        /// <summary>
        /// Runs on the worker thread. The tuple layout must match the one built in
        /// ProcessSYRAVIODiscussionList.
        /// </summary>
        private void bwDiscussionList_DoWork(object sender, DoWorkEventArgs e)
        {
            // The as-cast yields null for any other tuple shape, which ends the run with "Argument
            // error".
            Tuple<List<string>, string, ArrayList, bool, bool, Array, bool, Tuple<DLColumnOpertator>> param = e.Argument as Tuple<List<string>, string, ArrayList, bool, bool, Array, bool, Tuple<DLColumnOpertator>>;
            if (param == null)
            {
                e.Result = "Argument error";
                return;
            }
            string[] list = param.Item1.ToArray();
            string out_dir = param.Item2;
            // Item3 was built as [unit system, user unit list]. Index 0 is unboxed to UnitSystem,
            // and index 1 may be null.
            UnitSystem unitType = (UnitSystem)param.Item3[0];
            List<Unit> unitSystemUser = (List<Unit>)param.Item3[1];
            bool bReliefSystemChoice = param.Item4;
            bool bDisplayAllFlow = param.Item5;
            // This is the ArrayList stored at element 0 in ProcessSYRAVIODiscussionList. It is
            // passed on as stored, with no fallback to DefaultColumns.
            var columnData = (ArrayList)param.Item6.GetValue(0);
            bool continueForUnprepared = param.Item7;
            // The eighth tuple slot is Rest, which holds the one-item tuple wrapping the column
            // operator.
            var columnsOperator = param.Rest.Item1;

            try
            {
                var discussionList = new calnoVio.Report.Reports.SpreadSheets.SYRAVIODiscussionListHelper();
                var fixedAccuracyOption = GetFixedAccuracyOption();
                // The generator receives the worker and e, so it can report progress and observe
                // cancellation. Its return value is checked against "prepare" and "error" in
                // bwDiscussionList_RunWorkerCompleted.
                e.Result = discussionList.CreateReport(list, out_dir, unitType,
                    fixedAccuracyOption, bReliefSystemChoice, bDisplayAllFlow, columnData, (BackgroundWorker)sender, e, continueForUnprepared, unitSystemUser, 
                    Helper.chkEquipVal, Global.iBankPath, Global.tBankPath, columnsOperator);
            }
            catch (Exception ex)
            {
                // The result then holds the exception text, which RunWorkerCompleted compares only
                // against "prepare" and "error".
                e.Result = ex.Message;

                Messenger.Error("Error: " + ex.Message);
            }
            // Runs after both success and failure, so the next run starts with chkEquipVal false
            // unless it is set again.
            Helper.chkEquipVal = false;
        }

        private void bwDiscussionList_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The cancel-listener timer is stopped first so it does not act on a worker that has
            // already finished.
            tmrCancelListener.Stop();
            ToggleRunButtons(true);
            btnCancel.Visible = false;
            prgStatus.Value = 0;
            prgStatus.Visible = false;

            string prod = string.Empty;

            // Handled in order: cancellation, exception, "prepare", "error", then success. In
            // analytics mode, each failing path exits the application.
            if (e.Cancelled)
            {
                AddMessage("Analysis cancelled!");
                if (Global.GenerateAnalytics)
                {
                    Application.Exit();
                }
                return;
            }

            if (e.Error != null)
            {
                Messenger.Error("Error: " + e.Error.Message);
                AddMessage("Error: " + e.Error.Message);
                Global.ApplicationDone();
                if (Global.GenerateAnalytics)
                {
                    Application.Exit();
                }
                return;
            }

            // "prepare" means the input must be prepared before a report can be made. There is
            // nothing to view, so both buttons are hidden.
            if (e.Result != null && e.Result.ToString() == "prepare")
            {
                AddMessage("Please prepare the SuperChems™ file before generating report!");
                btnViewLog.Visible = false;
                Global.ApplicationDone();
                btnView.Visible = false;
                if (Global.GenerateAnalytics)
                {
                    Application.Exit();
                }
                return;

            }

            // On "error", View Log stays visible so the user can read why the analysis failed.
            if (e.Result != null && e.Result.ToString() == "error")
            {
                AddMessage("Failed to Create Analysis!");
                Global.ApplicationDone();
                btnView.Visible = false;
                btnViewLog.Visible = true;
                if (Global.GenerateAnalytics)
                {
                    Application.Exit();
                }
                return;
            }
            // In audit mode the completion message is not written.
            if (!Global.isAudit)
            {
                // The global warning flag picks the wording. For example, false gives "Data
                // Analysis completed successfully!!", and true adds the request to review the log.
                if (global::Helpers.Global.bWarningEncountered==false)
                {
                    prod += "successfully!";
                }
                else
                {
                    prod = prod + "with ERRORS !" +
                        Environment.NewLine + "Please review errors in log file";
                    
                }
                string msg = string.Format("Data Analysis completed {0}!\n", prod);
                AddMessage(msg);
            }
            btnViewLog.Visible = true;
            btnView.Visible = true;
            // In analytics mode the trimmed log is built and both files are uploaded before
            // anything is deleted. UploadFileToPSE waits for the uploader to exit, so the deletes
            // that follow do not remove files still being read.
            if (Global.GenerateAnalytics)
            {
                string logFile = CreatLogFile();
                UploadFileToPSE(discussionListFile, logFile);
                CleanupTempCorFiles();
                Global.SafeDelete(this.discussionListFile);
                Global.SafeDelete(logFile);
                // ReplaceString is called case-insensitively here. For example, "C:\out\List.XLSX"
                // gives "C:\out\List.txt".
                Global.SafeDelete(global::Helpers.Global.ReplaceString(this.discussionListFile, ".xlsx", ".txt", StringComparison.OrdinalIgnoreCase));
                Global.ApplicationDone();
                Application.Exit();
                return;
            }
            Global.ApplicationDone();
            // Outside analytics mode, the finished spreadsheet is opened for the user.
            WinFormReport.Helpers.Global.ShowFile(this, discussionListFile);
        }

        /// <summary>
        /// Deletes every file in Helper.analyticsCorFiles, then the folder of the first entry whose
        /// directory is non-empty. The folder is deleted last, after the files in it.
        /// </summary>
        private void CleanupTempCorFiles()
        {
            string tempFolder = "";
            foreach(CorFile analyticCorFile in Helper.analyticsCorFiles)
            {
                if (String.IsNullOrEmpty(tempFolder))
                {
                    tempFolder = Path.GetDirectoryName(analyticCorFile.FullFilePath);
                }
                Global.SafeDelete(analyticCorFile.FullFilePath);
            }
            Global.SafeDelete(tempFolder);
        }

        /// <summary>
        /// Builds a filtered copy of the per-input log. With inputFileFullPath "C:\a\x.cor", it
        /// reads "C:\a\x.log" and appends to "C:\a\x_Log.txt". Unlike CreateioXpressReadLogFile, it
        /// does not delete an existing _Log.txt first. It returns the _Log.txt path even when the
        /// source log is missing.
        /// </summary>
        private string CreatLogFile()
        {

            string logfilePath = global::Helpers.Global.ReplaceString(global::Helpers.Global.inputFileFullPath, ".cor", ".log", StringComparison.OrdinalIgnoreCase);
            string logFileTrim = global::Helpers.Global.ReplaceString(global::Helpers.Global.inputFileFullPath, ".cor", "_Log.txt", StringComparison.OrdinalIgnoreCase);
            if (File.Exists(logfilePath))
            {
                string[] lines = File.ReadAllLines(logfilePath);
                string scenario = "";
                StringBuilder sb = new StringBuilder();
                foreach (string line in lines)
                {
                    // Lines starting with "[" are copied with the base folder prefix removed. For
                    // example, "[Error] <base>\x.cor ..." becomes "[Error] x.cor ...".
                    if (line.StartsWith("["))
                    {
                        // sb holds every line seen so far. A line is skipped if it appears,
                        // case-insensitively, anywhere in that text, including inside a longer
                        // earlier line.
                        if (!sb.ToString().ToLower().Contains(line.ToLower()))
                        {
                            // Opening the writer in append mode for each line keeps earlier lines
                            // in the file.
                            using (StreamWriter writetext = new StreamWriter(logFileTrim, true))
                            {
                                try
                                {
                                    writetext.WriteLine(global::Helpers.Global.ReplaceString(line, calnoVio.Base.Path.GetFolder() + "\\", "", StringComparison.OrdinalIgnoreCase));
                                }
                                catch
                                {

                                }
                            }
                        }

                        sb.AppendLine(line);

                    }
                    else if (line.ToLower().StartsWith("reading"))
                    {
                        // The current scenario becomes the bracketed part of a "reading" line. For
                        // example, "Reading file [Case1] ..." gives "[Case1]". Without both
                        // brackets, the whole line is kept.
                        scenario = line;

                        int index1 = scenario.IndexOf('[');
                        int index2 = scenario.IndexOf(']');
                        if (index1 > -1 && index2 > -1)
                        {
                            scenario = scenario.Substring(index1, index2 - index1 + 1);
                        }

                    }
                    else if (line.ToLower().StartsWith("the scenario"))
                    {
                        // Such a line is written as a warning tagged with the last scenario read,
                        // for example "[Warning]: [Case1] {The scenario ...}".
                        if (!sb.ToString().ToLower().Contains(line.ToLower()))
                        {
                            using (StreamWriter writetext = new StreamWriter(logFileTrim, true))
                            {
                                try
                                {
                                    writetext.WriteLine("[Warning]: " + scenario + " " + "{" + line + "}");
                                }
                                catch
                                {

                                }

                            }
                        }
                        sb.AppendLine(line);
                    }
                    else if (line.StartsWith("** Warning"))
                    {
                        if (!sb.ToString().ToLower().Contains(line.ToLower()))
                        {
                            using (StreamWriter writetext = new StreamWriter(logFileTrim, true))
                            {
                                try
                                {
                                    writetext.WriteLine("[Warning]: " + scenario + " " + "{" + line + "}");
                                }
                                catch
                                {

                                }
                            }
                        }
                        sb.AppendLine(line);
                    }
                }
            }
            return logFileTrim;
        }

        /// <summary>
        /// Deletes any existing _Log.txt first. It then copies each distinct line containing
        /// "[error]" or "[warning]" in any case, with the base folder prefix stripped. It returns
        /// the _Log.txt path whether or not anything was written.
        /// </summary>
        private string CreateioXpressReadLogFile()
        {
            string logfilePath = global::Helpers.Global.ReplaceString(global::Helpers.Global.inputFileFullPath, ".cor", ".log", StringComparison.OrdinalIgnoreCase);
            string logFileTrim = global::Helpers.Global.ReplaceString(global::Helpers.Global.inputFileFullPath, ".cor", "_Log.txt", StringComparison.OrdinalIgnoreCase);
            Helpers.Global.SafeDelete(logFileTrim);
            if (File.Exists(logfilePath))
            {
                string[] lines = File.ReadAllLines(logfilePath);
                StringBuilder sb = new StringBuilder();
                foreach (string line in lines)
                {
                    if (line.ToLower().Contains("[error]") || line.ToLower().Contains("[warning]"))
                    {
                        if (!sb.ToString().ToLower().Contains(line.ToLower()))
                        {
                            using (StreamWriter writetext = new StreamWriter(logFileTrim, true))
                            {
                                try
                                {
                                    writetext.WriteLine(global::Helpers.Global.ReplaceString(line, calnoVio.Base.Path.GetFolder() + "\\", "", StringComparison.OrdinalIgnoreCase));
                                }
                                catch
                                {

                                }
                            }
                        }
                        sb.AppendLine(line);
                    }
                }
            }
            return logFileTrim;
        }

        /// <summary>
        /// Starts the communicator executable found beside the running assembly, in "-analytics"
        /// mode, and waits for it to exit. If the executable is missing it returns silently, and
        /// any exception is caught here so the caller goes on with cleanup.
        /// </summary>
        private void UploadFileToPSE(string discussionListFile, string logFile)
        {

            string fileName = "ioXpressCommunicator.exe";
            try
            {
                string codeBase = Assembly.GetExecutingAssembly().Location;
                codeBase = Path.GetDirectoryName(codeBase);

                if (!File.Exists(Path.Combine(codeBase, fileName)))
                {
                    return;
                }

                Process ioConnProc = new Process();
                ioConnProc.StartInfo.FileName = Path.Combine(codeBase, fileName);
                // The arguments are joined with single spaces. File paths and the title are
                // wrapped in double quotes so spaces inside them survive. The unquoted values must
                // be free of spaces or they split into separate arguments. bool.ToString gives
                // "True" or "False".
                string uploadArgs = new List<string>
                {
                    "-analytics",
                    Global.ioXpressUsername,
                    Global.ioXpressPassword,
                    Global.ioXpressURL,
                    $"\"{discussionListFile}\"",
                    $@"""{Global.ioXpressAnalyticsTitle}""",
                    $"{Global.ioXpressAnalyticsFolderID.ToString()}",
                    $"{Global.ioXpressNotify.ToString()}",
                    $@"""{logFile}"""
                }
                .Aggregate((curr, next) => $"{curr} {next}");
                ioConnProc.StartInfo.Arguments = uploadArgs;
                ioConnProc.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                string adding_file = String.Format("Adding file...");
                AddMessage(adding_file);
                ioConnProc.Start();
                // WaitForExit blocks the calling thread, the UI thread when called from
                // RunWorkerCompleted, until the upload ends.
                ioConnProc.WaitForExit();
                try
                {
                    // Deletes the .txt beside the spreadsheet. For example, "C:\out\list.xlsx"
                    // gives "C:\out\list.txt". The completed handler also deletes it afterwards.
                    File.Delete(discussionListFile.Replace(".xlsx", ".txt"));
                }
                catch
                {
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same launch pattern as UploadFileToPSE, in "-ioxpress" mode, passing the project file
        /// path and a data object id. It returns silently if the executable is missing and catches
        /// any exception.
        /// </summary>
        private void UploadioXpressReady(string ScProjectFile, string dataobjectid)
        {
            string fileName = "ioXpressCommunicator.exe";
            try
            {
                string codeBase = Assembly.GetExecutingAssembly().Location;
                codeBase = Path.GetDirectoryName(codeBase);

                if (!File.Exists(Path.Combine(codeBase, fileName)))
                {
                    return;
                }

                Process ioConnProc = new Process();
                ioConnProc.StartInfo.FileName = Path.Combine(codeBase, fileName);
                // The project path is quoted. The data object id is passed unquoted and so must
                // contain no spaces.
                string uploadArgs = new List<string>
                {
                    "-ioxpress",
                    Global.ioXpressUsername,
                    Global.ioXpressPassword,
                    Global.ioXpressURL,
                    $"\"{ScProjectFile}\"",
                    dataobjectid,
                    $"{Global.ioXpressNotify.ToString()}"
                }
                .Aggregate((curr, next) => $"{curr} {next}");
                ioConnProc.StartInfo.Arguments = uploadArgs;
                ioConnProc.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                string adding_file = String.Format("Updating ioXpress file...");
                AddMessage(adding_file);
                ioConnProc.Start();
                ioConnProc.WaitForExit();

                
            }
            catch
            {

            }
        }

        #endregion

        //section - UI
        #region UI
        private void btnViewLog_Click(object sender, EventArgs e)
        {
            // Error.log in the startup folder is optional. The per-input .log derived from
            // Global.inputFileFullPath must exist, because File.OpenText throws
            // FileNotFoundException otherwise.
            string strLogPath = Path.Combine(Application.StartupPath, "Error.log");
            string eachCorLogFilePath = global::Helpers.Global.ReplaceString(global::Helpers.Global.inputFileFullPath, ".cor", ".log", StringComparison.OrdinalIgnoreCase);
            string strTempPath = Path.Combine(Application.StartupPath, "Temp.txt");

            if (File.Exists(strTempPath))
            {   File.Delete(strTempPath);
            }          
           
            // Temp.txt receives Error.log first, then the per-input log, so both can be read in
            // one window.
            using (StreamWriter writer = File.CreateText(strTempPath))
            {
                //err.log
                if (File.Exists(strLogPath))
                {
                    using (StreamReader reader = File.OpenText(strLogPath))
                    {
                        writer.Write(reader.ReadToEnd());
                    }
                }
                using (StreamReader reader = File.OpenText(eachCorLogFilePath))
                {
                    writer.Write(reader.ReadToEnd());
                }
            }

            try
            {
                // The path is opened with the program associated with .txt files. A failure to
                // launch is ignored.
                Process.Start(strTempPath);
            }
            catch { }

          
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // After one confirmation, cancellation is requested on every busy worker. CancelAsync
            // only sets CancellationPending, so a run stops when its DoWork code checks that flag.
            if (backgroundWorker1.IsBusy || backgroundWorker2.IsBusy || bwDiscussionList.IsBusy || bwWordReport.IsBusy)
            {
                if (Messenger.Show(this, "Are you sure you want to cancel?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (backgroundWorker1.IsBusy)
                    {
                        this.backgroundWorker1.CancelAsync();
                    }

                    if (backgroundWorker2.IsBusy)
                    {
                        this.backgroundWorker2.CancelAsync();
                    }

                    if (bwDiscussionList.IsBusy)
                    {
                        this.bwDiscussionList.CancelAsync();
                    }

                    if (bwWordReport.IsBusy)
                    {
                        this.bwWordReport.CancelAsync();
                    }
                }
            }
        }

        /// <summary>
        /// Maintains the output box as prevMsg (finished lines) plus currMsg (the line in
        /// progress). For example, with currMsg "Reading file..." a message "(50%)" gives "Reading
        /// file... (50%)". With the same currMsg, a message "Writing" moves "Reading file... Done!"
        /// into prevMsg. Every message is also written to the log.
        /// </summary>
        private void AddMessage(string msg, bool deleteLogFile)
        {
            // "Total" messages get an extra line break, leaving a blank line after them.
            if (msg.StartsWith("Total"))
            {
                msg += Environment.NewLine;
            }

            // Repeated "Generating Spreadsheet." messages replace each other. The box is cut just
            // before the first such message, and the new one is appended. An occurrence at
            // position 0 is not cut.
            if (msg.Contains("Generating Spreadsheet."))
            {


                lblProgress.Text = msg;
                string story = txtOutput.Text;
                // currMsg is set here, so the next regular message moves this line into prevMsg.
                currMsg = msg;
                if (story.IndexOf("Generating Spreadsheet.") > 0)
                {
                    story = story.Substring(0, story.IndexOf("Generating Spreadsheet.") - 1);

                }
                txtOutput.Text = story + Environment.NewLine + msg;
                txtOutput.SelectionStart = txtOutput.TextLength;
                txtOutput.ScrollToCaret();
                global::Helpers.Global.writeLog(msg);
                return;


            }
            else if (msg.Contains("Generating text output."))
            {
                lblProgress.Text = msg;
                string story = txtOutput.Text;
                currMsg = msg;
                if (story.IndexOf("Generating text output.") > 0)
                {
                    story = story.Substring(0, story.IndexOf("Generating text output.") - 1);

                }
                txtOutput.Text = story + Environment.NewLine + msg;
                txtOutput.SelectionStart = txtOutput.TextLength;
                txtOutput.ScrollToCaret();
                global::Helpers.Global.writeLog(msg);
                return;


            }
            // The label shows the progress bar's current value. For example, a value of 40 gives
            // "Analysing Data (40%)". Any other message clears the label.
            if (msg.Contains("Reading file"))
            {
                lblProgress.Text = string.Format("Analysing Data ({0}%)", prgStatus.Value);
            }
            else
            {
                lblProgress.Text = "";
            }
            if (currMsg.Length > 0)
            {
                if (currMsg.EndsWith("..."))
                {
                    // A message starting with "(" continues a line ending in "...", as with a
                    // percentage.
                    if (msg.StartsWith("("))
                    {
                        currMsg = currMsg + " " + msg;
                    }
                    else
                    {
                        // A line ending in "..." is closed with " Done!" when an unrelated message
                        // follows.
                        prevMsg = prevMsg + Environment.NewLine + currMsg + " Done!";
                        currMsg = msg;
                    }
                }
                else
                {
                    prevMsg = prevMsg + Environment.NewLine + currMsg;
                    currMsg = msg;
                }
            }
            else
            {
                currMsg = msg;
            }
            // The box is rebuilt from prevMsg and currMsg, so any text added straight to
            // txtOutput.Text, as in ProcessSYRAVIODiscussionList, is replaced by the next regular
            // message.
            string strAdd = prevMsg + Environment.NewLine + currMsg;
            txtOutput.Text = strAdd;
            txtOutput.SelectionStart = strAdd.Length;
            txtOutput.ScrollToCaret();

            global::Helpers.Global.writeLog(msg);


        }
        /// <summary>
        /// Uses the same steps as the two-argument overload, so changes to either should be made in
        /// both.
        /// </summary>
        private void AddMessage(string msg)
        {
            if (msg.StartsWith("Total"))
            {
                msg += Environment.NewLine;
            }

            // Repeated "Generating Spreadsheet." messages replace the earlier one instead of
            // adding lines.
            if (msg.Contains("Generating Spreadsheet."))
            {

                lblProgress.Text = msg;
                string story = txtOutput.Text;
                currMsg = msg;
                if (story.IndexOf("Generating Spreadsheet.") > 0)
                {
                    story = story.Substring(0, story.IndexOf("Generating Spreadsheet.") - 1);

                }
                txtOutput.Text = story + Environment.NewLine + msg;
                txtOutput.SelectionStart = txtOutput.TextLength;
                txtOutput.ScrollToCaret();
                global::Helpers.Global.writeLog(msg);
                return;


            }
            else if (msg.Contains("Generating text output."))
            {
                lblProgress.Text = msg;
                string story = txtOutput.Text;
                currMsg = msg;
                if (story.IndexOf("Generating text output.") > 0)
                {
                    story = story.Substring(0, story.IndexOf("Generating text output.") - 1);

                }
                txtOutput.Text = story + Environment.NewLine + msg;
                txtOutput.SelectionStart = txtOutput.TextLength;
                txtOutput.ScrollToCaret();
                global::Helpers.Global.writeLog(msg);
                return;


            }
            // Only "Reading file" messages show the percentage label. All others clear it.
            if (msg.Contains("Reading file"))
            {
                lblProgress.Text = string.Format("Analysing Data ({0}%)", prgStatus.Value);
            }
            else
            {
                lblProgress.Text = "";
            }
            // Merges msg into currMsg or moves currMsg into prevMsg, as in the other overload.
            if (currMsg.Length > 0)
            {
                if (currMsg.EndsWith("..."))
                {
                    if (msg.StartsWith("("))
                    {
                        currMsg = currMsg + " " + msg;
                    }
                    else
                    {
                        prevMsg = prevMsg + Environment.NewLine + currMsg + " Done!";
                        currMsg = msg;
                    }
                }
                else
                {
                    prevMsg = prevMsg + Environment.NewLine + currMsg;
                    currMsg = msg;
                }
            }
            else
            {
                currMsg = msg;
            }

            // The text box is replaced by the rebuilt text and scrolled to the end.
            string strAdd = prevMsg + Environment.NewLine + currMsg;
            txtOutput.Text = strAdd;
            txtOutput.SelectionStart = strAdd.Length;
            txtOutput.ScrollToCaret();



            global::Helpers.Global.writeLog(msg);


        }
        #endregion

        //section - code
        #region Code
        private void DoWordReportWork()
        {

            // Starts the Word report worker without an argument. The inputs are read later from
            // uiSettings and _selectedScenarios on the STA thread.
            if (bwWordReport.IsBusy)
            {
                Messenger.Warning("Please wait for the previous work to be finished!");
                return;
            }
            BeforeDoWork();
          
            bwWordReport.RunWorkerAsync();


        }
        /// <summary>
        /// Runs on the STA thread. The template is written out from resources, used, and then
        /// deleted. If generation throws, the result is set to "error" and the template is still deleted.
        /// </summary>
        private void DoRealWordReportWork(object data)
        {

            // data is the workerParameters object built in bwWordReport_DoWork. Its Args carries
            // the worker's DoWorkEventArgs, so Result set here reaches RunWorkerCompleted.
            DoWorkEventArgs e = (data as workerParameters).Args;
            
            calnoVio.WordReportGenerator.WordReportGenerator generator = new calnoVio.WordReportGenerator.WordReportGenerator();
            string templateFile = Path.Combine(calnoVio.Base.Path.GetFolder(), "template.docx");
            // The template is written into the base folder from the embedded resource, replacing
            // any template.docx already there.
            File.WriteAllBytes(templateFile, Resources.Report_template);
            try
            {
                // The generator receives bwWordReport and e, so it can report progress and set the
                // result or cancellation.
                generator.GenerateWordReport(uiSettings.InputFiles, uiSettings.OutDir, _selectedScenarios, templateFile, bwWordReport, e);
            }
            catch (Exception)
            {
                // "error" is the exact text bwWordReport_RunWorkerCompleted checks to report a
                // failed report.
                e.Result = "error";
            }
            finally
            {
                Helpers.Global.SafeDelete(templateFile);
            }
        }


        /// <summary>
        /// Thread entry that copies UI and global settings into a ReportArgs and runs a key-based
        /// or object-based report. An exception in either is shown in a message box rather than
        /// passed to the worker's result.
        /// </summary>
        private void DoRealWork(object data)
        {
            try
            {
                workerParameters wpData = data as workerParameters;
                var worker = wpData.Sender as BackgroundWorker;
                DoWorkEventArgs e = wpData.Args;

         

                UISettings uiSettings = wpData.UISettings;

                var reportArgs = new ReportArgs();
                reportArgs.FixedOptions = uiSettings.FixedOptions;
                reportArgs.ReportMethod = uiSettings.ReportMethod;

                // True only when the input came from isFromSuperChems and serviceConfig is false.
                reportArgs.IsFromSuperChems = isFromSuperChems && !serviceConfig;
                reportArgs.isAudit = Global.isAudit;
                reportArgs.projectLogo = Global.projectLogo;
                reportArgs.ProjAuthor = CustomAuthorString;
                reportArgs.ProjClient = CustomClientString;
                reportArgs.ProjSupervisor = CustomSupervisorString;
                reportArgs.DefaultProjAuthor = DefaultAuthorString;
                reportArgs.DefaultProjClient = DefaultClientString;
                reportArgs.DefaultProjSuper = DefaultSupervisorString;
                reportArgs.includeDerated = chkIncludeDerateCapacity.Checked;
                reportArgs.noShowSysAdeq = chkNoSysAdeq.Checked;
                reportArgs.noShowRelief = chkNoShowRelief.Checked;
                reportArgs.isService = Global.isService;

                reportArgs.IBankFullPath = Global.iBankPath;
                reportArgs.TBankFullPath = Global.tBankPath;

                // A null section sequence is replaced with the default before the report uses it.
                if (reportArgs.FixedOptions.ContentSectionSequenceSC == null)
                {
                    reportArgs.FixedOptions.ContentSectionSequenceSC = SectionNames.Default_SequenceSC;
                }

                reportArgs.PSFlowDiagName = global::Helpers.Global.PSDiagramName;
                reportArgs.PSFlowDiagOnlyName = global::Helpers.Global.PSDiagramNameOnly;
                reportArgs.PSFlowIsLandscape = global::Helpers.Global.PSIsLandscape;
                reportArgs.PSFlowOnlyIsLandscape = global::Helpers.Global.PSOnlyIsLandscape;

                reportArgs.PFDDiagName = global::Helpers.Global.PFDDiagramName;
                reportArgs.PFDDiagNameOnly = global::Helpers.Global.PFDDiagramNameOnly;
                reportArgs.PFDIsLandscape = global::Helpers.Global.PFDIsLandscape;
                reportArgs.PFDIsLandscapeOnly = global::Helpers.Global.PFDOnlyIsLandscape;
                   
                // ScKeyBased takes priority. For example, ReportMethod ScKeyBased|ScenarioBased
                // runs only RunScKeyBased. With none of the four flags set, no report runs.
                if (uiSettings.ReportMethod.HasFlag(ReportMethodEnum.ScKeyBased))
                {
                    RunScKeyBased(worker, e, uiSettings, reportArgs);
                }
                else if (uiSettings.ReportMethod.HasFlag(ReportMethodEnum.ScenarioBased) ||
                    uiSettings.ReportMethod.HasFlag(ReportMethodEnum.EquipmentBased) || uiSettings.ReportMethod.HasFlag(ReportMethodEnum.ModelBased))
                {
                    RunObjectBased(worker, e, uiSettings, reportArgs);
                }
            }
            catch (Exception ex2)
            {
                string error = ex2.Message;
                // The error is shown to the user. e.Result is left untouched, so the worker still
                // completes normally.
                Messenger.Error("Error: " + error);
            }

            // Queues an exit of the loop at idle priority and then runs the dispatcher, so work posted
            // to this thread's dispatcher during the report gets processed before the thread ends.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new Action(Dispatcher.ExitAllFrames));
            Dispatcher.Run();
            
        }
        #endregion
    }
}
