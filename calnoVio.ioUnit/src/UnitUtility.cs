/*
 * Reads and writes named sets of units in a text file, and compares or classifies lists of units.
 * Each set is stored as a [Name] header line followed by one line of typeIndex:unitIndex; pairs.
 * LoadUserDefinedUnits and UserDefinedUnits.LoadUnitList parse that format back, resolving each
 * pair through UnitManager.Instance, and UserDefinedUnits.Save writes it. GetSystem and GetUnits
 * map between a list holding one unit per type and the SI, English and metric indexes that each
 * UnitType records.
 */
namespace calnoVio.ioUnit {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text.RegularExpressions;

    public static class UnitUtility {
        /// <summary>
        /// A missing file gives an empty list rather than an error. Only the first non-blank line
        /// after a header is parsed. The reference is then cleared, so further lines before the
        /// next header are ignored, and a header with no data line yields a set whose UnitList is
        /// empty.
        /// </summary>
        public static List<UserDefinedUnits> LoadUserDefinedUnits(string fileFull) {
            if (!File.Exists(fileFull)) {
                return new List<UserDefinedUnits>();
            }

            List<UserDefinedUnits> list = new List<UserDefinedUnits>();
            using (FileStream fs = new FileStream(fileFull, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                using (StreamReader streamReader = new StreamReader(fs)) {
                    string line;
                    UserDefinedUnits userDefinedUnits = null;
                    while ((line = streamReader.ReadLine()) != null) {
                        line = line.Trim();
                        if (line == "") {
                            continue;
                        }
                        if (line.StartsWith("[") && line.EndsWith("]")) {
                            userDefinedUnits = new UserDefinedUnits();
                            userDefinedUnits.Name = line.Substring(1, line.Length - 2);
                            list.Add(userDefinedUnits);
                        }
                        else {
                            if (userDefinedUnits != null) {
                                userDefinedUnits.LoadFromLine(line);
                            }
                            userDefinedUnits = null;
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// The old file is deleted first because FileMode.OpenOrCreate alone does not truncate, and
        /// a shorter output would keep trailing bytes from the previous content.
        /// </summary>
        public static void SaveUserDefinedUnits(List<UserDefinedUnits> list, string fileFull) {
            if (File.Exists(fileFull)) {
                File.Delete(fileFull);
            }
            using (FileStream fs = new FileStream(fileFull, FileMode.OpenOrCreate, FileAccess.Write)) {
                using (StreamWriter streamWriter = new StreamWriter(fs)) {
                    foreach (UserDefinedUnits userDefinedUnits in list) {
                        userDefinedUnits.Save(streamWriter);
                    }
                }
            }
        }

        /// <summary>
        /// A system is chosen only if every unit in the list is that type's unit for it. Ties go to
        /// SI, then English, then metric, so a type whose indexes coincide counts as SI, and an
        /// empty list also returns Si. SuperChems and UserDefined are never returned.
        /// </summary>
        public static UnitSystem GetSystem(List<Unit> list) {
            bool bSi = true;
            bool bEngish = true;
            bool bMetric = true;
            foreach (Unit unit in list) {
                UnitType ut = unit.UnitType;
                if (bSi && unit.UnitIndex != ut.SiIndex) {
                    bSi = false;
                }
                if (bEngish && unit.UnitIndex != ut.EngIndex) {
                    bEngish = false;
                }
                if (bMetric && unit.UnitIndex != ut.MetricIndex) {
                    bMetric = false;
                }
                if (!bSi && !bEngish && !bMetric)
                    break;
            }
            if (bSi) {
                return UnitSystem.Si;
            }
            else if (bEngish) {
                return UnitSystem.English;
            }
            else if (bMetric) {
                return UnitSystem.Metric;
            }
            return UnitSystem.Other;
        }


        /// <summary>
        /// Returns one unit per registered type, in the order UnitManager yields them. Any system
        /// other than Si, English or Metric throws, but only when at least one type exists; with no
        /// types an empty list comes back.
        /// </summary>
        public static List<Unit> GetUnits(UnitSystem us) {
            List<Unit> listUnits = new List<Unit>();
            foreach (UnitType ut in UnitManager.Instance.GetUnitTypes()) {
                if (us == UnitSystem.Si) {
                    listUnits.Add(ut.GetUnit(ut.SiIndex));
                }
                else if (us == UnitSystem.English) {
                    listUnits.Add(ut.GetUnit(ut.EngIndex));
                }
                else if (us == UnitSystem.Metric) {
                    listUnits.Add(ut.GetUnit(ut.MetricIndex));
                }
                else {
                    throw new ApplicationException("Unsupported unit system for the method UnitUtility.GetUnits!");
                }
            }
            return listUnits;
        }

        /// <summary>
        /// Types in list1 are keyed to their unit index, and a repeated type in list1 makes
        /// Dictionary.Add throw ArgumentException. The check is one-way: list2 fails on a type
        /// missing from list1 or on a different unit, but types only in list1 are never checked. So
        /// list1 {1:0, 2:3} against list2 {1:0} returns true.
        /// </summary>
        public static bool IsSameUnits(List<Unit> list1, List<Unit> list2) {
            Dictionary<int, int> dict = new Dictionary<int, int>();
            foreach (Unit unit in list1) {
                dict.Add(unit.UnitType.TypeIndex, unit.UnitIndex);
            }

            foreach (Unit unit in list2) {
                int unitIndex;
                if (dict.TryGetValue(unit.UnitType.TypeIndex, out unitIndex)) {
                    if (unitIndex == unit.UnitIndex)
                        continue;
                    return false;
                }
                else {
                    return false;
                }
            }
            return true;
        }
    }

    public class UserDefinedUnits {
        private List<Unit> unitList;

        public string Name { get; set; }

        /// <summary>
        /// Created empty on first read, and again after null has been assigned, so the getter never
        /// returns null.
        /// </summary>
        public List<Unit> UnitList {
            get {
                if (unitList == null) {
                    unitList = new List<Unit>();
                }
                return unitList;
            }
            set {
                unitList = value;
            }
        }

        public void LoadFromLine(string line) {
            this.UnitList = LoadUnitList(line);
        }

        /// <summary>
        /// Reads each typeIndex:unitIndex; pair and skips any text the pattern doesn't match, so
        /// "3:1;x7:0;" gives two units. A digit run too large for Int32 throws OverflowException,
        /// and an unregistered unit index makes GetUnit throw KeyNotFoundException rather than
        /// being skipped.
        /// </summary>
        public static List<Unit> LoadUnitList(string line) {
            List<Unit> list = new List<Unit>();
            Regex reg = new Regex(@"(\d+):(\d+);");
            for (Match match = reg.Match(line); match.Success; match = match.NextMatch()) {
                int typeIndex = Int32.Parse(match.Groups[1].Value);
                int unitIndex = Int32.Parse(match.Groups[2].Value);
                Unit unit = UnitManager.Instance.GetUnitType(typeIndex).GetUnit(unitIndex);
                list.Add(unit);
            }
            return list;
        }

        /// <summary>
        /// Writes the format LoadUserDefinedUnits reads: the header, the pairs, a line end, then a
        /// blank line separating sets.
        /// </summary>
        public void Save(StreamWriter writer) {
            writer.WriteLine("[{0}]", this.Name);

            foreach (Unit unit in UnitList) {
                writer.Write(unit.UnitType.TypeIndex);
                writer.Write(":");
                writer.Write(unit.UnitIndex);
                writer.Write(";");
            }
            writer.WriteLine();
            writer.WriteLine();
        }

        /// <summary>
        /// Uses the same pair format as Save but writes no header or blank line; LoadUnitList reads
        /// it back.
        /// </summary>
        public static void SaveUnitList(StreamWriter writer, List<Unit> units) {
            foreach (Unit unit in units) {
                writer.Write(unit.UnitType.TypeIndex);
                writer.Write(":");
                writer.Write(unit.UnitIndex);
                writer.Write(";");
            }
            writer.WriteLine();
        }
    }
}
