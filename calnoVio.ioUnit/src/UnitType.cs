/*
 * Holds all units of one quantity type, keyed by unit index, and tracks which unit is selected.
 * Besides a general current index, it keeps separate flow, hazards, props and all indexes and
 * three user slots. SetUnit fills the dictionary, and every Unit getter, conversion and list then
 * looks units up by index, so those indexes must be registered first. Conversions pass the type
 * index and two unit indexes to UnitConverter and turn any failure into NaN. Display lists are
 * built once from the SI, metric, English and other indexes and then cached.
 */
namespace calnoVio.ioUnit {
    using System;
    using System.Collections.Generic;
    using System.Text;

    [Serializable]
    public class UnitType {
        public string ScEntryName;
        public int TypeIndex;
        public int SiIndex;
        public int MetricIndex;
        public int EngIndex;
        public int[] OtherIndexes;

        //version主要是为了多层unit的切换定义版本而使用
        //以为每次切换unit会重新生成value，为了避免每次都生成value而判断转换前后的两个unit
        //是否一致而定义一个version，version一致，则unit肯定没有改变。
        public int Version;

        /// <summary>
        /// A negative value means unset. The getter replaces it with SiIndex on first read, and the
        /// flow, hazards, props and all fields below work the same way.
        /// </summary>
        int currentUnitIndex = -1;

        int flow_currentUnitIndex = -1;
        int hazards_currentUnitIndex = -1;
        int props_currentUnitIndex = -1;
        int all_currentUnitIndex = -1;

        /// <summary>
        /// Unlike the fields above, these three have no SI fallback and read as -1 until set.
        /// </summary>
        int user_1UnitIndex = -1;
        int user_2UnitIndex = -1;
        int user_3UnitIndex = -1;

        /// <summary>
        /// Every unit of this type, keyed by Unit.UnitIndex. It is filled only through SetUnit and
        /// read by all Unit getters, conversions and lists, which throw KeyNotFoundException for an
        /// index that was never registered.
        /// </summary>
        Dictionary<int, Unit> unitsDict = new Dictionary<int, Unit>();

        /// <summary>
        /// Both lists are built on first request and never rebuilt, so units added through SetUnit
        /// afterwards don't appear in them.
        /// </summary>
        List<Unit> unitList;
        List<Unit> unitMoreList;

        internal UnitType() {
        }

        public string TypeName { get; set; }

        /// <summary>
        /// Only this index bumps Version on change; the flow, hazards, props and all indexes never
        /// touch it. Setting a negative value bumps Version once. The next read then snaps back to
        /// SiIndex without another bump.
        /// </summary>
        public int CurrentUnitIndex {
            get {
                if (currentUnitIndex < 0) {
                    currentUnitIndex = SiIndex;
                }
                return currentUnitIndex;
            }
            set {
                if (currentUnitIndex != value) {
                    currentUnitIndex = value;
                    ++Version;
                }
            }
        }

        public int flow_CurrentUnitIndex {
            get {
                if (flow_currentUnitIndex < 0) {
                    flow_currentUnitIndex = SiIndex;
                }
                return flow_currentUnitIndex;
            }
            set {
                if (flow_currentUnitIndex != value) {
                    flow_currentUnitIndex = value;
                }
            }
        }

        public int hazards_CurrentUnitIndex {
            get {
                if (hazards_currentUnitIndex < 0) {
                    hazards_currentUnitIndex = SiIndex;
                }
                return hazards_currentUnitIndex;
            }
            set {
                if (hazards_currentUnitIndex != value) {
                    hazards_currentUnitIndex = value;
                }
            }
        }

        public int props_CurrentUnitIndex {
            get {
                if (props_currentUnitIndex < 0) {
                    props_currentUnitIndex = SiIndex;
                }
                return props_currentUnitIndex;
            }
            set {
                if (props_currentUnitIndex != value) {
                    props_currentUnitIndex = value;
                }
            }
        }

        public int all_CurrentUnitIndex {
            get {
                if (all_currentUnitIndex < 0) {
                    all_currentUnitIndex = SiIndex;
                }
                return all_currentUnitIndex;
            }
            set {
                if (all_currentUnitIndex != value) {
                    all_currentUnitIndex = value;
                }
            }
        }

        public int User_1UnitIndex {
            get {
                return user_1UnitIndex;
            }
            set {
                if (user_1UnitIndex != value) {
                    user_1UnitIndex = value;
                }
            }
        }

        public int User_2UnitIndex {
            get {
                return user_2UnitIndex;
            }
            set {
                if (user_2UnitIndex != value) {
                    user_2UnitIndex = value;
                }
            }
        }

        public int User_3UnitIndex {
            get {
                return user_3UnitIndex;
            }
            set {
                if (user_3UnitIndex != value) {
                    user_3UnitIndex = value;
                }
            }
        }


        public Unit CurrentUnit {
            get {
                return unitsDict[CurrentUnitIndex];
            }
            set {
                CurrentUnitIndex = value.UnitIndex;
            }
        }

        /// <summary>
        /// This setter and the next three write the backing field directly. That has the same
        /// effect as their index setters, which don't bump Version either; only CurrentUnit's
        /// setter, through CurrentUnitIndex, bumps it.
        /// </summary>
        public Unit flow_CurrentUnit {
            get {
                return unitsDict[flow_CurrentUnitIndex];
            }
            set {
                flow_currentUnitIndex = value.UnitIndex;
            }
        }

        public Unit hazards_CurrentUnit {
            get {
                return unitsDict[hazards_CurrentUnitIndex];
            }
            set {
                hazards_currentUnitIndex = value.UnitIndex;
            }
        }

        public Unit props_CurrentUnit {
            get {
                return unitsDict[props_CurrentUnitIndex];
            }
            set {
                props_currentUnitIndex = value.UnitIndex;
            }
        }

        public Unit all_CurrentUnit {
            get {
                return unitsDict[all_CurrentUnitIndex];
            }
            set {
                all_currentUnitIndex = value.UnitIndex;
            }
        }

        public Unit SiUnit {
            get {
                return unitsDict[SiIndex];
            }
        }

        internal void SetUnit(Unit unit) {
            unitsDict[unit.UnitIndex] = unit;
        }

        public Unit GetUnit(int index) {
            return unitsDict[index];
        }

        public bool TryGetUnit(int index, out Unit unit) {
            return unitsDict.TryGetValue(index, out unit);
        }

        /// <summary>
        /// Equal indexes return val untouched, even NaN, without calling UnitConverter. Otherwise a
        /// NaN input returns NaN at once, and a false return from UnitConverter.Convert also yields
        /// NaN, so callers see NaN for any failed conversion.
        /// </summary>
        public double Convert(int from, int to, double val) {
            if (from == to)
                return val;

            if (Double.IsNaN(val))
                return Double.NaN;

            if (UnitConverter.Convert(TypeIndex, from, to, ref val)) {
                return val;
            }
            else {
                return Double.NaN;
            }
        }

        public double ToCurrent(int from, double val) {
            return this.Convert(from, this.CurrentUnitIndex, val);
        }

        public double SiToCurrent(double val) {
            return this.Convert(this.SiIndex, this.CurrentUnitIndex, val);
        }

        public double CurrentToSi(double val) {
            return this.Convert(this.CurrentUnitIndex, this.SiIndex, val);
        }

        /// <summary>
        /// Used as a removal predicate. It is true for any unit whose description contains "gauge"
        /// in any letter case, so asking for absolute-pressure lists drops gauge units.
        /// </summary>
        static bool AbsolutionPressureFilter(Unit unit) {
            return unit.UnitDesc.ToLower().Contains("gauge");
        }

        public List<Unit> GetUnitList(bool isAbsolutionPressure = false) {
            if (isAbsolutionPressure) {
                return GetUnitListWorker(AbsolutionPressureFilter);
            }
            else {
                return GetUnitListWorker();
            }
        }

        public List<Unit> GetUnitMoreList(bool isAbsolutionPressure = false) {
            if (isAbsolutionPressure) {
                return GetUnitMoreListWorker(AbsolutionPressureFilter);
            }
            else {
                return GetUnitMoreListWorker();
            }
        }

        /// <summary>
        /// The cached order is SI first, then metric if it differs from SI, then English if it
        /// differs from both, then OtherIndexes in array order with no duplicate check. With
        /// SiIndex 0, MetricIndex 0, EngIndex 2 and OtherIndexes {5}, the list holds units 0, 2, 5.
        /// Without a predicate the cached list itself is returned, so a caller who edits it changes
        /// later results; with a predicate a new filtered copy is returned.
        /// </summary>
        List<Unit> GetUnitListWorker(Predicate<Unit> shouldRemoveUnit = null) {
            if (unitList == null) {
                unitList = new List<Unit>();
                
                unitList.Add(unitsDict[SiIndex]);
                if (MetricIndex != SiIndex) {
                    unitList.Add(unitsDict[MetricIndex]);
                }
                if (EngIndex != SiIndex && EngIndex != MetricIndex) {
                    unitList.Add(unitsDict[EngIndex]);
                }
                if (OtherIndexes != null) {
                    for (int i = 0; i < OtherIndexes.Length; i++) {
                        int idx = OtherIndexes[i];
                        Unit unit = unitsDict[idx];
                        unitList.Add(unit);
                    }
                }
            }
            if (shouldRemoveUnit == null) {
                return unitList;
            }
            else {
                List<Unit> newList = new List<Unit>();
                foreach (Unit unit in unitList) {
                    if (!shouldRemoveUnit(unit)) {
                        newList.Add(unit);
                    }
                }
                return newList;
            }
        }

        /// <summary>
        /// Collects every registered unit not already in the main list (SI, metric, English or
        /// OtherIndexes), in the dictionary's enumeration order. Caching and filtering work as in
        /// GetUnitListWorker.
        /// </summary>
        List<Unit> GetUnitMoreListWorker(Predicate<Unit> shouldRemoveUnit = null) {
            if (unitMoreList == null) {
                unitMoreList = new List<Unit>();
                foreach (Unit unit in unitsDict.Values) {
                    int index = unit.UnitIndex;
                    if (index == SiIndex || index == MetricIndex || index == EngIndex) {
                        continue;
                    }
                    if (OtherIndexes != null && Array.Exists(OtherIndexes, (other) => { return other == index; })) {
                        continue;
                    }
                    unitMoreList.Add(unit);
                }
            }

            if (shouldRemoveUnit == null) {
                return unitMoreList;
            }
            else {
                List<Unit> newList = new List<Unit>();
                foreach (Unit unit in unitMoreList) {
                    if (!shouldRemoveUnit(unit)) {
                        newList.Add(unit);
                    }
                }
                return newList;
            }
        }

        /// <summary>
        /// Formats as TypeIndex:TypeName; type 3 named Pressure gives "3:Pressure".
        /// </summary>
        public override string ToString() {
            return String.Format("{0}:{1}", this.TypeIndex, this.TypeName);
        }
    }
}
