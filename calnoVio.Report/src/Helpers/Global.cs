/*
 * Holds process-wide static state for a report run and sends diagnostic text to two places.
 * Startup code sets fields such as inputFileFullPath, isService and passedFileName, and writeLog
 * reads them to choose a log file. That file sits beside the input, with .cor swapped for .log, or
 * is Error.log in the startup folder, and the same text also goes to a log4net logger. The
 * LogError overloads turn a model key into a display name through Model_Name_Dict before writing a
 * warning. applicationDone uses the same path rule to turn the log into .result and .done copies
 * in service mode, then removes the passed command and config files.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Windows;

// Added for log
using System.IO;
using System.Timers;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using System.Reflection;

namespace Helpers
{
    public static class Global
    {
        public static ArrayList xamlFiles;
        public static String PSDiagramName { get; set; }
        public static bool PSIsLandscape { get; set; }
        public static bool PSOnlyIsLandscape { get; set; }
        public static String PSDiagramNameOnly { get; set; }

        public static String PFDDiagramName { get; set; }
        public static bool PFDIsLandscape { get; set; }
        public static bool PFDOnlyIsLandscape { get; set; }
        public static String PFDDiagramNameOnly { get; set; }

        public static String FaultDiagramName { get; set; }
        public static bool FaultIsLandscape { get; set; }
        public static bool FaultOnlyIsLandscape { get; set; }
        public static String FaultDiagramNameOnly { get; set; }

        public static string strSelNumCompounds { get; set; }
        public static string strSelNumCompoundsMugf { get; set; }
        public static string strSelNumCompoundsM2p { get; set; }
        public static bool bLiftvsOp { get; set; }
        public static bool bLiftvsBackp { get; set; }

        /// <summary>
        /// Scans left to right, copying the text before each match and then newValue, and resumes
        /// after the match so matches never overlap. Example: ReplaceString("a.COR.cor", ".cor",
        /// ".log", OrdinalIgnoreCase) finds index 1 and appends "a" and ".log". It resumes at 5,
        /// finds 5 and appends "" and ".log", then appends the empty tail, giving "a.log.log".
        /// </summary>
        public static string ReplaceString(string str, string oldValue, string newValue, StringComparison comparison)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                int previousIndex = 0;
                int index = str.IndexOf(oldValue, comparison);
                while (index != -1)
                {
                    sb.Append(str.Substring(previousIndex, index - previousIndex));
                    sb.Append(newValue);
                    index += oldValue.Length;

                    previousIndex = index;
                    index = str.IndexOf(oldValue, index, comparison);
                }
                sb.Append(str.Substring(previousIndex));

                return sb.ToString();
            }
            catch
            {
                // Any exception, such as a null str or oldValue, returns the input unchanged, so
                // null stays null.
                return str;
            }
        }

        // Added for log
        public static bool isService = false;
        public static string inputFile = "";
        /// <summary>
        /// Empty until an input is known; writeLog and applicationDone derive the log path from it.
        /// </summary>
        public static string inputFileFullPath = "";
        public static string outputDir = "";
        public static string GraphconfigFile = "";
        public static string iBankPath = "";
        public static string tBankPath = "";
        public static bool continueforUnPrepared = true;
        /// <summary>
        /// In service mode applicationDone deletes this file and its .config sibling.
        /// </summary>
        public static string passedFileName = "";

        public static bool projectLogo = false;
        public static bool lanneTec = false;
        /// <summary>
        /// Set by writeLog for warnings once inputFileFullPath is set; nothing in this class clears
        /// it.
        /// </summary>
        public static bool bWarningEncountered = false;

        /// <summary>
        /// The static initializer runs inside Global, so DeclaringType is Global and the logger
        /// takes that type's name.
        /// </summary>
        public static readonly log4net.ILog log = log4net.LogManager.GetLogger
                (System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// An unmapped key leaves modelName null, so the raw key is used instead. Example: model
        /// "X", chart "C", scenario "S" logs "** Warning ** X Error in C in Scenario S", followed
        /// by the exception text.
        /// </summary>
        public static void LogError(string scName, string model, string strChartName, Exception ex)
        {
            var modelName = string.Empty;
            calnoVio.Report.Common.Constants.Model_Name_Dict.TryGetValue(model, out modelName);
            if (string.IsNullOrEmpty(modelName))
            {
                modelName = model;
            }

            string strErr = string.Format("{0} Error in {1} in Scenario {2}", modelName, strChartName, scName);

            writeLog(strErr, true, ex);
        }

        /// <summary>
        /// Logs the caller's message text as a warning, with no exception detail.
        /// </summary>
        public static void LogError(string scName, string model, string strChartName, string strErrorMsg)
        {
            var modelName = string.Empty;
            calnoVio.Report.Common.Constants.Model_Name_Dict.TryGetValue(model, out modelName);
            if (string.IsNullOrEmpty(modelName))
            {
                modelName = model;
            }

            string strErr = string.Format("{0} Error in {1} in Scenario {2}", modelName, strChartName, scName);

            writeLog(strErrorMsg, true);
        }

        /// <summary>
        /// Write messages to logfile
        /// </summary>
        /// <param name="text"></param>
        public static void writeLog(string text, bool bWarning = false, Exception ex = null)
        {
            // ---------------------------------------------
            // Direct messages to an external log file
            // ---------------------------------------------
            string logFile;
            if (!string.IsNullOrEmpty(Global.inputFileFullPath))
            {
                // The log sits next to the input, for example job.COR becomes job.log.
                logFile = ReplaceString(Global.inputFileFullPath, ".cor", ".log", StringComparison.OrdinalIgnoreCase);
            }
            else
            {
                logFile = Path.Combine(System.Windows.Forms.Application.StartupPath, "Error.log");
            }

            if (bWarning)
                text = "** Warning ** " + text;

            if (ex != null)
                text = text + Environment.NewLine + ex.ToString();

            try
            {
                // The file is opened in append mode and closed after each call, so it is not held
                // between calls. File errors are swallowed here, and the log4net call below still
                // runs.
                using (StreamWriter sw = new StreamWriter(logFile, true))
                {
                    try
                    {
                        sw.WriteLine(text);
                    }
                    catch
                    { }
                }
            }
            catch
            { }

            try
            {
                log.InfoFormat("{0}", text);
            }
            catch
            {}
            // This happens before/without command line input
            if (Global.inputFileFullPath != string.Empty)
            {
                // Warnings logged before an input file is set do not count. |= keeps a true value
                // true.
                Global.bWarningEncountered |= bWarning;
            }
        }

        // Added for log
        internal static void applicationDone()
        {
            // Copy the log file to a .done file and delete the log file
            try
            {
                if (isService)
                {
                    string logFile;
                    // Uses the same .cor-to-.log rule as writeLog, so it finds the file writeLog
                    // appended to.
                    logFile = ReplaceString(Global.inputFileFullPath, ".cor", ".log", StringComparison.OrdinalIgnoreCase);
                    if (File.Exists(logFile))
                    {
                        // File.Copy without overwrite throws if a .result or .done target already
                        // exists, and the outer catch then skips the second copy and the delete.
                        File.Copy(logFile, ReplaceString(logFile, ".log", ".result", StringComparison.OrdinalIgnoreCase));
                        File.Copy(logFile, ReplaceString(logFile, ".log", ".done", StringComparison.OrdinalIgnoreCase));
                        File.Delete(logFile);
                    }
                }
            }
            catch
            { }
            // Clean up command input and config file in a service environment
            if ((passedFileName != "") && isService)
            {
                // Each delete has its own try, so a failure on the command file still lets the
                // config file be removed.
                try
                {
                    File.Delete(passedFileName);
                }
                catch
                { }
                try
                {
                    // The config path is the passed name with .txt swapped for .config, for
                    // example run.txt becomes run.config.
                    File.Delete(ReplaceString(passedFileName, ".txt", ".config", StringComparison.OrdinalIgnoreCase));
                }
                catch
                { }
            }
        }
    }
}
