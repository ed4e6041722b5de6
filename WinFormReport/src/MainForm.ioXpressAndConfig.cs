/*
 * Connects the report form to outside processes and to a saved settings file. It enables or
 * disables the flow-diagram checkboxes depending on whether a drawing exists for the selected
 * item. It passes a log file to a communicator executable that sits beside this assembly. To build
 * and check one report, it writes request files, launches this same executable twice with
 * command-line switches, and reads back the log those runs leave behind. It also restores
 * checkbox, global and per-tab graph settings from a config file, and switches output to PDF when
 * user sections are present. Each child process is waited on, so the caller blocks until that
 * child exits.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Diagnostics;
using calnoVio.ReportCommon;
using calnoVio.Report.Reports.ReliefDevices;
using WinFormReport.Helpers;

namespace WinFormReport
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Sets the two flow-diagram checkboxes from whether a drawing exists for strSelectedItem.
        /// When no drawing exists, both boxes are also unchecked, so a checked state loaded earlier
        /// (for example by LoadConfig) does not survive without a drawing behind it.
        /// </summary>
        public void CheckPFDExists()
        {
            PFDFlowDiagramHelper pfdhelper = new PFDFlowDiagramHelper();

            if (pfdhelper.CheckPFDFlowDrawingExists(strSelectedItem))
            {
                // The full-report diagram box is enabled only while the full report is selected.
                // The page-only box is enabled whenever a drawing exists.
                if (chkFull.Checked)
                    chkPFDFlowDiag.Enabled = true;

                chkPFDFlowDiagPageOnly.Enabled = true;
            }
            else
            {
                chkPFDFlowDiag.Enabled = false;
                chkPFDFlowDiag.Checked = false;
                chkPFDFlowDiagPageOnly.Enabled = false;
                chkPFDFlowDiagPageOnly.Checked = false;
            }
        }

        /// <summary>
        /// Wraps a value in double quotes so it reaches the child process as one argument,
        /// following the usual Windows command-line parsing rules. A null value becomes an empty
        /// quoted argument.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            // Each quote gets a backslash, and any backslashes just before it are doubled. For
            // example a"b becomes a\"b, and x\" becomes x\\\".
            string escaped = Regex.Replace(value ?? "", @"(\\*)""", @"$1$1\""");
            // Trailing backslashes are doubled so they do not escape the closing quote that is
            // added next. For example c:\dir\ becomes "c:\dir\\".
            escaped = Regex.Replace(escaped, @"(\\+)$", @"$1$1");
            return "\"" + escaped + "\"";
        }

        /// <summary>
        /// Returns without doing anything if either the log file or the communicator executable is
        /// missing. Otherwise it runs the communicator with the stored credentials and URL, and
        /// waits for it to finish.
        /// </summary>
        void SendPSELogFile(string logfile)
        {
            if (!File.Exists(logfile))
                return;

            string fileName = "ioXpressCommunicator.exe";
            try
            {
                // The communicator is looked up in the folder of the running assembly, not in the
                // current working directory.
                string strExeFilePath = Assembly.GetExecutingAssembly().Location;

                strExeFilePath = System.IO.Path.GetDirectoryName(strExeFilePath);

                if (!File.Exists(Path.Combine(strExeFilePath, fileName)))
                    return;

                Process communicatorProcess = new Process();
                communicatorProcess.StartInfo.FileName = Path.Combine(strExeFilePath, fileName);
                // Argument order is switch, user name, password, URL, then the log path.
                communicatorProcess.StartInfo.Arguments = string.Join(" ", new string[] { "-sendpselogfile", QuoteArgument(Global.ioXpressUsername), QuoteArgument(Global.ioXpressPassword), QuoteArgument(Global.ioXpressURL), "\"" + logfile + "\"" });
                communicatorProcess.StartInfo.WindowStyle = ProcessWindowStyle.Normal;

                communicatorProcess.Start();
                communicatorProcess.WaitForExit();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds and checks one report in child processes, then reports each log line through
        /// AddMessage. It returns false only when a log line contains "error is". The child runs
        /// talk to this method only through the files written here and the done and log files they
        /// leave.
        /// </summary>
        private bool CreateTextFileAndLaunchioReport(string corFile, string DisplayName)
        {
            bool isSuccessful = true;

            // The request file, .cors file and log file all go in the folder given by
            // calnoVio.Base.Path.GetFolder() and use the base name of corFile. The done file
            // instead sits next to corFile itself.
            string targetFile = Path.Combine(calnoVio.Base.Path.GetFolder(), Path.GetFileNameWithoutExtension(corFile) + ".ioxpress");

            string corsfile = global::Helpers.Global.ReplaceString(targetFile, ".ioxpress", ".cors", StringComparison.OrdinalIgnoreCase);
            string donefile = global::Helpers.Global.ReplaceString(corFile, ".cor", ".done", StringComparison.OrdinalIgnoreCase);
            string logfile = Path.Combine(calnoVio.Base.Path.GetFolder(), Path.GetFileNameWithoutExtension(corFile) + ".log");

            // The file is opened in append mode, so if an older copy was not cleaned up, the new
            // lines are added after the old ones rather than replacing them.
            using (System.IO.StreamWriter file = new System.IO.StreamWriter(corsfile, true))
            {
                file.WriteLine(donefile);
                file.WriteLine(corFile);
            }

            // The child run depends on this line order: cor path, log path, then the two bank
            // paths.
            using (System.IO.StreamWriter file = new System.IO.StreamWriter(targetFile, true))
            {
                file.WriteLine(corFile);
                file.WriteLine(logfile);
                file.WriteLine(Global.iBankPath);
                file.WriteLine(Global.tBankPath);
            }

            // launch ioXpress to build final report
            Process buildProcess = new Process();
            // Relaunches the current executable. When running under the .vshost host process, the
            // plain executable name is used instead.
            buildProcess.StartInfo.FileName = Process.GetCurrentProcess().MainModule.FileName;
            if (buildProcess.StartInfo.FileName.EndsWith("WinFormReport.vshost.exe"))
            {
                buildProcess.StartInfo.FileName = buildProcess.StartInfo.FileName.Replace("WinFormReport.vshost.exe", "WinFormReport.exe");
            }
            // The path is quoted once here and reused for both launches; the quotes are stripped
            // again before the delete at the end.
            targetFile = "\"" + targetFile + "\"";
            buildProcess.StartInfo.Arguments = string.Join(" ", new string[] { "-ioxonefile", targetFile });

            // The check run must not start until the build run has exited, so each launch waits
            // for its child.
            buildProcess.Start();
            buildProcess.WaitForExit();

            // launch ioXpress check of the same file
            Process proccessIOCheckView = new Process();
            proccessIOCheckView.StartInfo.FileName = Process.GetCurrentProcess().MainModule.FileName;
            if (proccessIOCheckView.StartInfo.FileName.EndsWith("WinFormReport.vshost.exe"))
            {
                proccessIOCheckView.StartInfo.FileName = proccessIOCheckView.StartInfo.FileName.Replace("WinFormReport.vshost.exe", "WinFormReport.exe");
            }
            proccessIOCheckView.StartInfo.Arguments = string.Join(" ", new string[] { "-ioxcheckonefile", targetFile });

            proccessIOCheckView.Start();
            proccessIOCheckView.WaitForExit();

            // The log is read, and the temporary files deleted, only when the done file exists. If
            // it is missing, all the files are left in place.
            if (File.Exists(donefile))// done file exists, so check the log
            {
                if (File.Exists(logfile))
                {
                    string[] lines = System.IO.File.ReadAllLines(logfile);
                    StringBuilder sbLog = new StringBuilder();
                    foreach (string s in lines)
                    {
                        // Lines starting with "Checking" are dropped from both the output and the
                        // messages.
                        if (!s.StartsWith("Checking")) // ignore redudant strings
                        {

                            // A line is skipped if its lowercase text already appears anywhere in
                            // the text collected so far. This removes repeated lines, and also
                            // lines that are substrings of earlier output.
                            if (!sbLog.ToString().ToLower().Contains(s.ToLower()))
                                if (s.ToLower().Contains("is \"ioxpress ready\""))
                                {
                                    // A ready line from the log is replaced with a message that
                                    // uses DisplayName.
                                    sbLog.AppendLine(string.Format("{0} is \"ioXpress Ready\"", DisplayName));
                                    AddMessage(string.Format("{0} is \"ioXpress Ready\"", DisplayName));
                                }
                                else if (s.ToLower().Contains("error is"))
                                {
                                    // Any line containing "error is" is shown as a warning
                                    // instead, and makes the method return false.
                                    sbLog.AppendLine(string.Format("[Warning] {0} is not \"ioXpress Ready\"", DisplayName));
                                    AddMessage(string.Format("[Warning] {0} is not \"ioXpress Ready\"", DisplayName));
                                    isSuccessful = false;
                                }
                                else
                                {
                                    sbLog.AppendLine(s);
                                    AddMessage(s);
                                }
                        }
                    }
                    
                    Global.SafeDelete(logfile);
                }
                Global.SafeDelete(donefile);
                Global.SafeDelete(corsfile);
                // Trim removes the quotes added for the command line, so the real path is deleted.
                Global.SafeDelete(targetFile.Trim('"'));
            }

            return isSuccessful;
        }

        private void setBanks()
        {
        }

        /// <summary>
        /// Restores form state from a text file. The first non-empty line holds pipe-separated
        /// flags: fields 0 to 4 are required, and fields 5 to 18 are read only when present. Every
        /// later line has the form tag-options, which selects the radio button with that tag and
        /// applies the options as its graph setting.
        /// </summary>
        private void LoadConfig(string configFile)
        {
            if (string.IsNullOrEmpty(configFile))
                return;

            // The key-based option is selected even when the file does not exist.
            rbtnScKeyBased.Checked = true;

            ArrayList tags = new ArrayList();
            ArrayList reportingOptions = new ArrayList();

            ArrayList groups = new ArrayList();
            groups.Add(groupBox8);
            groups.Add(groupBox9);
            groups.Add(groupBox7);
            groups.Add(groupBox10);
            groups.Add(groupBox11);


            // Acts as a first-line flag: only the first non-empty line is parsed as flags, and
            // every line after it as a tag entry.
            bool isVerison12 = true;


            if (File.Exists(configFile))
            {
                foreach (string line in File.ReadAllLines(configFile))
                {
                    if (line != "")
                    {
                        if (isVerison12)
                        {
                            string[] lineArray = line.Split('|');

                            // A flag is true only when its text equals "true", ignoring case. Any
                            // other text, such as "1" or "yes", gives false.
                            chkFull.Checked = lineArray.GetValue(0).ToString().ToLower() == "true";
                            chkPID.Checked = lineArray.GetValue(1).ToString().ToLower() == "true";
                            chkOverpressure.Checked = lineArray.GetValue(2).ToString().ToLower() == "true";
                            chkSpecSheet.Checked = lineArray.GetValue(3).ToString().ToLower() == "true";
                            Global.continueforUnPrepared = lineArray.GetValue(4).ToString().ToLower() == "true";
                            // These length checks let shorter lines from older files still load,
                            // leaving the missing settings unchanged.
                            if (lineArray.Length > 5)
                            {
                                Global.percentTolerance = lineArray.GetValue(5).ToString();
                            }

                            if (lineArray.Length > 6)
                            {
                                Global.Include09DeratedCapacity = lineArray.GetValue(6).ToString().ToLower() == "true";
                            }

                            if (lineArray.Length > 7)
                            {
                                chkSpecSheetExcel.Checked = lineArray.GetValue(7).ToString().ToLower() == "true";
                            }

                            if (lineArray.Length > 8)
                            {
                                chkVisioPageOnly.Checked = lineArray.GetValue(8).ToString().ToLower() == "true";
                            }
                            if (lineArray.Length > 9)
                            {
                                chkPSFlowDiagPageOnly.Checked = lineArray.GetValue(9).ToString().ToLower() == "true";
                            }
                            if (lineArray.Length > 10)
                            {
                                chkFullwithSpecSheet.Checked = lineArray.GetValue(10).ToString().ToLower() == "true";
                            }

                            if (lineArray.Length > 11)
                            {
                                chkPSFlowDiag.Checked = lineArray.GetValue(11).ToString().ToLower() == "true";
                            }

                            if (lineArray.Length > 12)
                            {
                                global::Helpers.Global.PSIsLandscape = lineArray.GetValue(12).ToString().ToLower() == "true";
                            }

                            if (lineArray.Length > 13)
                            {
                                chkPFDFlowDiag.Checked = lineArray.GetValue(13).ToString().ToLower() == "true";
                            }

                            if (lineArray.Length > 14)
                            {
                                global::Helpers.Global.PFDIsLandscape = lineArray.GetValue(14).ToString().ToLower() == "true";
                            }

                            if (lineArray.Length > 15)
                            {
                                chkIncludeFaultTree.Checked = lineArray.GetValue(15).ToString().ToLower() == "true";
                            }

                            if (lineArray.Length > 16)
                            {
                                global::Helpers.Global.PSOnlyIsLandscape = lineArray.GetValue(16).ToString().ToLower() == "true";
                            }
                            if (lineArray.Length > 17)
                            {
                                chkPFDFlowDiagPageOnly.Checked = lineArray.GetValue(17).ToString().ToLower() == "true";
                            }

                            if (lineArray.Length > 18)
                            {
                                global::Helpers.Global.PFDOnlyIsLandscape = lineArray.GetValue(18).ToString().ToLower() == "true";
                            }
                            isVerison12 = false;
                        }
                        else
                        {
                            // Example: "12-1|4|16" splits into tag 12 and options 1, 4 and 16,
                            // which are ORed into 21. Option parts that are not numbers are
                            // ignored, but a tag that is not a number makes int.Parse throw. Lines
                            // that do not split into exactly two parts are skipped.
                            string[] lineArray = line.Split('-');
                            if (lineArray.Length == 2)
                            {
                                tags.Add(int.Parse(lineArray.GetValue(0).ToString()));
                                string[] reportOptionArray = lineArray.GetValue(1).ToString().Split('|');
                                ulong reportOption = 0;
                                foreach (string s in reportOptionArray)
                                {
                                    ulong option;
                                    if (ulong.TryParse(s.ToString(), out option))
                                    {
                                        reportOption = reportOption | option;
                                    }
                                }
                                reportingOptions.Add(reportOption);
                            }
                        }
                    }
                }
            }

            // Copies the boxed values into an array that lines up with tags by index.
            ulong[] options = new ulong[reportingOptions.Count];
            for (int i = 0; i < reportingOptions.Count; i++)
            {
                ulong option;
                if (ulong.TryParse(reportingOptions[i].ToString(), out option))
                {
                    options[i] = option;
                }
            }

            FixedReportOptions reportOptions = new FixedReportOptions();
            foreach (GroupBox groupBox in groups)
            {
                foreach (Control ctrl in groupBox.Controls)
                {
                    // Tag values are compared with Equals, so a control's Tag must be a boxed int
                    // with the same value to match. If a tag appears more than once, IndexOf
                    // returns the options of its first occurrence.
                    if (ctrl is RadioButton && tags.Contains(((RadioButton)ctrl).Tag))
                    {
                        // The radio button's grandparent is assumed to be a TabPage. Unchecking
                        // and then re-checking makes its CheckedChanged event fire even if it was
                        // already checked.
                        tabModels.SelectedTab = (TabPage)((RadioButton)ctrl).Parent.Parent;
                        ((RadioButton)ctrl).Checked = false;
                        ((RadioButton)ctrl).Checked = true;
                        // The graph control receives the options first and then the index, and the
                        // tab's option is saved only after that. The last matching button
                        // processed becomes currentRadioButton.
                        reportOptions.GraphOptions[(int)((RadioButton)ctrl).Tag] = options[tags.IndexOf(((RadioButton)ctrl).Tag)];
                        graphSettingControl.SetReportOptions(reportOptions);
                        graphSettingControl.SetIndex((int)((RadioButton)ctrl).Tag);
                        tabModels.SelectedTab = (TabPage)((RadioButton)ctrl).Parent.Parent;
                        SaveGraphicOptionForTab(ctrl);
                        currentRadioButton = (RadioButton)ctrl;
                    }
                }
            }

        }

        /// <summary>
        /// When a user section exists while XPS is selected, the user is warned, output is switched
        /// to PDF, and the XPS box is disabled.
        /// </summary>
        void userSectionsControl1_UserSectionsChanged(bool hasUserSection)
        {
            if (hasUserSection && chkXps.Checked)
            {
                Messenger.Show("Only PDF format supports User-defined sections. XPS format will be disabled!\nOutput will be changed to PDF only.", "Output Format Changed to PDF only", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
                chkXps.Checked = false;
                chkPdf.Checked = true;
                chkXps.Enabled = false;
            }
            // XPS is enabled again as soon as no user section remains.
            if (!hasUserSection) { chkXps.Enabled = true; }
        }
    }
}
