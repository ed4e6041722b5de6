/*
 * Builds pool fire chart sections that show burning and spill-surface loss rates over time,
 * overall and per mixture component. Each method reads the scenario mixture through SuperHelper.Db
 * and ObjectCache and returns null for an empty mixture. It converts the time and rate series in
 * place with UnitTool and passes them with legend names to a BaseLineChart, returning its GetChart
 * result. Every mixture component gets a series here, with no count selection. Exceptions are
 * logged with the scenario, the model and a chart label, and give null.
 */
using calnoVio.DBObj;
using calnoVio.ScObj;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using calnoVio.Report.Common;
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.Report.Model;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts
{
    public static class PoolFiresPoolBurningRateWithComponentsChartHelper
    {
        /// <summary>
        /// Add an image of Pool Fires Pool Burning Rate as function of Time
        /// </summary>
        public static Section GetPoolFiresPoolBurningRateChart(string scName)
        {
            Section retValue = null;
            string filename = "Pool Fires Pool Burning Rate Chart";
            try
            {
                string unit_dsp = $@"{UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS)}/{UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME)}";

                var db = SuperHelper.Db;

                List<string> catNms = new List<string>();
                Mixture mix = ObjectCache.Get<Mixture>(db.GetDesc($@"{scName}.scenario.i.Mixture"));
                if (mix.Count == 0)
                {
                    return null;
                }

                // All legend names are built up front, overall first and then one per component in
                // mixture order. This matches y, which receives the overall series first and then
                // the component series in the same order.
                catNms.Add(string.Format("Overall Burning Rate. {0}", unit_dsp));
                foreach (var item in mix.Names)
                {
                    catNms.Add(string.Format("{0}. {1}", item, unit_dsp));
                }
                List<double> x;
                x = db.GetList($@"{scName}.scenario.hcfp.o.Time");
                for (int i = 0; i < x.Count; i++)
                {
                    x[i] = UnitTool.ToTime(x[i]);
                }

                List<List<double>> y = new List<List<double>>();
                // The overall burning rate is the hcfp mass flux times the circular pool area
                // π·d²/4 at each step. A flux of 1 with diameter 4 gives π × 16 / 4 ≈ 12.566
                // before unit conversion.
                List<double> diam = db.GetList($@"{scName}.scenario.hcfp.o.Diam");
                List<double> mfl = db.GetList($@"{scName}.scenario.hcfp.o.Mflux");
                for (int i = 0; i < mfl.Count; i++)
                {
                    mfl[i] = mfl[i] * Math.PI * diam[i] * diam[i] / 4.0;
                    mfl[i] = UnitTool.ToMassPerTime(mfl[i]);
                }
                y.Add(mfl);

                // A series is read for every component. A null list throws at its Count inside the
                // try, so the chart is logged and null is returned.
                for (int i = 0; i < mix.Count; i++)
                {
                    List<double> dotms = db.GetList($@"{scName}.scenario.hcfp.o.Mdot.{i}");
                    for (int i2 = 0; i2 < dotms.Count; i2++)
                    {
                        dotms[i2] = UnitTool.ToMassPerTime(dotms[i2]);
                    }
                    y.Add(dotms);
                }

                string xtitle = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                string ytitle = string.Format("Pool Burning Rate. {0}", unit_dsp);
                string subtitle = Constants.Model_Name_Dict["hcfp"];

                var chart = new BaseLineChart("Pool Burning Rate as a Function of Time with Components", subtitle, xtitle, ytitle, catNms, x, y);

                retValue = chart.GetChart();
            }
            catch (Exception e)
            {
                Helpers.Global.LogError(scName, "hcfp", filename, e);
                retValue = null;
            }

            return retValue;
        }

        /// <summary>
        /// Add an image of Mass Loss Rate to Spill Surface as function of Time
        /// </summary>
        public static Section GetMassLossRateToSpillChart(string scName, string model)
        {
            // Plots the overall loss to the spill surface, then each component's soil loss, all in
            // mass per time. The legend names are built only after every series has loaded, and
            // they carry no unit, which appears in the y-axis title instead.
            Section retValue = null;
            string filename = "Mass Loss Rate To Spill Chart";
            try
            {
                string xtitle = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                string unit_dsp = $@"{UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS)}/{UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME)}";
                string ytitle = string.Format("Mass Loss Rate to Spill Surface. {0}", unit_dsp);
                string subTitle = Constants.Model_Name_Dict[model];

                var db = SuperHelper.Db;

                Mixture mix = ObjectCache.Get<Mixture>(db.GetDesc($@"{scName}.scenario.i.Mixture"));
                if (mix.Count == 0)
                {
                    return null;
                }

                List<double> x = db.GetList(string.Format("{0}.scenario.{1}.o.Time", scName, model));
                for (int i = 0; i < x.Count; i++)
                {
                    x[i] = UnitTool.ToTime(x[i]);
                }

                List<List<double>> y = new List<List<double>>();

                // dmsoil is the overall series and goes into y first, matching the overall legend
                // name that is placed at index 0 below.
                List<double> uyList = db.GetList(string.Format("{0}.scenario.{1}.o.dmsoil", scName, model));
                for (int i = 0; i < uyList.Count; i++)
                {
                    uyList[i] = UnitTool.ToMassPerTime(uyList[i]);
                }
                y.Add(uyList);

                for (int i = 0; i < mix.Count; i++)
                {
                    // Component series, the overall series and the time axis all use the given
                    // model.
                    List<double> dotms = db.GetList(string.Format("{0}.scenario.{1}.o.soil.Mdot.{2}", scName, model, i));
                    for (int i2 = 0; i2 < dotms.Count; i2++)
                    {
                        dotms[i2] = UnitTool.ToMassPerTime(dotms[i2]);
                    }

                    y.Add(dotms);
                }

                List<string> catNms = new List<string>();

                string unit1 = "Overall rate lost to spill surface";
                catNms.Add(unit1);

                // One name per component is added in mixture order, which gives the same count and
                // order as the component series already in y.
                for (int i = 0; i < mix.Count; i++)
                {
                    catNms.Add(mix.Names[i]);
                }

                var chart = new BaseLineChart("MASS LOSS RATE TO SPILL SURFACE AS A FUNCTION OF TIME", subTitle, xtitle, ytitle, catNms, x, y);
                retValue = chart.GetChart();

            }
            catch (Exception e)
            {
                Helpers.Global.LogError(scName, model, filename, e);
                retValue = null;
            }

            return retValue;
        }

        /// <summary>
        /// Add an image of Pool Burning Rate as function of Time
        /// </summary>
        public static Section GetPoolCompositionChartChart(string scName, string model)
        {
            // Charts the burning rate (Mdot) of each mixture component over time in the current
            // mass-per-time unit, with one series per component and no overall series.
            string filename = "Pool Composition Chart";
            Section retValue = null;
            try
            {
                string xtitle = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                string ytitle = "Pool Burning Rate";
                List<string> catNms = new List<string>();
                // This first legend name is replaced by the first component name below, and one
                // name is added per further component, so names and series counts match.
                catNms.Add("Overall Burning Rate ");
                string subTitle = Constants.Model_Name_Dict[model];

                var db = SuperHelper.Db;

                Mixture mix = ObjectCache.Get<Mixture>(db.GetDesc($@"{scName}.scenario.i.Mixture"));
                if (mix.Count == 0)
                {
                    return null;
                }

                // The time keys use the model passed in; for example, model "hcfp" reads
                // scName.scenario.hcfp.o.Time.
                List<double> x = db.GetList(string.Format("{0}.scenario.{1}.o.Time", scName, model));
                for (int i = 0; i < x.Count; i++)
                {
                    x[i] = UnitTool.ToTime(x[i]);
                }

                List<List<double>> y = new List<List<double>>();

                for (int i = 0; i < mix.Count; i++)
                {
                    // Component burning rates use the given model, like the time axis. There is no
                    // overall series in this chart.
                    List<double> dotms = db.GetList(string.Format("{0}.scenario.{1}.o.Mdot.{2}", scName, model, i));
                    for (int i2 = 0; i2 < dotms.Count; i2++)
                    {
                        dotms[i2] = UnitTool.ToMassPerTime(dotms[i2]);
                    }
                    y.Add(dotms);
                    if (i == 0)
                    {
                        catNms[0] = mix.Names[i];
                    }
                    else
                    {
                        catNms.Add(mix.Names[i]);
                    }
                }

                var chart = new BaseLineChart("Pool Burning Rate as a Function of Time", subTitle, xtitle, ytitle, catNms, x, y);
                // On a two-component mixture, catNms ends as the two component names and y holds
                // the two matching series, so the legend and the lines line up one to one.
                retValue = chart.GetChart();
            }
            catch (Exception e)
            {
                Helpers.Global.LogError(scName, model, filename, e);
                retValue = null;
            }

            return retValue;
        }
    }
}
