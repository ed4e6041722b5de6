/*
 * Loads pair parameter records from a text file and picks the record whose pressure range best
 * fits a given pressure. BipsManager reads only the lines between a "START" and an "END" marker,
 * parses each matching line into a Bips and groups the records in a dictionary keyed by the two
 * component IDs. Find then searches the given pair order and the swapped order, and reports which
 * order won. LoadDisk or LoadWorker must run before Find, or Find returns null.
 */
using calnoVio.Base;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace calnoVio.Databanks
{
    /// <summary>
    /// One parsed data line; of its numbers, only P1 and P2 are read by this file's code, as the
    /// two ends of a pressure range in either order.
    /// </summary>
    public class Bips
    {
        public int Cid0 { get; set; }
        public int Cid1 { get; set; }
        public double T1 { get; set; }
        public double T2 { get; set; }
        public double P1 { get; set; }
        public double P2 { get; set; }
        public double Kij { get; set; }
        public double Lij { get; set; }
        public string Ref { get; set; }
    }

    public class BipsManager
    {
        /// <summary>
        /// Nine groups: two unsigned integer IDs, then six numeric fields made of digits, signs,
        /// exponent letters and dots, then the rest of the line, which becomes Ref after trimming.
        /// A line that does not match is skipped without notice.
        /// </summary>
        private const string RegPattern = @"^\s*(\d+)\s*(\d+)\s*([0-9Ee+-.]+)\s*([0-9Ee+-.]+)\s*([0-9Ee+-.]+)\s*([0-9Ee+-.]+)\s*([0-9Ee+-.]+)\s*([0-9Ee+-.]+)\s*(.*)$";
        private string fileFull;

        /// <summary>
        /// Key is "cid0$cid1" in file order, e.g. IDs 12 and 34 give "12$34"; each list keeps every
        /// record for that ordered pair in reading order.
        /// </summary>
        private Dictionary<string, List<Bips>> dict = new Dictionary<string, List<Bips>>();

        public BipsManager()
        {
            // The path comes from LatestVersion().BipsPath; nothing is read until LoadDisk is
            // called.
            fileFull = calnoVio.Base.Path.LatestVersion().BipsPath;
        }

        public BipsManager(string bipsFull)
        {
            fileFull = bipsFull;
        }

        public void LoadDisk()
        {
            // A missing file is not an error: the dictionary stays as it is, and Find returns null
            // for pairs that were never loaded.
            if (!File.Exists(fileFull)) return;

            using (FileStream f = new FileStream(fileFull, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                LoadWorker(f);
            }
        }

        /// <summary>
        /// Records are appended to the existing dictionary, so loading twice duplicates every
        /// entry. Disposing the reader also closes the stream passed in.
        /// </summary>
        public void LoadWorker(Stream stream)
        {
            using (StreamReader sr = new StreamReader(stream))
            {
                string s;
                bool started = false;

                while ((s = sr.ReadLine()) != null)
                {
                    s = s.Trim();
                    
                    // Lines are trimmed first, so markers may carry surrounding whitespace; every
                    // line before the first "START" is ignored.
                    if (s == "\"START\"")
                    {
                        started = true;
                        continue;
                    }

                    // "END" stops reading at once, even when it comes before any "START"; without
                    // an "END", reading runs to the end of the stream.
                    if (s == "\"END\"") return;

                    if (started)
                    {
                        Match m = Regex.Match(s, RegPattern);

                        if (m.Success)
                        {
                            Bips rec = new Bips();

                            rec.Cid0 = int.Parse(m.Groups[1].Value);
                            rec.Cid1 = int.Parse(m.Groups[2].Value);
                            // InvariantCulture makes the dot the decimal separator on any machine
                            // locale; matched text that is still not a valid number makes Parse
                            // throw, which aborts the load.
                            rec.T1 = double.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture);
                            rec.T2 = double.Parse(m.Groups[4].Value, CultureInfo.InvariantCulture);
                            rec.P1 = double.Parse(m.Groups[5].Value, CultureInfo.InvariantCulture);
                            rec.P2 = double.Parse(m.Groups[6].Value, CultureInfo.InvariantCulture);
                            rec.Kij = double.Parse(m.Groups[7].Value, CultureInfo.InvariantCulture);
                            rec.Lij = double.Parse(m.Groups[8].Value, CultureInfo.InvariantCulture);
                            rec.Ref = m.Groups[9].Value.Trim();

                            string key = string.Format("{0}${1}", rec.Cid0, rec.Cid1);

                            List<Bips> l;
                            if (!dict.TryGetValue(key, out l))
                            {
                                l = new List<Bips>();
                                dict.Add(key, l);
                            }

                            l.Add(rec);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the record whose pressure range lies nearest press, searching the ordered key
        /// first and the swapped key second; sameOrder is false only when the swapped pair supplied
        /// the result, and the result is null when neither key exists.
        /// </summary>
        public Bips Find(int cid0, int cid1, double press, out bool sameOrder)
        {
            sameOrder = true;
            List<Bips> l;
            double sdMin = double.MaxValue;
            Bips rec = null;
            string key;
            int k = -1;

            // 先按原来的次序查询，再用对换的次序查询，取压力最接近的

            key = string.Format("{0}${1}", cid0, cid1);

            if (dict.TryGetValue(key, out l))
            {
                for (int i = 0; i < l.Count; i++)
                {
                    Bips item = l[i];

                    // This is the distance from press to the range, so it is 0 when press lies
                    // within it. For P1=1, P2=5 and press=7: 7-5 = 2.
                    double sd = RangeDistance(item, press);

                    // Strict < keeps the earliest of equally near records.
                    if (sd < sdMin)
                    {
                        sdMin = sd;
                        k = i;
                    }
                }

                if (k >= 0) rec = l[k];
            }

            // 对换顺序找

            key = string.Format("{0}${1}", cid1, cid0);
            // sdMin carries over from the first search, so a swapped-order record wins only when
            // it is strictly nearer. Example: an ordered range of 1..5 and a swapped range of
            // 6..10 with press 7 give distances 2 and 0, so the swapped record is returned with
            // sameOrder false.
            k = -1;

            if (dict.TryGetValue(key, out l))
            {
                for (int i = 0; i < l.Count; i++)
                {
                    Bips item = l[i];

                    double sd = RangeDistance(item, press);

                    if (sd < sdMin)
                    {
                        sdMin = sd;
                        k = i;
                    }
                }

                if (k >= 0)
                {
                    rec = l[k];
                    sameOrder = false;
                }
            }

            return rec;
        }

        /// <summary>
        /// Min and Max accept P1 and P2 in either order, e.g. P1=5, P2=1 and press=0 give lo=1 and
        /// a distance of 1.
        /// </summary>
        private static double RangeDistance(Bips item, double press)
        {
            double lo = Math.Min(item.P1, item.P2);
            double hi = Math.Max(item.P1, item.P2);
            if (press < lo) return lo - press;
            if (press > hi) return press - hi;
            return 0;
        }
    }
}
