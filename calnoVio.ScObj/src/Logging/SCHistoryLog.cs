/*
 * Appends timestamped lines to a per-session log file in a "!log" folder beside the executing
 * assembly. Start sets the session's source file name and start time, which fix the log file name,
 * so calling it again switches to a new file.
 */
using System;
using System.IO;
using System.Reflection;

namespace calnoVio.ScObj.Logging
{
    public static class SCHistoryLog
    {
        private static DateTime StartTime { get; set; } = DateTime.Now;

        private static string CorFile { get; set; } = "Unknown";
        public static string FilePath()
        {
            string baseDir = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName;

            string logDir = Path.Combine(baseDir, "!log");
            if (!Directory.Exists(logDir))
            {
                Directory.CreateDirectory(logDir);
            }

            // The name joins StartTime and CorFile without its extension; before Start runs, these
            // are the class load time and "Unknown".
            return Path.Combine(logDir,
                string.Format("SCUI_History_{0}_{1}.log",
                    StartTime.ToString("yyyy-MM-ddTHHmmss"),
                    Path.GetFileNameWithoutExtension(CorFile)));
        }

        public static void Start(string fileName)
        {
            CorFile = fileName;
            StartTime = DateTime.Now;
        }

        public static void Append(string message)
        {
            string filePath = FilePath();
            // The first append to a new file writes a header with the session start time and the
            // loaded file.
            if (!File.Exists(filePath))
            {
                File.AppendAllText(filePath,
                    string.Format("\n{0} : {1}",
                        StartTime.ToString("yyyy-MM-dd HH:mm:ss"),
                        "Load File: " + CorFile));
            }

            File.AppendAllText(filePath,
                string.Format("\n{0} : {1}",
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                    message));
        }

        /// <summary>
        /// If the file cannot be read, the exception message is logged instead of its text.
        /// </summary>
        public static void AppendHistory(string file)
        {
            string content;
            try
            {
                content = File.ReadAllText(file);
            }
            catch (Exception ex)
            {
                content = "Cannot load .LIS file\n" + ex.Message;
            }
            Append(content);
        }
    }
}
