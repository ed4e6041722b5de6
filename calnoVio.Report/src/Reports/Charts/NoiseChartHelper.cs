/*
 * Builds report chart Sections from the noise results of one scenario and model, reading lists and
 * 2-D arrays from SuperHelper.Db under keys of the form "{scName}.scenario.{scModel}.o.sound...".
 * Each chart method converts distances with UnitTool.ToLen into the current display length unit.
 * It then passes the values to BaseChart, BaseChartLongLegend or BaseLineChart and returns that
 * chart's Section. The two user-limit polygon methods return a BaseChartNoChart message panel
 * instead when every polygon row matches the first. Each chart method catches any exception, logs
 * it through Helpers.Global.LogError with its chart title, and returns null; IsDataValid screens
 * the optional frequency series.
 */
using calnoVio.ScObj;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using calnoVio.ioUnit;
namespace calnoVio.Report.Reports.Charts
{
  /// <summary>
  /// //// This is a STATIC/Help class...nothing else.
  /// </summary>
  public static class NoiseChartHelper
  {

    /// <summary>
    /// Plots the user-defined limit points (o.sound.user.R against o.sound.user.dB) and the SPL
    /// profile line (o.sound.profile.R against o.sound.profile.dB). It returns null when
    /// o.sound.user.z is missing or when any step throws.
    /// </summary>
    public static Section GetJetdDistanceUserDefinedNoiseLimitsChart(string scName, string scModel)
    {
      Section ret_val = null;
      var db = SuperHelper.Db;
      var chartTitle = "Distance to User Defined Noise Limits";
      try
      {

        // Key prefix for every lookup below; for example, scName "S1" and scModel "Jet" give
        // "S1.scenario.Jet.".
        var sp = $"{scName}.scenario.{scModel}.";
        string Dunit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);

        var XDescription = $"Radial Distance. " + Dunit;   //  All units are in TF - radial distance
        var YDescription = $"Sound Pressure Level. dB";    //  All units are in dB
        var modelTitle = "";

        var dataEleva = db.GetList(sp + "o.sound.user.z");
        if (dataEleva != null)
        {
          // Only the first elevation is used, and it is converted in place so the legend text
          // shows it in the display unit. An empty list throws here and the catch returns null.
          dataEleva[0] = UnitTool.ToLen(dataEleva[0]);

          var legendList = new List<string>();
          legendList.Add($"Relative to Receptor Elevation of {dataEleva[0]} {Dunit}");
          legendList.Add($"Relative to Discharge Origin");

          BaseChart baseChart = new BaseChart(chartTitle, modelTitle, XDescription, YDescription, legendList);
          var dataDB = db.GetList(sp + "o.sound.user.dB");
          var dataR = db.GetList(sp + "o.sound.user.R");
          // Radii are converted one by one inside the list; the dB values are plotted as read,
          // matching the dB axis label.
          for (int i = 0; i < dataR.Count; i++)
          {
            dataR[i] = UnitTool.ToLen(dataR[i]);
          }

          baseChart.AddPointData(dataR, dataDB);

          var dataSPL = db.GetList(sp + "o.sound.profile.dB");  // Units are dB
          var dataSPL_R = db.GetList(sp + "o.sound.profile.R");
          // Profile radii get the same in-place conversion before the profile is drawn as a line.
          for (int i = 0; i < dataSPL_R.Count; i++)
          {
            dataSPL_R[i] = UnitTool.ToLen(dataSPL_R[i]);
          }

          baseChart.AddLineData(dataSPL_R, dataSPL);             // Line chart for distance SPL

          ret_val = baseChart.GetChart();
        }
      }
      catch (Exception ex)
      {
        Helpers.Global.LogError(scName, scModel, chartTitle, ex);
        ret_val = null;
      }

      return ret_val;
    }


    /// <summary>
    /// Gets the SoundPressureLevel at User Defined Limits Footprint Chart 
    /// db results = scenarios.scenario.[model].sound
    /// defined as {plane.x, elevation.z}
    /// </summary>
    /// <param name="scName">Scenario Name</param>
    /// <param name="scModel">Scenario Model</param>
    /// <returns>null if failed, or section if success</returns>
    public static Section GetJetdSoundPresLevelAtUDLimitsChart(string scName, string scModel)
    {
      Section ret_val = null;

      var chartTitle = "Sound Pressure Level at User Defined Limits";

      try
      {
        int i, j;
        var db = SuperHelper.Db;
        // Without o.sound.user.z, the method returns null before any array is read.
        var dataEleva = db.GetList($"{scName}.scenario.{scModel}.o.sound.user.z");
        if (dataEleva == null)
        { return ret_val; }
        double zz = UnitTool.ToLen(dataEleva[0]);
        string Dunit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
        // The "#,0.00##" format shows two to four decimals with digit grouping; for example,
        // 1234.5 prints as 1,234.50 under a culture that groups with commas.
        var chartSubTitle = $"Sound Pressure Level at User Defined Limits. Elevation =  {zz:#,0.00##} {Dunit}";

        var xDescription = $"Downwind Distance. {Dunit}";
        var yDescription = $"Crosswind Distance. {Dunit}";
        var modelTitle = "";

        calnoVio.DBObj.ArrayData dataY;
        // Each row of the poly.x and poly.y arrays is one limit level's polygon, and each column
        // is one vertex. Sizes[0] (levels) and Sizes[1] (vertices) come from the x array and also
        // index y, so y needs at least that shape or the index throws into the catch.
        db.TryGetArray($"{scName}.scenario.{scModel}.o.sound.user.poly.y", out dataY);  // vertical
        var array_y = dataY.ToArray2();

        calnoVio.DBObj.ArrayData dataX;
        db.TryGetArray($"{scName}.scenario.{scModel}.o.sound.user.poly.x", out dataX);
        var array_x = dataX.ToArray2();
        int iI = dataX.Sizes[0];
        int iJ = dataX.Sizes[1];

        // The levels count as identical when every row matches row 0 vertex by vertex. With a
        // single row the loop never runs and the flag stays true, so the no-chart panel is shown.
        bool b_AllEqual = true;
        for (i = 1; i < iI; i++)
        {
          for (j = 0; j < iJ; j++)
          {
            if (array_x[i, j] != array_x[0, j]) { b_AllEqual = false; }
            if (array_y[i, j] != array_y[0, j]) { b_AllEqual = false; }
          }
        }
        // Identical polygons give no footprint to draw, so a BaseChartNoChart with a fixed
        // background colour on its message line is returned instead of a chart.
        if (b_AllEqual)
        {
          chartSubTitle = $"Footprint to Sound Pressure Level at User Defined Limits. Elevation =  {zz:#,0.00##} {Dunit}";
          modelTitle = $"Footprint to User Specified Noise Criteria is NOT Visible at the Receptor Elevation";

          BaseChartNoChart noChart = new BaseChartNoChart(chartSubTitle, modelTitle);
          var brush = new System.Windows.Media.SolidColorBrush();
          brush.Color = System.Windows.Media.Color.FromRgb(194, 214, 154);
          noChart.txtModelTitle.Background = brush;
          ret_val = noChart.GetChart();
          return ret_val;
        }
        double minX = 0;
        double maxX = 0;
        double minY = 0;
        double maxY = 0;

        BaseChartLongLegend baseChart = new BaseChartLongLegend(chartSubTitle, modelTitle, xDescription, yDescription);

        // Add each user defined level
        List<Common.LegendData> legendList = new List<Common.LegendData>();
        // Each row becomes one polygon series after both coordinates are converted to the display
        // unit.
        for (i = 0; i < iI; i++)
        {
          var xx = new List<double>();
          var yy = new List<double>();
          for (j = 0; j < iJ; j++)
          {
            xx.Add(UnitTool.ToLen(array_x[i, j]));
            yy.Add(UnitTool.ToLen(array_y[i, j]));
          }
          double maxxx = xx.Max();
          if (maxX < maxxx)
          {
            maxX = maxxx;
          }

          double minxx = xx.Min();
          if (minX > minxx)
          {
            minX = minxx;
          }

          double maxyy = yy.Max();
          if (maxY < maxyy)
          {
            maxY = maxyy;
          }

          double minyy = yy.Min();
          if (minY > minyy)
          {
            minY = minyy;
          }

          // Skip levels whose maximum extent lies between 1 and 1.05 length units
          if (maxxx >= UnitTool.ToLen(1.000) && maxxx < UnitTool.ToLen(1.05)) { continue; }

          // Get level description
          string title = db.GetDesc($"{scName}.scenario.{scModel}.o.sound.legend.{i}", "");
          // The title is looked up by the original row index i, and entries are added only for
          // rows that are plotted, so skipped rows leave no gap between legend order and polygon
          // order.
          legendList.Add(new Common.LegendData() { Title = title });

          baseChart.AddPolygonData(xx, yy, true, true);
        }

        // Legends are set once after the loop, when the list holds exactly one entry per plotted
        // polygon.
        baseChart.SetLegends(legendList);
        ret_val = baseChart.GetChart();
      }
      catch (System.Exception ex)
      {
        Helpers.Global.LogError(scName, scModel, chartTitle, ex);
        ret_val = null;
      }

      return ret_val;
    }


    /// <summary>
    /// Gets the SoundPressureLevel at User Defined Limits Vertical Chart 
    /// db results = scenarios.scenario.[model].sound
    /// defined as {vertical.y, vertical.x}
    /// </summary>
    /// <param name="scName">Scenario Name</param>
    /// <param name="scModel">Scenario Model</param>
    /// <returns>null if failed, or section if success</returns>
    public static Section GetJetdVertSoundPresLvLUDLimitsChart(string scName, string scModel)
    {
      Section ret_val = null;

      var chartTitle = $"Vertical Sound Pressure Level Profiles at User Defined Limits";

      try
      {
        int i,j;
        var db = SuperHelper.Db;
        var dataEleva = db.GetList($"{scName}.scenario.{scModel}.o.sound.user.z");
        // As in the footprint chart, a missing elevation list ends the method with null before the
        // arrays are read.
        if (dataEleva == null)
        { return ret_val; }
        double zz = UnitTool.ToLen(dataEleva[0]);
        string Dunit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);

        var xDescription = $"Radial Distance. {Dunit}";
        var yDescription = $"Elevation. {Dunit}";
        var modelTitle = "";

        calnoVio.DBObj.ArrayData dataY;
        // Same row-per-level, column-per-vertex layout as the footprint arrays, read from the
        // poly.vertical keys; x is radial distance and y is elevation, per the axis labels.
        db.TryGetArray($"{scName}.scenario.{scModel}.o.sound.user.poly.vertical.y", out dataY);  // vertical
        var array_y = dataY.ToArray2();

        calnoVio.DBObj.ArrayData dataX;
        db.TryGetArray($"{scName}.scenario.{scModel}.o.sound.user.poly.vertical.x", out dataX);
        var array_x = dataX.ToArray2();
        int iI = dataX.Sizes[0];
        int iJ = dataX.Sizes[1];

        // Check all SPL values to see if they are all below user specified limits
        bool b_AllEqual = true;
        // One row, or all rows equal to row 0, leads to the no-chart panel, which here carries the
        // main chart title.
        for (i = 1; i < iI; i++)
        {
          for (j = 0; j < iJ; j++)
          {
            if (array_x[i,j] != array_x[0,j]) { b_AllEqual = false; }
            if (array_y[i,j] != array_y[0,j]) { b_AllEqual = false; }
          }
        }
        if (b_AllEqual)
        {
          modelTitle = $"User Specified Noise criteria were NOT Exceeded";
          BaseChartNoChart noChart = new BaseChartNoChart(chartTitle, modelTitle);
          var brush = new System.Windows.Media.SolidColorBrush();
          brush.Color = System.Windows.Media.Color.FromRgb(194, 214, 154);
          noChart.txtModelTitle.Background = brush;
          ret_val = noChart.GetChart();
          return ret_val;
        }
        double minX = 0;
        double maxX = 0;
        double minY = 0;
        double maxY = 0;

        BaseChartLongLegend baseChart = new BaseChartLongLegend(chartTitle, modelTitle, xDescription, yDescription);

        // Add each user defined level
        List<Common.LegendData> legendList = new List<Common.LegendData>();
        for (i = 0; i < iI; i++)
        {
          var xx = new List<double>();
          var yy = new List<double>();
          for (j = 0; j < iJ; j++)
          {
            xx.Add(UnitTool.ToLen(array_x[i,j]));
            yy.Add(UnitTool.ToLen(array_y[i,j]));
          }
          double maxxx = xx.Max();
          if (maxX < maxxx)
          {
            maxX = maxxx;
          }

          double minxx = xx.Min();
          if (minX > minxx)
          {
            minX = minxx;
          }

          double maxyy = yy.Max();
          if (maxY < maxyy)
          {
            maxY = maxyy;
          }

          double minyy = yy.Min();
          if (minY > minyy)
          {
            minY = minyy;
          }

          // Skip levels whose maximum extent lies between 1 and 1.05 length units
          if (maxxx >= UnitTool.ToLen(1.000) && maxxx < UnitTool.ToLen(1.05)) { continue; }

          // Get level description
          string title = db.GetDesc($"{scName}.scenario.{scModel}.o.sound.legend.{i}", "");
          // As above, the legend title uses the original row index, and skipped rows add neither a
          // legend entry nor a polygon.
          legendList.Add(new Common.LegendData() { Title = title });

          baseChart.AddPolygonData(xx, yy, true, true);
        }

        baseChart.SetLegends(legendList);
        ret_val = baseChart.GetChart();
      }
      catch (System.Exception ex)
      {
        Helpers.Global.LogError(scName, scModel, chartTitle, ex);
        ret_val = null;
      }

      return ret_val;
    }


    /// <summary>
    /// Gets the Sound Pressure Level Atmospheric Attenuation Chart 
    /// db results = scenarios.scenario.{model}.o.sound.profile.Freq and sound.
    /// </summary>
    /// <param name="scName">Scenario Name</param>
    /// <param name="model">Scenario Model</param>
    /// <returns>null if failed, or section if success</returns>
    public static Section GetJetdSoundPresLvlAtmosphericAttenChart(string scName, string model)
    {
      Section ret_val = null;

      var db = SuperHelper.Db;

      var chartTitle = "Sound Pressure Level Atmospheric Attenuation";

      try
      {
        string sp = $"{scName}.scenario.{model}.";
        string Dunit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);

        var xDescription = $"Frequency. Hz";
        var yDescription = $"Attenuation. dB/" + Dunit;

        var chartSubTitle = $"Sound Pressure Level Atmospheric Attenuation";
        // The model title is the fixed text "VaporJet" rather than a value from the database.
        var modelTitle = "VaporJet";
        var legendList = new List<string>();
        legendList.Add($"Attenuation. dB/{Dunit}");

        // Freq supplies the shared x values and Alpha the single y series, which matches the one
        // legend entry.
        var dataFreq = db.GetList(sp + "o.sound.profile.Freq");
        var dataAlpha = db.GetList(sp + "o.sound.profile.Alpha");

        var yLines = new List<List<double>>();
        yLines.Add(dataAlpha);    // Line chart for alpha

        BaseLineChart baseChart = new BaseLineChart(chartSubTitle, modelTitle, xDescription, yDescription, legendList, dataFreq, yLines);
        ret_val = baseChart.GetChart();
      }
      catch (System.Exception ex)
      {
        Helpers.Global.LogError(scName, model, chartTitle, ex);
        ret_val = null;
      }

      return ret_val;
    }


    /// <summary>
    /// Gets the Sound Pressure Level Frequency ProfilesChart 
    /// db results = scenarios.scenario.{model}.o.sound.profile.Freq and sound.
    /// </summary>
    /// <param name="scName">Scenario Name</param>
    /// <param name="scModel">Scenario Model</param>
    /// <returns>null if failed, or section if success</returns>
    public static Section GetJetdFreqProfilesChart(string scName, string scModel)
    {
      Section ret_val = null;

      var chartTitle = "Frequency Profiles";

      try
      {
        var db = SuperHelper.Db;
        string sp = $"{scName}.scenario.{scModel}.";
        string Dunit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);

        // NaN is the default when the key is missing; the converted value is printed unformatted
        // in the subtitle.
        double dataDist = db.GetVal(sp + "o.sound.profile.FreqX", Double.NaN);
        dataDist = UnitTool.ToLen(dataDist);
        var chartSubTitle = $"Frequency Profiles at {dataDist} {Dunit}";

        var xDescription = $"Frequency. Hz";
        var yDescription = $"Sound Pressure Level. dBA";
        var modelTitle = "";

        var dataFreq = db.GetList(sp + "o.sound.profile.Freq");
        var dataSPL = db.GetList(sp + "o.sound.profile.LpA");    // or LwA
        var dataSPLC = db.GetList(sp + "o.sound.profile.LpC");   // or LwC
        var dataSPLI = db.GetList(sp + "o.sound.profile.LpI");   // or LwI
        var dataSPLO = db.GetList(sp + "o.sound.profile.LpO");   // or LwO

        var Elevation = db.GetList(sp + "o.sound.user.z");
        // An empty or null elevation list throws here, and the catch returns null.
        Elevation[0] = UnitTool.ToLen(Elevation[0]);
        // legendList and yLines are filled in pairs below, so legend i always describes yLines[i],
        // in the order flow, combustion, overall, then SPL.
        var legendList = new List<string>();
        var yLines = new List<List<double>>();

        // None of these will be present if JET or DISPER initial release has run only VaporJet and not Power Target
        if (IsDataValid(dataSPLI))
        {
        legendList.Add($"Flow Sound Pressure Level.dB");
        yLines.Add(dataSPLI);   // Line chart for flow SPL
    }
        if (IsDataValid(dataSPLC))
        {
          legendList.Add($"Combustion Sound Pressure Level. dB");
          yLines.Add(dataSPLC);    // Line chart for combustion SPL
        }
        if (IsDataValid(dataSPLO))
        {
          legendList.Add($"Overall Sound Pressure Level. dB");
          yLines.Add(dataSPLO);    // Line chart for overall SPL
       }
        if (IsDataValid(dataSPL))
        {
          legendList.Add($"Sound Pressure Level. dB");
          yLines.Add(dataSPL);       // Line chart for SPL
        }

        // Every series shares dataFreq as x; if none passes IsDataValid, the chart receives an
        // empty list of y series.
        BaseLineChart baseChart = new BaseLineChart(chartSubTitle, modelTitle, xDescription, yDescription, legendList, dataFreq, yLines);
        ret_val = baseChart.GetChart();
      }
      catch (System.Exception ex)
      {
        Helpers.Global.LogError(scName, scModel, chartTitle, ex);
        ret_val = null;
      }

      return ret_val;
    }


    /// <summary>
    /// Gets the OSHA Exposure Time Limits Chart 
    /// db results = scenarios.scenario.{model}.o.sound.profile.dB and tF.
    /// </summary>
    /// <param name="scName">Scenario Name</param>
    /// <param name="scModel">Scenario Model</param>
    /// <returns>null if failed, or section if success</returns>
    public static Section GetJetdGraphOSHAExpTimeLimitsChart(string scName, string scModel)
    {
      Section ret_val = null;

      var chartTitle = "OSHA Exposure Time Limits";

      try
      {
        var db = SuperHelper.Db;
        string sp = $"{scName}.scenario.{scModel}.";
        string Tunit = UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME);
        string Dunit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);

        var elevation = db.GetList(sp + "o.sound.user.z");
        // The first elevation is converted in place and printed in the subtitle with no unit or
        // number format.
        elevation[0] = UnitTool.ToLen(elevation[0]);
        var chartSubTitle = $"OSHA Exposure Time Limits. Elevation= {elevation[0]}" ;

        var xDescription = $"Sound Pressure Level. dBD";
        var yDescription = $"OSHA exposure time limit. {Tunit}";
        var legendList = new List<string>();
        legendList.Add("Allowable Exposure Time");
        var modelTitle = "";

        // Sound level from profile.dB is the x axis, and the single y series is profile.tF, passed
        // as read under the Tunit label.
        var dataDB = db.GetList(sp + "o.sound.profile.dB");  // Units are dB
        var dataTF = db.GetList(sp + "o.sound.profile.tF");  // Units are Time
        var yLines = new List<List<double>>();
        yLines.Add(dataTF);                                    // Line chart for tF - OSHA exposure time

        BaseLineChart baseChart = new BaseLineChart(chartSubTitle, modelTitle, xDescription, yDescription, legendList, dataDB, yLines);
        ret_val = baseChart.GetChart();
      }
      catch (System.Exception ex)
      {
        Helpers.Global.LogError(scName, scModel, chartTitle, ex);
        ret_val = null;
      }

      return ret_val;
    }


    /// <summary>
    /// Gets the Radial Distance to User Specified Noise Limits chart
    /// </summary>
    /// <param name="scName">Scenario Name</param>
    /// <param name="model">Scenario Model</param>
    /// <returns>null if failed, or section if success</returns>
    public static Section GetRadialDistUSNoiseLimits(string scName, string model)
    {
      Section ret_val = null;

      var chartTitle = "Radial Distance to User Specified Noise Limits";

      try
      {
        var db = SuperHelper.Db;
        string sp = $"{scName}.scenario.{model}.";
        string Dunit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);

        var chartSubTitle = "Radial Distance to User Specified Noise Limits";
        var xDescription = $"Radial Distance. {Dunit}";
        var yDescription = $"Sound. dB";
        var modelTitle = "";

        // Reading the elevation first means a null or empty o.sound.user.z list ends in the catch
        // and returns null.
        var dataEleva = db.GetList($"{scName}.scenario.{model}.o.sound.user.z");
        double zz = UnitTool.ToLen(dataEleva[0]);
        var legendList = new List<string>();
        legendList.Add($"Sound. dB");

        var dataDB = db.GetList(sp + "o.sound.user.dB");    // Units are dB
        var dataR = db.GetList(sp + "o.sound.user.R");      // Units are Radial Distance       
        // The loop runs over dataR's count and indexes dataDB with the same i, so dataDB must be
        // at least as long as dataR or the catch returns null. A converted radius of exactly 0
        // becomes 0.000001; for example, {0, 12.5} becomes {0.000001, 12.5}.
        for (int i = 0; i < dataR.Count; i++)
        {
          dataR[i] = UnitTool.ToLen(dataR[i]);
          if (0 == dataR[i]) { dataR[i] = .000001; }
          dataDB[i] = dataDB[i];
        }

        var yLines = new List<List<double>>();
        yLines.Add(dataDB);                                    // Line chart for sound level

        BaseLineChart baseChart = new BaseLineChart(chartSubTitle, modelTitle, xDescription, yDescription, legendList, dataR, yLines);
        ret_val = baseChart.GetChart();
      }
      catch (System.Exception ex)
      {
        Helpers.Global.LogError(scName, model, chartTitle, ex);
        ret_val = null;
      }

      return ret_val;
    }


    /// <summary>
    /// Returns false at the first NaN, infinite, Double.MinValue or Double.MaxValue entry, and true
    /// otherwise, including for an empty list. For example, {60, NaN, 70} stops at index 1 and
    /// returns false. A null list throws NullReferenceException on Count, which the calling chart
    /// method's catch turns into a null Section.
    /// </summary>
    public static bool IsDataValid(List<double> p_data)
    {
      bool ret_val = true;

      for (int i = 0; i < p_data.Count; i++)
      {
        if (Double.IsNaN(p_data[i]) || Double.IsInfinity(p_data[i]) || p_data[i] == Double.MinValue || p_data[i] == Double.MaxValue)
        {
          ret_val = false;
          break;
        }
      }

      return ret_val;
    }



  } // Class
} // NameSpace
