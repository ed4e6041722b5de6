/*
 * Builds pressure relief valve lift charts as flow-document Sections from lists stored in
 * SuperHelper.Db under "{prv.Name}.prv.i.{key}". LiftvsBackpressure and LiftvsOverpressure each
 * set fixed titles, three legend names and three x/y key pairs, then call LiftGraph. LiftGraph
 * trims the legend with RemoveMissingGraphLegends and adds one line for each pair whose two lists
 * both exist. A null prv, a chart with no lines, or any exception gives null, and exceptions are
 * logged through Helpers.Global.writeLog.
 */
using calnoVio.ScObj;
using calnoVio.Report.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace calnoVio.Report.Reports.Charts
{
    public class PRVChartHelper
    {
        public System.Windows.Documents.Section LiftvsBackpressure(PRV prv)
        {
            System.Windows.Documents.Section ret_val = null;

            // A null valve returns null before any database access.
            if (null == prv)
            { return ret_val; }

            // Generate Lift graph
            try
            {
                // xaxis - Percent Backpressure
                // yaxis - Fraction Lift
                // Title - Lift vs. Backpressure for Pressure Relief Valve PRVID_01"
                // Legend - UserKb, Kb2, Kb3"

                var xAxisTitle = string.Format("Percent Backpressure. ");
                var yAxisTitle = string.Format("Fractional Lift");
                var ChartTitle = string.Format("Lift vs. Backpressure for Pressure Relief Valve {0}", prv.Name);
                List<string> LegendList = new List<string>();
                LegendList.Add("UserKb");
                LegendList.Add("Kb2");
                LegendList.Add("Kb3");
                // Pair i holds the x key and then the y key for legend entry i, so LegendList and
                // this list must stay in the same order.
                List<List<string>> DBStringPairList = new List<List<string>>();
                DBStringPairList.Add(new List<string> { "UserKbBp", "UserKb" });
                DBStringPairList.Add(new List<string> { "UserKbBp2", "UserKb2" });
                DBStringPairList.Add(new List<string> { "UserKbBp3", "UserKb3" });

                ret_val = LiftGraph(prv, xAxisTitle, yAxisTitle, ChartTitle, LegendList, DBStringPairList);
            }
            catch (Exception ex)
            {
                Helpers.Global.writeLog("Error in LiftvsBackpressure", false, ex);
            }

            return ret_val;
        }

        public System.Windows.Documents.Section LiftvsOverpressure(PRV prv)
        {
            System.Windows.Documents.Section ret_val = null;

            if (null == prv)
            { return ret_val; }

            // Generate Lift graph
            try
            {
                // xaxis - Percent Overpressure
                // yaxis - Fractional Open
                // Title - Lift vs. Overpressure for Pressure Relief Valve PRVID_01"
                // Legend - UserKp, Kp2, Kp3"
                List<List<string>> DBStringPairList = new List<List<string>>();

                var xAxisTitle = string.Format("Percent Overpressure. ");
                var yAxisTitle = string.Format("Fractional Open");
                var ChartTitle = string.Format("Lift vs. Overpressure for Pressure Relief Valve {0}", prv.Name);
                List<string> LegendList = new List<string>();
                LegendList.Add("UserKp");
                LegendList.Add("Kp2" );
                LegendList.Add("Kp3");
                // Same pairing as the backpressure chart: index i of the pair list matches
                // LegendList[i].
                DBStringPairList.Add(new List<string> { "UserKpOp", "UserKp" });
                DBStringPairList.Add(new List<string> { "UserKpOp2", "UserKp2" });
                DBStringPairList.Add(new List<string> { "UserKpOp3", "UserKp3" });

                ret_val = LiftGraph(prv, xAxisTitle, yAxisTitle, ChartTitle, LegendList, DBStringPairList);
            }
            catch (Exception ex)
            {
                Helpers.Global.writeLog("Error in LiftvsOverpressure", false, ex);
            }

            return ret_val;
        }

        public System.Windows.Documents.Section LiftGraph(PRV prv, string xAxisTitle, string yAxisTitle, string ChartTitle, List<string> strLegendList, List<List<string>> lstDbStringPair)
        {
            System.Windows.Documents.Section ret_val = null;
            var db = SuperHelper.Db;

            try
            {
                // The legend is trimmed before the chart is built so it names only pairs whose x
                // data exists. For example, if only UserKbBp and UserKbBp3 exist, the legend
                // becomes UserKb, Kb3.
                strLegendList = RemoveMissingGraphLegends(prv, strLegendList, lstDbStringPair);
                // Title - Lift vs. Backpressure for Pressure Relief Valve PRVID_01"
                BaseChart baseChart = new BaseChart(ChartTitle, "", xAxisTitle, yAxisTitle, strLegendList);
                for (int i = 0; i < lstDbStringPair.Count; i++)
                {
                    // For example, prv "V1" with the pair {UserKbBp, UserKb} reads
                    // "V1.prv.i.UserKbBp" for x and "V1.prv.i.UserKb" for y.
                    string xDB = string.Format("{0}.prv.i.{1}", prv.Name, lstDbStringPair[i][0]);
                    string yDB = string.Format("{0}.prv.i.{1}", prv.Name, lstDbStringPair[i][1]);

                    var dataX = new List<double>();
                    dataX = db.GetList(xDB);

                    var dataY = new List<double>();
                    dataY = db.GetList(yDB);

                    // A pair is plotted only when both lists exist; otherwise it is skipped
                    // without logging.
                    if (dataX != null && dataY != null)
                    {
                        baseChart.AddLineData(dataX, dataY);
                    }
                }
                // When no line was added, null is returned instead of an empty chart.
                if (0 != baseChart.chartDataList.Count)
                {
                    ret_val = baseChart.GetChart();
                }
            }
            catch (Exception ex)
            {
                Helpers.Global.writeLog("Error in LiftGraph", false, ex);
            }

            return ret_val;
        }

        /// <summary>
        /// Keeps strLegendList[i] when the list under pair i's first (x) key exists, so
        /// strLegendList must have at least as many entries as lstDbStringPair.
        /// </summary>
        public List<string> RemoveMissingGraphLegends(PRV prv, List<string> strLegendList, List<List<string>> lstDbStringPair)
        {
            var db = SuperHelper.Db;
            List<string> newLegendList = new List<string>();
            for (int i = 0; i < lstDbStringPair.Count; i++)
            {
                string yDB = string.Format("{0}.prv.i.{1}", prv.Name, lstDbStringPair[i][0]);
                {
                    if (null != db.GetList(yDB))
                    {
                        newLegendList.Add(strLegendList[i]);
                    }
                }
            }
            return newLegendList;
        }
    }
}
