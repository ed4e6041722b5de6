using calnoVio.Base;
using calnoVio.DBObj;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Path = System.IO.Path;
using calnoVio.ScObj.Attributes;

namespace calnoVio.ScObj
{
    /// <summary>
    /// Converts between DateTime and the numeric date and time formats stored in the database, and
    /// writes the scenario time stamp entries.
    /// </summary>
    public static class EntryHelper
    {
        #region Comvert functions DateTime<->ScDate

        /// <summary>
        /// Returns whole days counted from 1 January 1900, plus 2. For example, 1900-01-01 gives 2
        /// and 1900-01-03 gives 4. Any part of a day is dropped because TimeSpan.Days truncates.
        /// </summary>
        public static int ToScDate(DateTime dt)
        {
            var d1900 = new DateTime(1900, 1, 1);
            var days = (dt - d1900).Days;
            return days + 2;
        }

        /// <summary>
        /// Reads val as seconds since 1970-01-01 UTC. The epoch is first shifted to local time, so
        /// the result is a local DateTime.
        /// </summary>
        public static DateTime FromScDate(double val)
        {
            DateTime Norway = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
            return Norway.AddSeconds(val);
        }


        /// <summary>
        /// This is the inverse of FromScDate. It gives seconds, including fractions, from the
        /// local-time 1970 epoch to dt.
        /// </summary>
        public static double ToScTimeStamp(DateTime dt)
        {
            DateTime Norway = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
            var ts = dt - Norway;
            return ts.TotalSeconds;

        }

        public static string DateTimeToString(DateTime dt)
        {
            return dt.ToString("hh:mm:ss tt, ddd MMM dd yyyy");
        }

        #endregion

        #region Time Stamp

        public static void SetInputTimeStamp(string scName, string key)
        {
            // The entry name follows the input layout "<scenario>.scenario.<key>.i.TimeStamp".
            var entry = $"{scName}.scenario.{key}.i.TimeStamp";
            var dt = DateTime.Now;
            var days = ToScTimeStamp(dt);
            SuperHelper.Db.SetVarEntry(entry, days, $"Last Specified: {dt:hh:mm:ss tt, ddd MMM dd yyyy}");
        }

        /// <summary>
        /// Always stamps the inputs as last specified now. When haveChanged is true it also resets
        /// the output stamp to 0, marked "*".
        /// </summary>
        public static void SetTimeStamps(string scName, string key, bool haveChanged)
        {
            DBManager db = SuperHelper.Db;
            var baseName = $"{scName}.scenario.{key}.";

            var entry = baseName + "i.TimeStamp";
            var dt = DateTime.Now;
            var days = ToScTimeStamp(dt);
            db.SetVarEntry(entry, days, $"Last Specified: {dt:hh:mm:ss tt, ddd MMM dd yyyy}");

            if (haveChanged)
            {
                entry = baseName + "o.TimeStamp";
                db.SetVarEntry(entry, 0, "*");
            }
        }

        #endregion

        #region Default init

        /// <summary>
        /// Each default from the file is written under name plus that default's entry suffix.
        /// </summary>
        public static void SetFromFile(string name, string filePath)
        {
            var lst = GetDefaultList(filePath);

            foreach (var tpl in lst)
            {
                var entry = name + tpl.Item1;
                SuperHelper.Db.SetVarEntry(entry, tpl.Item2, tpl.Item3);
            }
        }

        private static string _bin_path;
        /// <summary>
        /// Resolved once from the folder of this assembly, so relative default file paths do not
        /// depend on the working directory.
        /// </summary>
        private static string bin_Path
        {
            get
            {
                if (_bin_path == null)
                {
                    _bin_path = Path.GetDirectoryName(typeof(EntryHelper).Assembly.Location);
                }
                return _bin_path;
            }
        }

        /// <summary>
        /// Caches parsed defaults per filePath, so each file is read only once per process.
        /// </summary>
        static Dictionary<string, List<Tuple<string, double, string>>> default_Dict = new Dictionary<string, List<Tuple<string, double, string>>>();
        private static List<Tuple<string, double, string>> GetDefaultList(string filePath)
        {
            List<Tuple<string, double, string>> lst;
            if (default_Dict.TryGetValue(filePath, out lst))
            {
                return lst;
            }

            lst = new List<Tuple<string, double, string>>();
            // The list is cached before the file is read.
            default_Dict.Add(filePath, lst);

            using (FileStream fs = new FileStream(Path.Combine(bin_Path, filePath), FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (StreamReader sr = new StreamReader(fs))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        string trimedLine = line.Trim();
                        // "[END]" stops reading, and any lines after it are ignored. Blank lines
                        // and lines starting with '#' are skipped.
                        if (trimedLine == "[END]")
                            break;
                        if (trimedLine == "" || trimedLine[0] == '#')
                            continue;

                        // A data line must have exactly three tab-separated fields: entry, value
                        // and description.
                        string[] words = line.Split('\t');
                        if (words.Length != 3)
                            throw new ApplicationException("Find strange line: " + line);

                        string entry = words[0];
                        // Keeps the text from the first '.' onward, including the dot. For
                        // example, "X.a.b" becomes ".a.b". An entry with no dot makes Substring
                        // throw.
                        entry = entry.Substring(entry.IndexOf('.'));
                        // Parsed with the current culture's number format.
                        double val = double.Parse(words[1]);
                        string doco = words[2];

                        lst.Add(new Tuple<string, double, string>(entry, val, doco));
                    }
                }
            }

            return lst;
        }
        #endregion


    }
}
