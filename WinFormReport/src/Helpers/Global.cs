/*
 * Holds process-wide settings for a report run in static fields, plus helpers used around them.
 * Other code fills the fields; ApplicationDone later reads isService, MakeioXpressReady,
 * GenerateAnalytics, inputFileFullPath, analyticsOutputFile and passedFileName to leave marker
 * files beside the input, remove the passed request files and clear the current project.
 * ReplaceUnit turns a bracketed unit tag in a column title into the current unit display, and
 * GetFilterTypeFromString maps filter codes to DLFilterType. The file helpers open, delete,
 * encrypt or decrypt files, and they log or ignore failures instead of throwing.
 */
using calnoVio.Base;
using calnoVio.Report.Model;
using calnoVio.ReportCommon;
using System;
using System.IO;
using Path = System.IO.Path;
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using WinFormReport.lanneTec;
using ioLayout;
using Helpers;



namespace WinFormReport.Helpers
{
    static class Global
    {

        /// <summary>
        /// When true and passedFileName is not empty, ApplicationDone deletes the passed file and
        /// its .config companion. When MakeioXpressReady is also false, it turns the .log beside
        /// the input into .result and .done files.
        /// </summary>
        public static bool isService = false; 

        public static string inputFile = "";
        public static string inputFileFullPath = "";

        public static string outputDir = "";
        public static string graphconfigFile = "";

        
        public static string iBankPath = "";
        public static string tBankPath = "";
        public static bool continueforUnPrepared = true;
        public static string passedFileName = "";

        public static bool isAudit = false;
        public static bool lanneTec = false;

        public static string auditFolder = "";

        public static bool recursiveAudit = false;

        public static string title = "";
        public static string PDFFile = "";

        public static bool projectLogo = false;

        public static bool MainFormLoaded = false;

        public static bool GenerateAnalytics = false; 
        public static bool MakeioXpressReady = false; 

        public static string analyticsOutputFile;
        public static string analyticsCancelFile;
        public static string ioXpressUsername;
        public static string ioXpressPassword;
        public static string ioXpressURL;
        public static bool ioXpressNotify;

        public static string LogFile;

        public static string filterText;
        public static string filterOperator;

        public static string ioXpressAnalyticsTitle;
        public static int ioXpressAnalyticsFolderID;

        public static bool Include09DeratedCapacity = false;

        public static string PFDFlowDiagramName { get; set; }
        public static string PFDFlowDiagramNameOnly { get; set; }

        public static ArrayList arrFiles;
        public static ArrayList arrProjectNames;
        public static ArrayList arrProjectIds;

        public static string ProductName { get; set; }

        public static frmSplash fSplash;

        public static ioLayout.ClsUI layout;

        public static string percentTolerance;

        public static ArrayList auditList;
        public class auditResult
        {
            public string filename { get; set; }
            public string result { get; set; }
            public bool isOK { get; set; }
        }

        /// <summary>
        /// The logger is named after Global, because GetCurrentMethod runs inside this class's
        /// static initializer.
        /// </summary>
        public static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Given "Rate [UNIT FlowRate]", takes the text between the first '[' and the first ']',
        /// removes "UNIT" and trims it to "FlowRate", then rebuilds the title around the current
        /// unit display. A title without both brackets comes back unchanged.
        /// </summary>
        public static string ReplaceUnit(string cTitle)
        {
            string cRes = cTitle;
            if (cRes.Contains("[") && cRes.Contains("]"))
            {
                int iStart = cRes.IndexOf("[");
                int iEnd = cRes.IndexOf("]");
                cRes = cRes.Substring(iStart + 1, iEnd - iStart - 1);
                cRes = cRes.Replace("UNIT", "");
                cRes = cRes.Trim();
                if (cRes == "FlowRate")
                {
                    cRes = calnoVio.Report.Tools.UnitHelper.GetCompositeUnitDisplay("Mass", "Time");
                    // Substring(0, iStart - 1) also drops the one character before '[', the space
                    // in "Rate [", so the result reads "Rate (mass/time display)".
                    cRes = string.Format("{0} ({1})", cTitle.Substring(0, iStart - 1), cRes);
                }
                else if (cRes == "Density")
                {
                    cRes = calnoVio.Report.Tools.UnitHelper.GetCurrentUnitDisplay(cRes);
                    cRes = string.Format("{0} ({1})", cTitle.Substring(0, iStart - 1), cRes);
                }
                else
                {
                    // Any other unit goes through GetCurrentUnitDisplay. If that throws, the
                    // original title is kept instead.
                    try
                    {
                        cRes = calnoVio.Report.Tools.UnitHelper.GetCurrentUnitDisplay(cRes);
                        cRes = string.Format("{0} ({1})", cTitle.Substring(0, iStart - 1), cRes);
                    }
                    catch(Exception me)
                    {
                        string x = me.Message;
                        cRes = cTitle;
                    }
                }
            }
            return cRes;
        }

        /// <summary>
        /// Strips square brackets and double quotes, so "[12]" gives 12. TryParse writes 0 to num
        /// when the rest is not an integer, so "[abc]" gives 0.
        /// </summary>
        public static int NumOnly(string str)
        {
            string s = str.Replace("[", "").Replace("]", "").Replace("\"", "");
            int num = 1;

            int.TryParse(s, out num);
            return num;
        }

        /// <summary>
        /// LT, LTE, EQ, GT, GTE and NOTEQ must match exactly in upper case. contains and
        /// notcontains match in any case, and any text containing "between" gives Between. Anything
        /// else yields Other.
        /// </summary>
        public static DLFilterType GetFilterTypeFromString(string filter)
        {
            if (filter == "LT") { return DLFilterType.LessThan; }
            if (filter == "LTE") { return DLFilterType.LessThanEqualsTo; }
            if (filter == "EQ") { return DLFilterType.Equals; }
            if (filter == "GT") { return DLFilterType.GreaterThan; }
            if (filter == "GTE") { return DLFilterType.GreaterThanEqualsTo; }
            if (filter.ToLower() == "contains") { return DLFilterType.Contains; }
            if (filter.ToLower() == "notcontains") { return DLFilterType.DoesNotContain; }
            if (filter == "NOTEQ") { return DLFilterType.NotEqualsTo; }
            if (filter.ToLower().Contains("between")) { return DLFilterType.Between; }

            return DLFilterType.Other;
        }

        internal static void writedebug(string msg)
        {
            return;
        }

        /// <summary>
        /// Runs at the end of a run. The marker-file block and each deletion are caught separately,
        /// so a failure there does not stop the later steps or the reset of ProjectHelper.Project.
        /// </summary>
        internal static void ApplicationDone()
        {

            try
            {
                if (isService && !MakeioXpressReady) 
                {
                    // The .log path is the input path with .cor swapped for .log, ignoring case.
                    // The global:: prefix is needed because inside this namespace Helpers.Global
                    // would resolve to this class.
                    string logfile = global::Helpers.Global.ReplaceString(inputFileFullPath, ".cor", ".log", StringComparison.OrdinalIgnoreCase);

                    if (File.Exists(logfile))
                    {
                        // Both copies overwrite any earlier .result or .done file. The .log is
                        // deleted only after both copies succeed.
                        File.Copy(logfile, global::Helpers.Global.ReplaceString(logfile, ".log", ".result", StringComparison.OrdinalIgnoreCase), true);
                        File.Copy(logfile, global::Helpers.Global.ReplaceString(logfile, ".log", ".done", StringComparison.OrdinalIgnoreCase), true);
                        File.Delete(logfile);
                    }
                }
                if (GenerateAnalytics)
                {
                    // The marker takes the analytics output's file name with .xlsx replaced by
                    // .done. It is placed in the input file's directory, not beside the output.
                    File.Create(Path.Combine(Path.GetDirectoryName(inputFileFullPath), Path.GetFileName(analyticsOutputFile)).Replace(".xlsx", ".done")); //placeholder file
                }
            }
            catch { }

            

            if (passedFileName != "" && isService)
            {
                try
                {
                    File.Delete(passedFileName);
                }
                catch { }
                try
                {
                    // Removes the .config companion of the passed .txt file. It has its own try so
                    // that it still runs when the first delete fails.
                    File.Delete(global::Helpers.Global.ReplaceString(passedFileName, ".txt", ".config", StringComparison.OrdinalIgnoreCase));
                }
                catch { }
            }

            ProjectHelper.Project = null;
        }

        /// <summary>Opens a report or folder with the program the system has for it.</summary>
        internal static void ShowFile(System.Windows.Forms.IWin32Window owner, string file)
        {
            if (!File.Exists(file) && !Directory.Exists(file))
            {
                Messenger.Warning(owner, string.Format("The file {0} does not exist!", file));
                return;
            }
            try
            {
                // Start failures are logged rather than raised, so the caller never sees an
                // exception from here.
                Process.Start(new ProcessStartInfo(file));
            }
            catch (Exception ex)
            {
                global::Helpers.Global.writeLog("Cannot open " + file, true, ex);
            }
        }

        /// <summary>
        /// Runs the report engine; a failure of the engine itself (the WPF pages cannot be made)
        /// comes back as its message, like the engine's own errors.
        /// </summary>
        internal static string RunWorker(Func<string> run)
        {
            try
            {
                return run();
            }
            catch (Exception ex)
            {
                global::Helpers.Global.writeLog("Error in report run", true, ex);
                // The full exception goes to the log, and only its message reaches the caller.
                return ex.Message;
            }
        }

        /// <summary>
        /// Tries the path as a file first and returns on success, otherwise as a directory.
        /// Directory.Delete without the recursive flag removes only empty folders, so a non-empty
        /// folder stays. That error is ignored, as are all others.
        /// </summary>
        public static void SafeDelete(string FolderOrFileToDelete)
        {
            try
            {
                //First test if it's a file
                if (File.Exists(FolderOrFileToDelete))
                {
                    File.Delete(FolderOrFileToDelete);
                    return;
                }
            }
            catch(Exception ex) 
            {
                var msg = ex.Message;
            }

            try
            {
                if (Directory.Exists(FolderOrFileToDelete))
                {
                    Directory.Delete(FolderOrFileToDelete);
                    return;
                }
            }
            catch { }

        }

        /// <summary>
        /// Runs ioXpressCommunicator.exe from this assembly's folder with -encrypt and the path,
        /// and blocks until it exits. If the tool is absent or cannot start, nothing happens, and
        /// the exit code is not checked.
        /// </summary>
        internal static void EncryptFile(string localfile)
        {
            string cmd = "ioXpressCommunicator.exe";
            try
            {
                var executinglocation = Assembly.GetExecutingAssembly().Location;
                executinglocation = Path.GetDirectoryName(executinglocation);
                if (!File.Exists(Path.Combine(executinglocation, cmd)))
                {
                    return;
                }

                Process p = new Process();
                p.StartInfo.FileName = Path.Combine(executinglocation, cmd);
                // Quoting the path keeps a path with spaces together as one argument.
                p.StartInfo.Arguments = string.Join(" ", new string[] { "-encrypt", "\"" + localfile + "\"" });
                p.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                p.Start();
                p.WaitForExit();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Launches the tool the same way with -decrypt, but reports the outcome. It returns true
        /// only when the tool exists, starts and exits with code 0.
        /// </summary>
        internal static bool DecryptFile(string localfile)
        {
            string cmd = "ioXpressCommunicator.exe";
            try
            {
                var executinglocation = Assembly.GetExecutingAssembly().Location;
                executinglocation = Path.GetDirectoryName(executinglocation);
                if (!File.Exists(Path.Combine(executinglocation, cmd)))
                {
                    return false;
                }

                Process p = new Process();
                p.StartInfo.FileName = Path.Combine(executinglocation, cmd);
                p.StartInfo.Arguments = string.Join(" ", new string[] { "-decrypt", "\"" + localfile + "\"" });
                p.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                p.Start();
                p.WaitForExit();

                if (p.ExitCode != 0)
                {
                    return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
