/*
 * Builds overpressure footprint charts from scenario results under "{scName}.scenario.{model}.".
 * Each static method draws one colored circle per stored distance and adds a legend entry with the
 * same brush, so each circle matches its label. The two methods differ in the distance key and the
 * legend text: one shows pressure levels in display units, the other shows damage fractions as
 * percentages. Failures inside the try block are logged and produce a null section.
 */
using calnoVio.DBObj;
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.ScObj;
using calnoVio.Report.Common;
using System;
using System.Collections.Generic;
using System.Windows.Documents;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts.Linear_Charts
{
    internal class TNTEquivalChartHelper
    {
        /// <summary>
        /// Circles come from the "o.Xd" distances and labels from the "o.Op" overpressures; count
        /// is taken from listXd, so a shorter listOp makes the indexer throw and the method return
        /// null.
        /// </summary>
        public static Section GetOverpresFootprintChart(string scName, string model)
        {
            // The database handle is read before the try, so an exception here reaches the caller
            // instead of being logged.
            DBManager _db = SuperHelper.Db;

            Section flow = null;

            string methodName = "Overpressure Footprint Chart";

            try
            {
                string dbPath = string.Format("{0}.scenario.{1}.", scName, model);

                string presUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES);
                string lenUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);

                string heading = String.Format("Overpressure Footprint");
                string xTitle = String.Format("X-Coordinate. {0}", lenUnit);
                string yTitle = String.Format("Y-Coordinate. {0}", lenUnit);
                string subHeading = Constants.Model_Name_Dict[model];

                /////Circle Chart//
                BaseChartLongLegend chart = new BaseChartLongLegend(heading, subHeading, xTitle, yTitle);

                List<LegendData> legData = new List<LegendData>();

                List<double> listPRs = _db.GetList(dbPath + "o.PRs");
                List<double> listOp = _db.GetList(dbPath + "o.Op");

                List<double> listXd = _db.GetList(dbPath + "o.Xd");

                int count = listXd.Count;

                // One red gradient brush per circle, shared by index i between the circle and its
                // legend entry.
                var brushes = ChartConstants.GetRedGradientColors(count);

                for (int i = 0; i < count; i++)
                {
                    // The test reads listOp[0] on every pass, so either all count circles are
                    // drawn or none; a non-positive first value leaves a chart with no circles and
                    // no legends.
                    if (listOp[0] > 0)
                    {
                        double Xd = UnitTool.ToLen(listXd[i]);
                        // The value is converted with ToAbsoluteP and then formatted with one
                        // decimal; for example, 3.46 gives "3.5" followed by the pressure unit.
                        listOp[i] = UnitTool.ToAbsoluteP(listOp[i]);

                        string s = string.Format("{0:0.0}{1}", listOp[i], presUnit);

                        legData.Add(new LegendData()
                        {
                            Title = s,
                            Brush = brushes[i]
                        });
                        chart.AddCircleData(Xd, brushes[i]);
                    }
                }
                // Legends are set after the loop, once every entry has been collected.
                chart.SetLegends(legData);
                flow = chart.GetChart();
            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(scName, model, methodName,  ex);
                flow = null;
            }

            return flow;
        }
        /// <summary>
        /// Uses the same layout as the overpressure chart, but distances come from "o.StructX" and
        /// labels from the "o.PRs" fractions. The loop count and the gate both use listPRs, so
        /// listXd must be at least as long.
        /// </summary>
        public static Section GetOverpresFootprintStrucDamageChart(string scName, string model)
        {
            DBManager _db = SuperHelper.Db;

            Section flow = null;

            string methodName = "Overpressure Footprint Structure Damage Chart";

            try
            {
                string dbPath = string.Format("{0}.scenario.{1}.", scName, model);

                string lenUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);

                string heading = String.Format("Overpressure Footprint Structural Damage");
                string xTitle = String.Format("X-Coordinate. {0}", lenUnit);
                string yTitle = String.Format("Y-Coordinate. {0}", lenUnit);
                string subHeading = Constants.Model_Name_Dict[model];

                /////Circle Chart//

                BaseChartLongLegend chart = new BaseChartLongLegend(heading, subHeading, xTitle, yTitle);

                List<LegendData> legData = new List<LegendData>();

                List<double> listPRs = _db.GetList(dbPath + "o.PRs");
                List<double> listOp = _db.GetList(dbPath + "o.Op");

                List<double> listXd = _db.GetList(dbPath + "o.StructX");

                int count = listPRs.Count;

                var brushes = ChartConstants.GetRedGradientColors(count);

                for (int i = 0; i < count; i++)
                {
                    // As in the overpressure chart, only the first fraction is tested, so a zero
                    // or negative listPRs[0] skips every circle.
                    if (listPRs[0] > 0)
                    {
                        double Xd = UnitTool.ToLen(listXd[i]);
                        // Fractions are shown as percentages with one decimal; for example, 0.25
                        // becomes "25.0 PERCENT".
                        string s = string.Format("{0:0.0} PERCENT", listPRs[i] * 100);

                        legData.Add(new LegendData()
                        {
                            Title = s,
                            Brush = brushes[i]
                        });
                        chart.AddCircleData(Xd, brushes[i]);
                    }
                }
                chart.SetLegends(legData);
                flow = chart.GetChart();
            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(scName, model, methodName,  ex);
               
                flow = null;
            }

            return flow;
        }
    }
}
