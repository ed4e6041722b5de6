/*
 * Keeps a plain-text list of paths, one per line, in FileTracker.txt inside the folder from
 * calnoVio.Base.Path.GetFolder. AddFile asks CheckFileExists first and appends only unlisted
 * paths. RemoveFile and RemoveAllFiles rewrite the list into a temporary file, then swap it in for
 * the tracker file. GetNumInstances separately counts running processes whose names contain
 * "WinFormReport".
 */
using calnoVio.Base;
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;


namespace WinFormReport
{
    public class FileTracker
    {
        private string trackerFile;

        /// <summary>
        /// Only the tracker path is fixed here; the folder itself is created later, by
        /// CheckFileExists.
        /// </summary>
        internal FileTracker()
        {
            string sFileDir = calnoVio.Base.Path.GetFolder();
            trackerFile = System.IO.Path.Combine(sFileDir, "FileTracker.txt");
        }

        public bool AddFile(string strFileToAdd)
        {
            // The lookup must come before the write because CheckFileExists also creates the
            // folder, and AppendText creates a missing file but not a missing directory.
            bool fileExists = CheckFileExists(strFileToAdd);

            if (!fileExists)
            {
                using (System.IO.StreamWriter writer = System.IO.File.AppendText(trackerFile))
                {
                    writer.WriteLine(strFileToAdd);

                    writer.Close();
                }
            }

            // True means the path was already listed and nothing was written.
            return fileExists;
        }

        public bool RemoveFile(string strFileToRemove)
        {
            bool removed = false;
            string tempFile = System.IO.Path.GetTempFileName();
            using (StreamReader reader = new StreamReader(trackerFile))
            using (StreamWriter writer = new StreamWriter(tempFile))
            {
                string line;
                // Only lines exactly equal to the argument are dropped, so every duplicate goes; a
                // missing tracker file makes the reader throw to the caller.
                while ((line = reader.ReadLine()) != null)
                {
                    if (line != strFileToRemove)
                    {
                        writer.WriteLine(line);
                    }
                }
            }
            // The old file is deleted first because File.Move throws when the destination exists.
            System.IO.File.Delete(trackerFile);
            File.Move(tempFile, trackerFile);
            return removed;
        }

        public void RemoveAllFiles()
        {
            string tempFile = System.IO.Path.GetTempFileName();
            try
            {
                // Opening the reader checks that the tracker exists; the empty block leaves the
                // temp file empty, so the swap clears the list, and any failure is swallowed.
                using (StreamReader reader = new StreamReader(trackerFile))
                using (StreamWriter writer = new StreamWriter(tempFile))
                { }
                System.IO.File.Delete(trackerFile);
                File.Move(tempFile, trackerFile);
            }
            catch (Exception) { }
        }

        public int GetNumInstances()
        {
            int numInstances = 0;
            Process[] processes = Process.GetProcesses();
            foreach (Process p in processes)
            {
                // A substring match, so any process whose name contains "WinFormReport", this one
                // included, is counted; one that ended during the scan has no name to read and is no running copy.
                try { if (p.ProcessName.Contains("WinFormReport")) numInstances++; }
                catch (InvalidOperationException) { }
            }
            return numInstances;
        }

        public bool CheckFileExists(string strFileToCheck)
        {
            bool fileExists = false;
            string strLine;
            string sFileDir = calnoVio.Base.Path.GetFolder();
            if (!System.IO.Directory.Exists(sFileDir))
                System.IO.Directory.CreateDirectory(sFileDir);

            try
            {
                // A missing or unreadable tracker file lands in the catch and counts as not
                // listed.
                System.IO.StreamReader objReader = new System.IO.StreamReader(trackerFile);
                while ((strLine = objReader.ReadLine()) != null)
                {
                    // Case-sensitive, culture-aware whole-line comparison; scanning continues
                    // after a match.
                    if (string.Compare(strLine, strFileToCheck) == 0)
                    {
                        fileExists = true;
                    }
                }
                objReader.Close();
            }
            catch (Exception)
            {
                fileExists = false;
            }
            return fileExists;
        }
    }
}
