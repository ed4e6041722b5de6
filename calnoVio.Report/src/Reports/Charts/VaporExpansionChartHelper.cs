/*
 * Builds the jet radius line chart for a scenario. It reads axial distances (Zj) and jet radii
 * (Rj) from the database by key, converts both to the current length unit, and passes them to
 * BaseLineChart as one series with a single legend entry. scModel is looked up in
 * Constants.Model_Name_Dict to get the model text shown on the chart.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Windows.Documents;
using calnoVio.DBObj;
using calnoVio.Report.Common;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts
{
    public static class VaporExpansionChartHelper
    {

        public static Section GetJetRadiusChart(string scName, string scModel)
        {
            var index = 0;
            DBManager ioDB = SuperHelper.Db;
            var model = Constants.Model_Name_Dict[scModel];
            var unitDis = string.Format("{0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
            var legendList = new List<string>();

            legendList.Add(string.Format("Jet radius {0}", unitDis));
           
            // The key is built from the scenario name; for scName "s1" it is
            // "s1.scenario.gexp.o.Zj".
            List<double> xList = ioDB.GetList(string.Format("{0}.scenario.gexp.o.Zj", scName));

            index = 0;
            while (index < xList.Count)
            {
                // Each distance is replaced with its value in the current length unit, so the axis
                // title below matches the data.
                xList[index] = UnitTool.ToLen(xList[index]);
                index++;
            }

            var xTitle = string.Format("Axial Distance, ({0})", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
            var yList = new List<List<double>>();

            List<double> jetRadiusList = ioDB.GetList(string.Format("{0}.scenario.gexp.o.Rj", scName));
            for (index = 0; index < jetRadiusList.Count; index++)
            {
                jetRadiusList[index] = UnitTool.ToLen(jetRadiusList[index]);
            }
            // There is one Y series, matching the single legend entry added above.
            yList.Add(jetRadiusList);

            var yTitle = string.Format("Radius. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
            var titleKey = "Jet Radius";

            BaseLineChart jetRadChart = new BaseLineChart(titleKey, model, xTitle, yTitle, legendList, xList, yList);

            return jetRadChart.GetChart();
        }
    }
}
