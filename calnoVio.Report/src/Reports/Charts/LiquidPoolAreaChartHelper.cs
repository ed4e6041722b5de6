/*
 * Builds report chart sections for liquid pool results of one scenario. Each public chart method
 * reads the scenario mixture from ObjectCache through SuperHelper.Db and returns null at once when
 * the mixture has no components. Otherwise it fetches time and result series by keys of the form
 * scName.scenario.model.o.Name and converts them in place to the current display units through
 * UnitTool. It then hands titles, legend names and series to a BaseLineChart or
 * BaseChartLongLegend and returns the GetChart result. GetNumMixtures limits how many component
 * series are drawn, using per-model selections held in Helpers.Global. Any exception is logged
 * with the scenario, the model and a chart label, and null is returned instead of a section.
 */
using calnoVio.DBObj;
using calnoVio.Report.Common;
using calnoVio.Report.Model;
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.ScObj;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using calnoVio.ioUnit;


namespace calnoVio.Report.Reports.Charts
{
    /// <summary>
    /// Holds no state of its own: every call reads the shared database handle, the object cache,
    /// the global selections and the current units afresh.
    /// </summary>
    public static class LiquidPoolAreaChartHelper
    {
        /// <summary>
        /// Add an image of Pool Emission Rate as function of Time
        /// </summary>
        public static Section GetPoolEmissionRateChart(string scName)
        {
            int outNmix = 0;
            Section retValue = null;
            string filename = "Pool Emission Rate Chart";
            try
            {
                // The mass-per-time label is built from the current mass and time units joined by
                // a slash. It is appended to each legend name and to the y-axis title, so every
                // series reads in the same unit.
                string unit_dsp = $@"{UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS)}/{UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME)}";

                var db = SuperHelper.Db;

                List<string> catNms = new List<string>();
                Mixture mix = ObjectCache.Get<Mixture>(db.GetDesc($@"{scName}.scenario.i.Mixture"));
                // An empty mixture ends the method with null before any series is read, and unlike
                // a failure this case is not logged.
                if (mix.Count == 0)
                {
                    return null;
                }
                // The overall series always comes first, in both catNms and y, so the component
                // names added later line up with their series from index 1 onward.
                catNms.Add(string.Format("Overall Pool Mass Loss Rate. {0}", unit_dsp));

                List<double> x;
                // Time values are converted in place, and x serves as the shared x-axis for every
                // series in the chart.
                x = db.GetList($@"{scName}.scenario.lpool.o.Time");
                for (int i = 0; i < x.Count; i++)
                {
                    x[i] = UnitTool.ToTime(x[i]);
                }

                List<List<double>> y = new List<List<double>>();

                List<double> diam = db.GetList($@"{scName}.scenario.lpool.o.Diam");
                List<double> mfl = db.GetList($@"{scName}.scenario.lpool.o.Mflux");
                // Each pool mass flux is multiplied by the area of a circle with the pool diameter
                // at the same step, which gives the overall mass loss rate. For example, a flux of
                // 0.5 and a diameter of 2 give 0.5 × π × 2 × 2 / 4 ≈ 1.571, which is then
                // converted to the current mass-per-time unit.
                for (int i = 0; i < mfl.Count; i++)
                {
                    mfl[i] = mfl[i] * Math.PI * diam[i] * diam[i] / 4.0;
                    mfl[i] = UnitTool.ToMassPerTime(mfl[i]);
                }
                y.Add(mfl);

                // Only the first outNmix components are plotted. A selection of 3 on a 5-component
                // mixture gives 3 component series plus the overall one, and "All" gives all 5.
                outNmix = GetNumMixtures(scName, "lpool");
                for (int i = 0; i < outNmix; i++)
                {
                    List<double> dotms = db.GetList($@"{scName}.scenario.lpool.o.Mdot.{i}");
                    // A missing component series is skipped together with its legend name, so
                    // later names stay matched to the series in y.
                    if (dotms != null)
                    {
                        catNms.Add(string.Format("{0}. {1}", mix.Names[i], unit_dsp));
                        for (int ii = 0; ii < dotms.Count; ii++)
                        {
                            dotms[ii] = UnitTool.ToMassPerTime(dotms[ii]);
                        }
                        y.Add(dotms);
                    }
                }

                // The axis titles read the current display units at call time, so they match the
                // conversions applied above.
                string xtitle = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                string ytitle = string.Format("Pool Emission Rate. {0}", unit_dsp);
                // The title, the axis titles and the subtitle are all tied to the lpool model,
                // whatever the scenario.
                string subTitle = Constants.Model_Name_Dict["lpool"];

                var chart = new BaseLineChart("Pool Emission Rate as a Function of Time", subTitle, xtitle, ytitle, catNms, x, y);
                retValue = chart.GetChart();
            }
            catch (Exception e)
            {
                // A failure at any step, including database reads or chart rendering, is logged
                // under lpool with this chart's label. The caller then gets null, the same value
                // it gets for an empty mixture.
                Helpers.Global.LogError(scName, "lpool", filename, e);
                retValue = null;
            }
            return retValue;
        }

        /// <summary>
        /// Builds the same chart as GetPoolEmissionRateChart, from the same lpool keys and with the
        /// same titles and legend; only the label used in the error log differs.
        /// </summary>
        public static Section GetPoolMassFlowChart(string scName)
        {
            int outNmix = 0;
            Section retValue = null;
            string filename = "Pool Mass Flow Chart";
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
                catNms.Add(string.Format("Overall Pool Mass Loss Rate. {0}", unit_dsp));

                List<double> x;
                x = db.GetList($@"{scName}.scenario.lpool.o.Time");
                for (int i = 0; i < x.Count; i++)
                {
                    x[i] = UnitTool.ToTime(x[i]);
                }

                List<List<double>> y = new List<List<double>>();

                List<double> diam = db.GetList($@"{scName}.scenario.lpool.o.Diam");
                List<double> mfl = db.GetList($@"{scName}.scenario.lpool.o.Mflux");
                for (int i = 0; i < mfl.Count; i++)
                {
                    mfl[i] = mfl[i] * Math.PI * diam[i] * diam[i] / 4.0;
                    mfl[i] = UnitTool.ToMassPerTime(mfl[i]);
                }
                y.Add(mfl);

                outNmix = GetNumMixtures(scName, "lpool");
                for (int i = 0; i < outNmix; i++)
                {
                    List<double> dotms = db.GetList($@"{scName}.scenario.lpool.o.Mdot.{i}");
                    if (dotms != null)
                    {
                        catNms.Add(string.Format("{0}. {1}", mix.Names[i], unit_dsp));
                        for (int ii = 0; ii < dotms.Count; ii++)
                        {
                            dotms[ii] = UnitTool.ToMassPerTime(dotms[ii]);
                        }
                        y.Add(dotms);
                    }
                }

                string xtitle = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                string ytitle = string.Format("Pool Emission Rate. {0}", unit_dsp);
                string subTitle = Constants.Model_Name_Dict["lpool"];

                var chart = new BaseLineChart("Pool Emission Rate as a Function of Time", subTitle, xtitle, ytitle, catNms, x, y);
                retValue = chart.GetChart();
            }
            catch (Exception e)
            {
                Helpers.Global.LogError(scName, "lpool", filename, e);
                retValue = null;
            }
            return retValue;
        }

        //pool composition
        /// <summary>
        /// Add an image of Pool Composition as function of Time
        /// </summary>
        public static Section GetPoolCompositionChartChart(string scName, string model)
        {
            // Unlike the rate charts, this method takes the model as a parameter and has no
            // overall series. It plots the Xpool mass fractions without unit conversion, and the
            // component count still comes from GetNumMixtures for that model.
            int outNmix = 0;
            List<string> catNms = new List<string>();
            Section retValue = null;
            string filename = "Pool Composition Chart";
            try
            {
                string xtitle = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                string ytitle = "Mass Fraction";
                string subTitle = Constants.Model_Name_Dict[model];

                var db = SuperHelper.Db;

                Mixture mix = ObjectCache.Get<Mixture>(db.GetDesc($@"{scName}.scenario.i.Mixture"));
                if (mix.Count == 0)
                {
                    return null;
                }

                List<double> x;
                x = db.GetList($@"{scName}.scenario.{model}.o.Time");
                for (int i = 0; i < x.Count; i++)
                {
                    x[i] = UnitTool.ToTime(x[i]);
                }

                List<List<double>> y = new List<List<double>>();
                outNmix = GetNumMixtures(scName, model);
                for (int i = 0; i < outNmix; i++)
                {
                    // A legend name and a series are added together on each pass, so catNms and y
                    // keep the same length even when a read returns null.
                    catNms.Add(mix.Names[i]);
                    List<double> valueList = db.GetList($@"{scName}.scenario.{model}.o.Xpool.{i}");
                    y.Add(valueList);
                }

                var chart = new BaseLineChart("Pool Composition as a Function of Time", subTitle, xtitle, ytitle, catNms, x, y);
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
        /// Add an image of Mass Loss Rate to Spill Surface as function of Time
        /// </summary>
        public static Section GetMassLossRateToSpillChart(string scName, string model)
        {
            // Plots the overall rate lost to the spill surface (dmsoil) first, then one soil.Mdot
            // series per selected component, with the legend names appended in the same order.
            int outNmix = 0;
            Section retValue = null;
            string filename = "Mass Loss Rate To Spill Surface as A Function of Time";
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

                List<double> x;
                x = db.GetList($@"{scName}.scenario.{model}.o.Time");
                for(int i=0; i<x.Count; i++)
                {
                    x[i] = UnitTool.ToTime(x[i]);
                }

                List<List<double>> y = new List<List<double>>();
                List<double> valueList1 = db.GetList(scName + ".scenario." + model + ".o.dmsoil");
                for (int i = 0; i < valueList1.Count; i++)
                {
                    valueList1[i] = UnitTool.ToMassPerTime(valueList1[i]);
                }
                y.Add(valueList1);
                List<string> catNms = new List<string>();
                // The overall legend name is added after its series but still lands at index 0,
                // because catNms is created empty just before.
                catNms.Add(string.Format("OVERALL RATE LOST TO SPILL SURFACE {0}", unit_dsp));

                outNmix = GetNumMixtures(scName, model);
                for (int i = 0; i < outNmix; i++)
                {
                    // Each component series is converted in place before it is added. A null list
                    // would throw at its Count, and the whole chart would end as a logged null.
                    List<double> valueList = db.GetList(scName + ".scenario." + model + ".o.soil.Mdot." + i);
                    for (int i2 = 0; i2 < valueList.Count; i2++)
                    {        
                        valueList[i2] = UnitTool.ToMassPerTime(valueList[i2]);

                    }
                    y.Add(valueList);
                    catNms.Add(string.Format("{0} {1}", mix.Names[i], unit_dsp));
                }


                var chart = new BaseLineChart("Mass Loss Rate To Spill Surface as A Function of Time", subTitle, xtitle, ytitle, catNms, x, y);
                retValue = chart.GetChart();

            }
            catch (Exception e)
            {
                Helpers.Global.LogError(scName, model, filename, e);
                retValue = null;
            }
            return retValue;
        }

        #region Depth
        /// <summary>
        /// Add an image of Depth 
        /// </summary>
        public static Section GetDepthChart(string scName, string model)
        {
            DBManager db = SuperHelper.Db;
            Section retValue = null;
            string filename = "Depth Chart";
            try
            {
                // prefix is the key root shared by all series of this model; for example, scName
                // "S1" and model "lpool" give "S1.scenario.lpool.".
                string prefix = scName + ".scenario." + model + ".";
                string xtitle = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                string unitD = string.Format(UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                string unitMfl = string.Format(UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
                string ytitle = string.Format("Average Pool Depth {0}", unitMfl);
                string axislable = string.Format("Depth");
                string subTitle = Constants.Model_Name_Dict[model];

                List<Report.Reports.Charts.Common.LegendData> dataList = new List<Report.Reports.Charts.Common.LegendData>();
                dataList.Add(new LegendData { Title = string.Format("Average Pool Depth {0}", unitMfl) });

                // The long-legend chart is created with its single legend entry before any data
                // exists. AddLineData then supplies the one time/depth line.
                BaseChartLongLegend chart = new BaseChartLongLegend(axislable, subTitle, xtitle, ytitle, dataList);

                List<double> pooldpth = db.GetList(prefix + "o.Depth");
                List<double> time = db.GetList(prefix + "o.Time");
                for (int i = 0; i < pooldpth.Count; i++)
                {
                    // Depth is divided by 1000 before conversion to the current length unit, so a
                    // stored 250 becomes 0.25 and then passes through ToLen. Time is converted in
                    // the same pass, index by index.
                    pooldpth[i] = UnitTool.ToLen(pooldpth[i] / 1000.0);
                    if (time != null)
                    {
                        time[i] = UnitTool.ToTime(time[i]);
                    }
                }
                chart.AddLineData(time, pooldpth);
                retValue = chart.GetChart();
            }
            catch (Exception e)
            {
                Helpers.Global.LogError(scName, model,filename, e);
                retValue = null;
            }
            return retValue;
        }
        #endregion

        #region Pool Emission Rate
        /// <summary>
        /// Add an image of  Pool Mass Loss Rate as function of Time
        /// </summary>
        public static Section GetPMLRChart(string scName, string model)
        {
            DBManager db = SuperHelper.Db;
            Section retValue = null;
            string filename = "PMLR Chart";
            try
            {
                string prefix = scName + ".scenario." + model + ".";
                string xtitle = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                string unitD = string.Format(UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                string unitMfl = $@"{UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS)}/{UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME)}";
                string ytitle = $@"Overall Pool Mass Loss Rate {unitMfl}";
                string axislable = string.Format("Pool Mass Loss Rate as A Function of Time");
                string subTitle = Constants.Model_Name_Dict[model];

                List<Report.Reports.Charts.Common.LegendData> dataList = new List<Report.Reports.Charts.Common.LegendData>();
                dataList.Add(new LegendData { Title = $@"Overall Pool Mass Loss Rate {unitMfl}" });

                BaseChartLongLegend chart = new BaseChartLongLegend(axislable, subTitle, xtitle, ytitle, dataList);

                // pmlr and mufl are two reads of the same Mflux key. mufl feeds the area
                // calculation, while pmlr is overwritten with the converted result, so the plotted
                // line keeps the length of the Mflux list.
                List<double> pmlr = db.GetList(prefix + "o.Mflux");
                List<double> mufl = db.GetList(prefix + "o.Mflux");
                List<double> diam = db.GetList(prefix + "o.Diam");
                List<double> time = db.GetList(prefix + "o.Time");
                List<double> outdoorpam = new List<double>();

                for (int i = 0; i < pmlr.Count; i++)
                {
                    if (pmlr != null)
                    {
                        if (mufl != null && diam != null)
                        {
                            double d = diam[i];
                            // rdot is the flux times the circular pool area; with mufl 4 and d 1
                            // it is 4 × π × 1 / 4 ≈ 3.142 before conversion. outdoorpam keeps
                            // these raw rates in step order, and the next line reads them back by
                            // the same index.
                            double rdot = mufl[i] * Math.PI * d * d / 4.0;
                            outdoorpam.Add(rdot);
                        }
                        pmlr[i] = UnitTool.ToMassPerTime(outdoorpam[i]);
                    }
                    if(time != null)
                    {
                        time[i] = UnitTool.ToTime(time[i]);
                    }
                }
                chart.AddLineData(time, pmlr);
                retValue = chart.GetChart();
            }
            catch (Exception e)
            {
                Helpers.Global.LogError(scName, model,filename, e);
                retValue = null;
            }
            return retValue;
        }

        #endregion 

        /// <summary>
        /// Returns how many component series to draw for a scenario and model. With "All" as the
        /// model's selection it returns the whole mixture count; otherwise it parses the selection
        /// and caps it at that count. With 5 components, "3" gives 3, "8" gives 5, and an empty or
        /// unparsable selection gives 0. Errors, including a failed mixture read, are logged and
        /// give 0.
        /// </summary>
        public static int GetNumMixtures(string Name, string strModel)
        {
            DBManager db = SuperHelper.Db;
            int retValue = 0;
            string filename = "Number of Fixtures";
            try
            {
                string strSelNumCompound = string.Empty;
                Mixture mix = ObjectCache.Get<Mixture>(db.GetDesc($@"{Name}.scenario.i.Mixture"));
                int nmix = mix.Count;
                // "lpool", "mugf" and "m2p" each pick their own setting; any other model leaves
                // the selection empty.
                if (strModel == "lpool")
                {
                    strSelNumCompound = Helpers.Global.strSelNumCompounds;
                }
                else if (strModel == "mugf")
                {
                    strSelNumCompound = Helpers.Global.strSelNumCompoundsMugf;
                }
                else if (strModel == "m2p")
                {
                    strSelNumCompound = Helpers.Global.strSelNumCompoundsM2p;
                }
                if (strSelNumCompound == "All")
                {
                    retValue = nmix;
                }
                else
                {
                    // The selected count is compared as a number. If parsing fails, retValue is
                    // set to 0, so no component series are drawn.
                    int.TryParse(strSelNumCompound, out retValue);
                    // The cap keeps the callers' component loops within mix.Names and the stored
                    // Mdot series for the mixture.
                    if (retValue > nmix)
                    {
                        retValue = nmix;
                    }
                }
            }
            catch (Exception e)
            {
                Helpers.Global.LogError(Name, strModel, filename, e);
                retValue = 0;
            }
            return retValue;
        }


    }
}
