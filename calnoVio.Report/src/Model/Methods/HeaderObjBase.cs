/*
 * Builds WPF flow-document report sections for a header calculation from scenario data and stored
 * results. AfterRead resolves the scenario's Piping and Mixture, and both section builders read
 * them, so it must run before GetStreamSection or GetNodeSection. Each builder loads a XAML
 * section and saves its template rows as XAML text. It then clears the rows and parses a fresh
 * copy for each mixture component or node source, filling placeholders from a dictionary.
 * Subclasses supply the document name, the model key, the extra stream columns and the per-source
 * flows, which add to shared totals through ref parameters.
 */
using calnoVio.DBObj;
using calnoVio.ioUnit;
using calnoVio.Report.Model.PidElements;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;

namespace calnoVio.Report.Model.Methods {
    public abstract class HeaderObjBase : CalcObject {
        const string modelUnitSystem = "flow";

        protected abstract string ModelKey { get; }

        protected abstract void FillExtraStreamData(Dictionary<string, string> dict, int i, double dMw);

        protected abstract string StreamDocName { get; }

        /// <summary>
        /// Fills the row dictionary for one node source and adds its flows to the running totals.
        /// recalcBackP is true when the element index is at or past the stored flownode count.
        /// pidElm is the element's position in the full piping list.
        /// </summary>
        protected abstract void GetActualNodeFlow(Dictionary<string, string> dict, string NodeScRef, string NodeFlowType, double NodePressure, bool recalcBackP, ref double TotalMaximumFlow, ref double TotalActualFlow,
            int pidElm = 0);

        public HeaderObjBase(string name) : base(name, true) {

        }

        public override void AfterRead() {
            // Scenario inputs are stored under keys of the form "{Name}.scenario.i.X", and an
            // empty description is passed on when a key is missing.
            string piping_key = string.Format("{0}.scenario.i.Piping", Name);
            string pipingDesc = db.GetDesc(piping_key, "");
            Piping = ProjectHelper.Get<Piping>(pipingDesc);
            string mixtureDesc = db.GetDesc(string.Format("{0}.scenario.i.Mixture", Name), "");
            Mixture = ObjectCache.Get<Mixture>(mixtureDesc);
        }

        #region Property components
  
        public Piping Piping { get; set; }
        public Mixture Mixture { get; private set; }

        [ScQuantity("T", false, UnitType = UnitConverter.TEMP)] public Quantity InletTemp { get; set; }
        [ScQuantity("P", false, UnitType = UnitConverter.PRES)] public Quantity InletPres { get; set; }
        [ScQuantity("Pa", false, UnitType = UnitConverter.PRES)] public Quantity SurPres { get; set; }

        [ScQuantity("p.T", true, UnitType = UnitConverter.TEMP)] public Quantity ExitTemp { get; set; }
        [ScQuantity("p.P", true, UnitType = UnitConverter.PRES)] public Quantity ExitPres { get; set; }
        [ScDivQuantity("p.M", true, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)] public override DivQuantity ReliefRate { get; set; }

        #endregion
        #region STREAM SECTION

        public Section GetStreamSection() {
            // The section resource name is "Calculations." plus the subclass's StreamDocName.
            var ele = XamlHelper.Load<Section>(string.Format("Calculations.{0}", StreamDocName));
            ObjectHelper.WireUnit(ele.FindName("trg_header") as TableRowGroup);
            var trg_stream = ele.FindName("trg_stream") as TableRowGroup;
            // The first row is saved as XAML text before the rows are cleared, so that each
            // component gets its own freshly parsed row instead of reusing one element instance.
            string tr_xaml = XamlWriter.Save(trg_stream.Rows.First());

            trg_stream.Rows.Clear();
            // Names and MwList are read at the same index, so they are treated as parallel lists
            // with Mixture.Count entries.
            for (int i = 0; i < Mixture.Count; i++) {
                var dict = new Dictionary<string, string>();
                dict.Add("@Name", Mixture.Names[i]);
                dict.Add("@Mw", Mixture.MwList[i].ToString("0.00"));
                FillExtraStreamData(dict, i, Mixture.MwList[i]);                  // fill in the rest columns

                var tr = XamlReader.Parse(tr_xaml) as TableRow;
                ObjectHelper.WireDict(tr, dict);
                trg_stream.Rows.Add(tr);
            }

            return ele;
        }
        #endregion
        #region NODE SECTION

        public Section GetNodeSection() {
            var ele = XamlHelper.Load<Section>("Calculations.CalcHeaderNodeSection");
            ObjectHelper.WireUnit(ele.FindName("trg_header") as TableRowGroup);
            var trg_data = ele.FindName("trg_data") as TableRowGroup;
            // r0 is the template for a node's first source row, which carries the node name, and
            // r1 is the template for its later rows. The template needs at least two rows.
            var r0 = trg_data.Rows[0];
            var r1 = trg_data.Rows[1];
            string r0_xaml = XamlWriter.Save(r0);
            string r1_xaml = XamlWriter.Save(r1);

            trg_data.Rows.Clear();

            int n = Piping.PipingElmList.Count();
            List<TableRow> trs = null;
            double totMaxFlow = 0;
            double totActFlow = 0;
            // i counts over every piping element, not only nodes, so the result key and pidElm use
            // the element's position in the full list.
            for (int i = 0; i < n; i++) {
                var pp = Piping.PipingElmList[i];
                if (!(pp is Segment))
                    continue;

                var seg = pp as Segment;
                if (!(seg.IsNode))
                    continue;

                // Stored results for element i live under "{Name}.{Key}.o.in.{i}", and a node with
                // no stored entry produces no rows.
                string section = string.Format("{0}.{1}.o.in.{2}", Name, Key, i);
                List<IEntryData> list = db.GetLongData(section);
                if (list == null)
                    continue;

                // The value of the second stored entry is passed on as the node pressure.
                var NodeInlt = (list[1] as VarData).Val;
                
                trs = new List<TableRow>();

                NodeInfo nf = seg.NodeInfo;
                // With a stored flownode of 3, elements 0 to 2 get recalcBackP false and element 5
                // gets true. When no value is stored, the default of 0 makes it true for every
                // element.
                int NodeN = db.GetInt(string.Format("{0}.scenario.{1}.o.p.flownode", Name, ModelKey), 0);
                // A node has four source slots. Empty slots add no row, and the first filled slot uses the r0
                // template with the node name.
                for (int j = 0; j < 4; j++) {
                    if (!nf.HasNodeScRefList[j])
                        continue;

                    string _NodeFlowType = nf.NodeFlowTypeList[j];
                    string _NodeScRef = nf.NodeScRefList[j];
                    var dict = new Dictionary<string, string>();
                    GetActualNodeFlow(dict, _NodeScRef, _NodeFlowType, NodeInlt, (i >= NodeN), ref totMaxFlow, ref totActFlow, pidElm: i);

                    TableRow tr;
                    if (trs.Count == 0) {
                        dict.Add("@Node", seg.Name);
                        tr = XamlReader.Parse(r0_xaml) as TableRow;
                    }
                    else {
                        tr = XamlReader.Parse(r1_xaml) as TableRow;
                    }
                    ObjectHelper.WireDict(tr, dict);

                    trs.Add(tr);
                }

                if (trs != null && trs.Count > 0) {
                    // The first row's first cell spans all of the node's rows. With three filled
                    // sources it gets RowSpan 3, so the node name covers the whole group.
                    trs[0].Cells[0].RowSpan = trs.Count;
                    foreach (var tr in trs) {
                        trg_data.Rows.Add(tr);
                    }
                }
            }

            // The 1e-16 keeps the division finite when no source added any maximum flow, and the
            // percentage then comes out as 0. For example, an actual total of 50 against a maximum
            // of 200 gives 25.00.
            double per = totActFlow * 100 / (totMaxFlow + 1e-16);
            var table_total_dict = new Dictionary<string, string>();
            table_total_dict.Add("@MaxNodeFlow", (UnitTool.ToMassPerTime(totMaxFlow)).ToRateString());
            table_total_dict.Add("@ActNodeFlow", (UnitTool.ToMassPerTime(totActFlow)).ToRateString());
            table_total_dict.Add("@PercentOfMaxFlow", per.ToString("0.00"));
            ObjectHelper.WireDict(ele.FindName("trg_total") as TableRowGroup, table_total_dict);
   
            return ele;
        }

        /// <summary>
        /// Returns the largest value, for example 7 for [3, 7, 5]. It returns NaN for an empty
        /// list, and also when the largest value found is double.MinValue.
        /// </summary>
        protected double GetMax(List<double> list) {
            double r = double.MinValue;
            foreach (double i in list) {
                if (i > r) {
                    r = i;
                }
            }

            if (r == double.MinValue)
                return double.NaN;

            return r;
        }

        /// <summary>
        /// Returns the smallest value. It returns NaN for an empty list, and also when the smallest
        /// value found is double.MaxValue.
        /// </summary>
        protected double GetMin(List<double> list) {
            double r = double.MaxValue;
            foreach (double i in list) {
                if (i < r) {
                    r = i;
                }
            }

            if (r == double.MaxValue)
                return double.NaN;

            return r;
        }

        /// <summary>
        /// Maps a node flow type label to a model key. All three nozzle types share "iflow", and
        /// any label not listed gives null.
        /// </summary>
        protected string GetPipeModel(string NodeFlowType) {
            string ret = null;
            if (NodeFlowType == "Gas pipe") {
                ret = "pipeg";
            }
            else if (NodeFlowType == "Liquid pipe") {
                ret = "pipel";
            }
            else if (NodeFlowType == "Twophase pipe") {
                ret = "pipe2p";
            }
            else if (NodeFlowType == "Gas nozzle" || NodeFlowType == "Liquid nozzle" || NodeFlowType == "Twophase nozzle") {
                ret = "iflow";
            }
            else if (NodeFlowType == "Gas header") {
                ret = "headerg";
            }
            else if (NodeFlowType == "Liquid header") {
                ret = "headerl";
            }
            else if (NodeFlowType == "Twophase header") {
                ret = "header2p";
            }
            else if (NodeFlowType == "User Defined") {
                ret = "userflow";
            }

            return ret;
        }
        #endregion
    }
}
