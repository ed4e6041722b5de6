/*
 * Turns a user's chart selection into report blocks for one model run. BuildChart runs a series of
 * independent blocks, one per model key. Each block asks args whether a chart is selected, usually
 * also reads ChartConstants.bUserContinue, calls a chart helper and appends the returned Section
 * to the shared blockList. Blocks are appended in the order the checks appear, so that order is
 * the order of the charts in the report. Helpers receive the run name and usually the key. piping
 * goes only to the ChartHelper getters and a few area charts.
 */
using calnoVio.Report.Model;
using calnoVio.Report.Reports.Charts;
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.Report.Reports.Charts.Linear_Charts;
using calnoVio.Report.Tools;
using System;
using System.Collections.Generic;
using System.Windows.Documents;

namespace calnoVio.Report
{
    public partial class Worker
    {
        /// <summary>
        /// Adds to blockList every chart the user selected for one model run. The model is chosen
        /// by modelKey and the chart types by args. The model checks are separate ifs, not
        /// else-ifs, but each compares against a different literal, so at most one model block
        /// matches. String == is ordinal and case-sensitive, so "LPOOL" matches nothing and adds no
        /// charts. Any exception that reaches the outer catch is only logged. Blocks added before
        /// the throw stay in blockList, so the report can end up with part of a model's charts.
        /// </summary>
        private void BuildChart(List<Block> blockList, string name, string modelKey, Piping piping)
        {

            try
            {
                // key always holds the same value as modelKey. Helpers receive it so they can tell
                // which model's data to read. The pipe, iflow, confined and gexp blocks test key
                // instead of modelKey, which gives the same result.
                var key = modelKey;
                if (modelKey == "m2p")
                {
                    // The m2p charts are gated on raw option slots 41 to 44 instead of HasGraph.
                    // Any nonzero slot runs the helper once, and it adds its own blocks to
                    // blockList. bUserContinue is not read here, so a cancel does not skip this
                    // step.
                    if (args.FixedOptions.GraphOptions[41] != 0 || args.FixedOptions.GraphOptions[42] != 0 || args.FixedOptions.GraphOptions[43] != 0 || args.FixedOptions.GraphOptions[44] != 0)
                    {
                        // The helper receives the whole args and decides inside which of the four
                        // charts to draw.
                        var chartHelper = new Reports.Charts.M2pChartHelper(name);
                        // The helper was built with the run name alone. args carries the selection
                        // it needs to pick among its charts.
                        chartHelper.DrawCharts(blockList, args);
                    }
                }
                if (modelKey == "mugf")
                {
                    // The mugf charts follow the same scheme as m2p, using slots 37 to 40.
                    if (args.FixedOptions.GraphOptions[37] != 0 || args.FixedOptions.GraphOptions[38] != 0 || args.FixedOptions.GraphOptions[39] != 0 || args.FixedOptions.GraphOptions[40] != 0)
                    {
                        // A MugfChartHelper is created only when one of its four slots is set. It
                        // is used for this single call and not kept.
                        var chartHelper = new Reports.Charts.MugfChartHelper(name);
                        chartHelper.DrawCharts(blockList, args);
                    }
                }
                // The liquid pool ChartHelper results are added as returned, with no null check. A
                // null from one of them is appended to blockList, unlike the three
                // LiquidPoolAreaChartHelper sections at the end of this block, which are tested
                // first.
                if (modelKey == "lpool")
                {
                    // ChartConstants.bUserContinue is read again before every chart, not once per
                    // model. A cancel that arrives while one chart is being built stops the charts
                    // after it, but the current chart is still added. The && puts the flag check
                    // after HasGraph, so an unselected chart never depends on the flag.
                    if (args.HasGraph(20, GraphType.LQ_POOL_POOL_DIAMETER) && ChartConstants.bUserContinue)
                        blockList.Add(ChartHelper.GetDiameterChart(name, key, piping));
                    // The same getter answers the HC_POOL_OVERALL_POOL_BURNING_RATE selection in
                    // the hcfp block, called with that block's key.
                    if (args.HasGraph(20, GraphType.LQ_POOL_OVERALL_POOL_DEPTH) && ChartConstants.bUserContinue)
                        blockList.Add(ChartHelper.GetOverallPoolChart(name, key, piping));
                    // This depth profile comes from LiquidPoolAreaChartHelper and takes no piping.
                    // The hcfp depth chart calls ChartHelper.GetDepthChart instead.
                    if (args.HasGraph(20, GraphType.LQ_POOL_DEPTH_PROFILE) && ChartConstants.bUserContinue)
                        blockList.Add(Reports.Charts.LiquidPoolAreaChartHelper.GetDepthChart(name, key));
                    // Like the depth profile, the mass flux profile is requested with name and key
                    // only.
                    if (args.HasGraph(20, GraphType.LQ_POOL_MASS_FLUX_PROFILE) && ChartConstants.bUserContinue)
                        blockList.Add(Reports.Charts.LiquidPoolAreaChartHelper.GetPMLRChart(name, key));
                    // The hcfp block calls GetCHTMChart with the same argument pattern, so both
                    // pool models share one component height chart getter.
                    if (args.HasGraph(20, GraphType.LQ_POOL_COMPONENT_HEIGHT_VS_TIME) && ChartConstants.bUserContinue)
                        blockList.Add(ChartHelper.GetCHTMChart(name, key, piping));
                    if (args.HasGraph(20, GraphType.LQ_POOL_MASS_LOSS_VS_TIME) && ChartConstants.bUserContinue)
                        blockList.Add(ChartHelper.GetMassLossChart(name, key, piping));
                    // The regression rate getter is also reached from hcfp through
                    // HC_POOL_COMPONENT_REGRESSION_RATE.
                    if (args.HasGraph(20, GraphType.LQ_POOL_COMPONENT_REGRESSION_RATE) && ChartConstants.bUserContinue)
                        blockList.Add(ChartHelper.GetRegRateChart(name, key, piping));
                    // GetPMLLFLChart answers the mass-flux-against-time selection. The mass flux
                    // profile above comes from the area helper instead.
                    if (args.HasGraph(20, GraphType.LQ_POOL_MASS_FLUX_VS_TIME) && ChartConstants.bUserContinue)
                        blockList.Add(ChartHelper.GetPMLLFLChart(name, key, piping));
                    // Only the liquid pool block asks for the partial vapor pressure chart. The
                    // hcfp block has no selection that leads to it.
                    if (args.HasGraph(20, GraphType.LQ_POOL_PARTIAL_VAPOR_PRESSURE) && ChartConstants.bUserContinue)
                        blockList.Add(ChartHelper.GetPSVPChart(name, key, piping));
                    // GetDPRChart serves the pool density selection in both pool blocks.
                    if (args.HasGraph(20, GraphType.LQ_POOL_POOL_DENSITY) && ChartConstants.bUserContinue)
                        blockList.Add(ChartHelper.GetDPRChart(name, key, piping));
                    // GetTemperatureChart is shared widely. The hcfp, pipe2p, pipeg and pipel
                    // blocks all call it, each with its own key.
                    if (args.HasGraph(20, GraphType.LQ_POOL_SURROUNDING_TEMPERATURE) && ChartConstants.bUserContinue)
                        blockList.Add(ChartHelper.GetTemperatureChart(name, key, piping));
                    if (args.HasGraph(20, GraphType.LQ_POOL_TEMPERATURE_VS_TIME) && ChartConstants.bUserContinue)
                        blockList.Add(ChartHelper.GetPoolDiameterChart(name, key, piping));
                    // The emission rate getter is given the run name alone, with no key or piping.
                    if (args.HasGraph(20, GraphType.LQ_POOL_EMISSION_RATE) && ChartConstants.bUserContinue)
                    {
                        // Only a non-null section is added. A null result, such as a run with no
                        // emission data, leaves the chart out without an error.
                        var section = LiquidPoolAreaChartHelper.GetPoolEmissionRateChart(name);
                        if (section != null)
                            blockList.Add(section);
                    }
                    // The composition and spill charts are the last liquid pool charts. Both come
                    // from LiquidPoolAreaChartHelper with name and key.
                    if (args.HasGraph(20, GraphType.LQ_POOL_POOL_COMPOSITION_VS_TIME) && ChartConstants.bUserContinue)
                    {
                        var section = LiquidPoolAreaChartHelper.GetPoolCompositionChartChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    // When selected, the spill chart is always the final lpool block in the
                    // report, because it is the last check here.
                    if (args.HasGraph(20, GraphType.LQ_POOL_MASS_LOSS_RATE_TO_SPILL) && ChartConstants.bUserContinue)
                    {
                        var section = LiquidPoolAreaChartHelper.GetMassLossRateToSpillChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                }
                // As in the other blocks, a chart's position in the report follows the order of
                // these checks. Reordering the if statements reorders the charts.
                if (modelKey == "tdrop")
                {
                    // Group 47 holds the droplet trajectory charts. They come in two sets, one
                    // against time and one against downwind distance. Each set goes through the
                    // same five quantities in the same order.
                    if (args.HasGraph(47, GraphType.DROPLET_TRAJ_DROPLET_TRAJECTORY) && ChartConstants.bUserContinue)
                                blockList.Add(DropletTrajectoryChartHelper.GetGraphDropletTrajectory(name, key));
                    // The tdrop getters' results go straight into blockList with no null check, so
                    // a null section is appended as it is.
                    if (args.HasGraph(47, GraphType.DROPLET_TRAJ_DROPLET_VELOCITY_COMPONENTS_VS_TIME) && ChartConstants.bUserContinue)
                                blockList.Add(DropletTrajectoryChartHelper.GetGraphDropletVelocityComponentsVsTime(name, key));
                    if (args.HasGraph(47, GraphType.DROPLET_TRAJ_DROPLET_DIAMETER_VS_TIME) && ChartConstants.bUserContinue)
                                blockList.Add(DropletTrajectoryChartHelper.GetGraphDropletDiameterVsTime(name, key));
                    if (args.HasGraph(47, GraphType.DROPLET_TRAJ_DROPLET_MASS_VS_TIME) && ChartConstants.bUserContinue)
                                blockList.Add(DropletTrajectoryChartHelper.GetGraphDropletMassVsTime(name, key));
                    if (args.HasGraph(47, GraphType.DROPLET_TRAJ_DROPLET_TEMPERATURE_VS_TIME) && ChartConstants.bUserContinue)
                                blockList.Add(DropletTrajectoryChartHelper.GetGraphDropletTemperatureVsTime(name, key));
                    if (args.HasGraph(47, GraphType.DROPLET_TRAJ_DROPLET_FRACTIONS_VS_TIME) && ChartConstants.bUserContinue)
                                blockList.Add(DropletTrajectoryChartHelper.GetGraphDropletFractionsVsTime(name, key));
                    // From here on, the x axis is downwind distance. Each getter pairs with the
                    // time getter of the same quantity above.
                    if (args.HasGraph(47, GraphType.DROPLET_TRAJ_DROPLET_VELOCITY_COMPONENTS_VS_DOWNWIND_DIST) && ChartConstants.bUserContinue)
                                blockList.Add(DropletTrajectoryChartHelper.GetGraphDropletVelocityComponentsVsDownwindDistance(name, key));
                    if (args.HasGraph(47, GraphType.DROPLET_TRAJ_DROPLET_DIAMETER_VS_DOWNWIND_DIST) && ChartConstants.bUserContinue)
                                blockList.Add(DropletTrajectoryChartHelper.GetGraphDropletDiameterVsDownwindDistance(name, key));
                    if (args.HasGraph(47, GraphType.DROPLET_TRAJ_DROPLET_MASS_VS_DOWNWIND_DIST) && ChartConstants.bUserContinue)
                                blockList.Add(DropletTrajectoryChartHelper.GetGraphDropletMassVsDownwindDistance(name, key));
                    if (args.HasGraph(47, GraphType.DROPLET_TRAJ_DROPLET_TEMPERATURE_VS_DOWNWIND_DIST) && ChartConstants.bUserContinue)
                                blockList.Add(DropletTrajectoryChartHelper.GetGraphDropletTemperatureVsDownwindDistance(name, key));
                    if (args.HasGraph(47, GraphType.DROPLET_TRAJ_DROPLET_FRACTIONS_VS_DOWNWIND_DIST) && ChartConstants.bUserContinue)
                                blockList.Add(DropletTrajectoryChartHelper.GetGraphDropletFractionsVsDownwindDistance(name, key));
                }
                // The hydrocarbon pool charts use group 21 and reuse several ChartHelper getters
                // from the liquid pool block, such as diameter, component height, regression rate
                // and mass loss. key is what tells them apart.
                if (modelKey == "hcfp")
                {
                    // This diameter chart is gated by its own group and graph type,
                    // HC_POOL_POOL_DIAMETER in group 21, not the lpool type in group 20. Like the
                    // other ChartHelper results in this block, it is added without a null check.
                    if (args.HasGraph(21, GraphType.HC_POOL_POOL_DIAMETER) && ChartConstants.bUserContinue)
                        blockList.Add(ChartHelper.GetDiameterChart(name, key, piping));
                    // The hcfp depth chart comes from ChartHelper with piping, not from the area
                    // helper the lpool block uses.
                    if (args.HasGraph(21, GraphType.HC_POOL_POOL_DEPTH) && ChartConstants.bUserContinue)
                        blockList.Add(ChartHelper.GetDepthChart(name, key, piping));
                    if (args.HasGraph(21, GraphType.HC_POOL_COMPONENT_HEIGHT_VS_TIME) && ChartConstants.bUserContinue)
                        blockList.Add(ChartHelper.GetCHTMChart(name, key, piping));
                    if (args.HasGraph(21, GraphType.HC_POOL_COMPONENT_REGRESSION_RATE) && ChartConstants.bUserContinue)
                        blockList.Add(ChartHelper.GetRegRateChart(name, key, piping));
                    if (args.HasGraph(21, GraphType.HC_POOL_MASS_LOSS_VS_TIME) && ChartConstants.bUserContinue)
                        blockList.Add(ChartHelper.GetMassLossChart(name, key, piping));
                    if (args.HasGraph(21, GraphType.HC_POOL_POOL_DENSITY) && ChartConstants.bUserContinue)
                        blockList.Add(ChartHelper.GetDPRChart(name, key, piping));
                    // The overall burning rate selection goes through GetOverallPoolChart, the
                    // same getter behind the lpool overall depth chart.
                    if (args.HasGraph(21, GraphType.HC_POOL_OVERALL_POOL_BURNING_RATE) && ChartConstants.bUserContinue)
                        blockList.Add(ChartHelper.GetOverallPoolChart(name, key, piping));
                    // GetPoolBurningRateChart and GetBubPointTempChart are asked for only by this
                    // block.
                    if (args.HasGraph(21, GraphType.HC_POOL_POOL_BURNING_RATE) && ChartConstants.bUserContinue)
                        blockList.Add(ChartHelper.GetPoolBurningRateChart(name, key, piping));
                    if (args.HasGraph(21, GraphType.HC_POOL_BUBBLE_POINT_TEMP_VS_TIME) && ChartConstants.bUserContinue)
                        blockList.Add(ChartHelper.GetBubPointTempChart(name, key, piping));
                    // Surrounding temperature ends the ChartHelper part of the block. The charts
                    // after it are tested for null before they are added.
                    if (args.HasGraph(21, GraphType.HC_POOL_SURROUNDING_TEMPERATURE) && ChartConstants.bUserContinue)
                        blockList.Add(ChartHelper.GetTemperatureChart(name, key, piping));
                    // These three footprint charts come from the area-chart helper and receive
                    // piping, unlike the other null-checked pool sections.
                    if (args.HasGraph(21, GraphType.HC_POOL_FOOTPRINT_FLUX_FLAME_LENGTH_PROFILE) && ChartConstants.bUserContinue)
                    {
                        var section = Reports.Charts.Area_Charts.PoolDiameterChartHelper.GetFootprintFluxFlameChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }
                    // The delayed footprint is a separate selection from the plain one, so one run
                    // can add both, followed by the fatality footprint.
                    if (args.HasGraph(21, GraphType.HC_POOL_DELAYED_FOOTPRINT_FLUX_FLAME_LENGTH_PROFILE) && ChartConstants.bUserContinue)
                    {
                        var section = Reports.Charts.Area_Charts.PoolDiameterChartHelper.GetFootprintDelayedFluxFlameChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(21, GraphType.HC_POOL_FATALITY_FLUX_FLAME_LENGTH_PROFILE) && ChartConstants.bUserContinue)
                    {
                        var section = Reports.Charts.Area_Charts.PoolDiameterChartHelper.GetFootprintFatalityFlameChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(21, GraphType.HC_POOL_POOL_COMPOSITION_VS_TIME) && ChartConstants.bUserContinue)
                    {
                        // hcfp takes its composition and spill charts from
                        // PoolFiresPoolBurningRateWithComponentsChartHelper, not from the liquid
                        // pool helper. The method names match the lpool ones.
                        var section = PoolFiresPoolBurningRateWithComponentsChartHelper.GetPoolCompositionChartChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(21, GraphType.HC_POOL_MASS_LOSS_RATE_TO_SPILL) && ChartConstants.bUserContinue)
                    {
                        var section = PoolFiresPoolBurningRateWithComponentsChartHelper.GetMassLossRateToSpillChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(21, GraphType.HC_POOL_TRANSIENT_POOL_BURNING_RATE) && ChartConstants.bUserContinue)
                    {
                        // The transient burning rate getter receives only the run name.
                        var section = PoolFiresPoolBurningRateWithComponentsChartHelper.GetPoolFiresPoolBurningRateChart(name);
                        if (section != null)
                            blockList.Add(section);
                    }
                }

                // The helper is created before any graph check, so it is built even when no group
                // 46 chart is selected.
                if (modelKey == "lflow")
                {
                    var chartHelper = new LFlowChartHelper(name);
                    if (args.HasGraph(46, GraphType.LUBLIN_SZABLEWSKI_GRAPH_TIME) && ChartConstants.bUserContinue)
                    {
                        // The run name goes to the helper twice, once at construction and again
                        // with each call. No key or piping is passed.
                        var section = chartHelper.GetGraphVCLLiquidLevel(name);
                        if (section != null)
                        {
                            blockList.Add(section);
                        }
                    }

                    // This check and the three after it test only the selection, not
                    // bUserContinue. After a cancel they still run; only the liquid level chart
                    // above is skipped.
                    if (args.HasGraph(46, GraphType.LUBLIN_SZABLEWSKI_LIQUID_VOLUME_VS_TIME))
                    {
                        var section = chartHelper.GetGraphVCLLiquidVolume(name);
                        if (section != null)
                        {
                            blockList.Add(section);
                        }
                    }

                    if (args.HasGraph(46, GraphType.LUBLIN_SZABLEWSKI_LIQUID_MASS_VS_TIME))
                    {
                        var section = chartHelper.GetGraphVCLLiquidMass(name);
                        if (section != null)
                        {
                            blockList.Add(section);
                        }
                    }

                    if (args.HasGraph(46, GraphType.LUBLIN_SZABLEWSKI_MASS_FLOW_RATE))
                    {
                        var section = chartHelper.GetGraphVCLMassFlowRate(name);
                        if (section != null)
                        {
                            blockList.Add(section);
                        }
                    }
                    // Mass flux is the last lflow chart. Every lflow section is tested for null
                    // before it is added.
                    if (args.HasGraph(46, GraphType.LUBLIN_SZABLEWSKI_MASS_FLUX))
                    {
                        var section = chartHelper.GetGraphVCLMassFlux(name);
                        if (section != null)
                        {
                            blockList.Add(section);
                        }
                    }
                }

                if (modelKey == "jetd")
                {
                    // The JETD charts use group 16. Footprint and path charts take only the name.
                    // Centerline and contour charts also take key.
                    if (args.HasGraph(16, GraphType.JETD_JET_PATH) && ChartConstants.bUserContinue)
                    {
                        // The jet path and projected footprint getters receive no key, so the
                        // model key that reached this block is not passed to them.
                        var section = VaporJetChartHelper.GetJetPathChart(name);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(16, GraphType.JETD_PROJECTED_FOOTPRINT) && ChartConstants.bUserContinue)
                    {
                        var section = VaporJetChartHelper.GetProjectedFootprintChart(name);
                        if (section != null)
                            blockList.Add(section);
                    }
                    // The centreline charts that take key follow in a fixed order: concentration,
                    // velocity, vapor density and then temperature.
                    if (args.HasGraph(16, GraphType.JETD_JET_CENTERLINE_CONCENTRATION) && ChartConstants.bUserContinue)
                    {
                        var section = VaporJetChartHelper.GetCenterlineConcenChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(16, GraphType.JETD_JET_CENTERLINE_VELOCITY) && ChartConstants.bUserContinue)
                    {
                        var section = VaporJetChartHelper.GetCenterlineVelocityChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(16, GraphType.JETD_JET_CENTERLINE_VAPOR_DENSITY) && ChartConstants.bUserContinue)
                    {
                        var section = VaporJetChartHelper.GetCenterlineDensityChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(16, GraphType.JETD_JET_CENTERLINE_VAPOR_TEMPERATURE) && ChartConstants.bUserContinue)
                    {
                        var section = VaporJetChartHelper.GetCenterlineTempChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    // The angle chart is requested only for jetd. None of the other jet blocks has
                    // an angle selection.
                    if (args.HasGraph(16, GraphType.JETD_JET_CENTERLINE_ANGLE) && ChartConstants.bUserContinue)
                    {
                        var section = VaporJetChartHelper.GetGraphCenterlineAngleChartJetd(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(16, GraphType.JETD_VERTICAL_JET_CENTERLINE_VAPOR_ENTRAINMENT) && ChartConstants.bUserContinue)
                    {
                        var section = VaporJetChartHelper.GetGraphVerticalCenterlineChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(16, GraphType.JETD_JET_CENTERLINE_ARRIVAL_TIME) && ChartConstants.bUserContinue)
                    {
                        var section = VaporJetChartHelper.GetGraphArrivalTimeChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    // The user-defined concentration charts come as a vertical jet-path view and a
                    // projected footprint view, each with its own selection. The flammable contour
                    // pair below is built the same way.
                    if (args.HasGraph(16, GraphType.JETD_USER_DEF_CONCENTRATIONS_JET_PATH_VERT) && ChartConstants.bUserContinue)
                    {
                        var section = VaporJetChartHelper.GetJetdDefinedConcentrationsJetPathVertChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(16, GraphType.JETD_USER_DEF_CONCENTRATIONS_PROJECTED_FP) && ChartConstants.bUserContinue)
                    {
                        var section = VaporJetChartHelper.GetJetdDefinedConcentrationsProjectedFootprintChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }

                    if (args.HasGraph(16, GraphType.JETD_FLAMMABLE_CONTOURS_JET_PATH_VERT) && ChartConstants.bUserContinue)
                    {
                        var section = VaporJetChartHelper.GetJetdFlammableContoursJetPathVertChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(16, GraphType.JETD_FLAMMBALE_CONTOURS_PROJECTED_FP) && ChartConstants.bUserContinue)
                    {
                        var section = VaporJetChartHelper.GetJetdFlammableContoursProjectedFootprintChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    // The noise charts use the shared NoiseChartHelper and are identified only by
                    // name and key. The same six calls appear again for gfjet, 2pfjet and 2pjet,
                    // each gated by its own group and graph type.
                    if (args.HasGraph(16, GraphType.JETD_DIST_USER_DEFINED_NOISE_LIMITS) && ChartConstants.bUserContinue)
                    {
                        var section = NoiseChartHelper.GetJetdDistanceUserDefinedNoiseLimitsChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(16, GraphType.JETD_SOUND_PRES_LVL_AT_UD_LIMITS) && ChartConstants.bUserContinue)
                    {
                        var section = NoiseChartHelper.GetJetdSoundPresLevelAtUDLimitsChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(16, GraphType.JETD_VERT_SOUND_PRES_LVL_UD_LIMITS) && ChartConstants.bUserContinue)
                    {
                        var section = NoiseChartHelper.GetJetdVertSoundPresLvLUDLimitsChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(16, GraphType.JETD_SOUND_PRES_LVL_AT_ATMOSPHERIC_ATTEN) && ChartConstants.bUserContinue)
                    {
                        var section = NoiseChartHelper.GetJetdSoundPresLvlAtmosphericAttenChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(16, GraphType.JETD_FREQ_PROFILES) && ChartConstants.bUserContinue)
                    {
                        var section = NoiseChartHelper.GetJetdFreqProfilesChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(16, GraphType.JETD_OSHA_EXPOSURE_TIME_LIMITS_VS_DIST) && ChartConstants.bUserContinue)
                    {
                        var section = NoiseChartHelper.GetJetdGraphOSHAExpTimeLimitsChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                }

                if (modelKey == "gfjet")
                {
                    // The gas flame jet charts use group 17.
                    if (args.HasGraph(17, GraphType.GFJET_FLUX_CONTOURS) && ChartConstants.bUserContinue)
                    {
                        // The first five gfjet charts come from GasFlameJetChartHelper with the
                        // run name only, not from GasFlameJetLinearChartHelper.
                        var section = GasFlameJetChartHelper.GetFluxContoursChart(name);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(17, GraphType.GFJET_VERTICAL_PROFILES) && ChartConstants.bUserContinue)
                    {
                        var section = GasFlameJetChartHelper.GetVerticalThermalChart(name);
                        if (section != null)
                            blockList.Add(section);
                    }
                    // Noise contours come as a plain chart and a vertical chart, chosen by two
                    // separate selections.
                    if (args.HasGraph(17, GraphType.GFJET_NOISE_CONTOURS) && ChartConstants.bUserContinue)
                    {
                        var section = GasFlameJetChartHelper.GetNoiseContoursChart(name);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(17, GraphType.GFJET_VERTICAL_NOISE_CONTOURS) && ChartConstants.bUserContinue)
                    {
                        var section = GasFlameJetChartHelper.GetVerticalNoiseContoursChart(name);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(17, GraphType.GFJET_JET_PATH) && ChartConstants.bUserContinue)
                    {
                        var section = GasFlameJetChartHelper.GetJetPathChart(name);
                        if (section != null)
                            blockList.Add(section);
                    }

                    // From here on the charts come from the linear-chart helper and take key as
                    // well as name.
                    if (args.HasGraph(17, GraphType.GFJET_RADIAL_PROFILE) && ChartConstants.bUserContinue)
                    {
                        // GetRadialChart reads "o.r" and "o.Ur" under "<name>.scenario.<key>.".
                        // For name "Run 1" and key "gfjet", the x list is "Run
                        // 1.scenario.gfjet.o.r". If either list is missing, or the x list is
                        // empty, it returns null and nothing is added.
                        var section = GasFlameJetLinearChartHelper.GetRadialChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }

                    if (args.HasGraph(17, GraphType.GFJET_CENTERLIE_FLAME_VELOCITY) && ChartConstants.bUserContinue)
                    {
                        // The linear getters catch their own exceptions, log them and return null.
                        // A failure in one of these four charts therefore leaves the chart out
                        // without reaching the outer catch.
                        var section = GasFlameJetLinearChartHelper.GetCenterlineVelocityChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }

                    if (args.HasGraph(17, GraphType.GFJET_CENTERLIE_FLAME_TEMP) && ChartConstants.bUserContinue)
                    {
                        var section = GasFlameJetLinearChartHelper.GetCenterlineTempChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }

                    if (args.HasGraph(17, GraphType.GFJET_CENTERLIE_FLAME_DENSITY) && ChartConstants.bUserContinue)
                    {
                        var section = GasFlameJetLinearChartHelper.GetCenterlineDensityChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }

                    if (args.HasGraph(17, GraphType.GFJET_JETD_JET_CENTERLINE) && ChartConstants.bUserContinue)
                    {
                        // This getter builds GasFlameJetCenterlineProfileChartVM, the same view
                        // model Build receives below for GFJET_CENTERLINE_FLAME_PROFILE. It has no
                        // try of its own, so a throw here reaches the outer catch and stops every
                        // later chart of the run.
                        var section = GasFlameJetLinearChartHelper.GetJetCenterlineChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(17, GraphType.GFJET_JETD_DIST_USER_DEFINED_NOISE_LIMITS) && ChartConstants.bUserContinue)
                    {
                        // The gfjet noise selections are the GFJET_JETD types in group 17, not the
                        // JETD types of group 16. Selecting noise for jetd therefore does not add
                        // it here.
                        var section = NoiseChartHelper.GetJetdDistanceUserDefinedNoiseLimitsChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(17, GraphType.GFJET_JETD_SOUND_PRES_LVL_AT_UD_LIMITS) && ChartConstants.bUserContinue)
                    {
                        var section = NoiseChartHelper.GetJetdSoundPresLevelAtUDLimitsChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(17, GraphType.GFJET_JETD_VERT_SOUND_PRES_LVL_UD_LIMITS) && ChartConstants.bUserContinue)
                    {
                        var section = NoiseChartHelper.GetJetdVertSoundPresLvLUDLimitsChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(17, GraphType.GFJET_JETD_SOUND_PRES_LVL_AT_ATMOSPHERIC_ATTEN) && ChartConstants.bUserContinue)
                    {
                        var section = NoiseChartHelper.GetJetdSoundPresLvlAtmosphericAttenChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(17, GraphType.GFJET_JETD_FREQ_PROFILES) && ChartConstants.bUserContinue)
                    {
                        var section = NoiseChartHelper.GetJetdFreqProfilesChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(17, GraphType.GFJET_JETD_GRAPH_OSHA_EXP_TIME_LIMITS) && ChartConstants.bUserContinue)
                    {
                        var section = NoiseChartHelper.GetJetdGraphOSHAExpTimeLimitsChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }

                    // The radial noise chart is available only in the gfjet block.
                    if (args.HasGraph(17, GraphType.GFJET_RADIAL_PROP) && ChartConstants.bUserContinue)
                    {
                        var section = NoiseChartHelper.GetRadialDistUSNoiseLimits(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }

                    // Build takes the group index, the graph type and a chart view model. The view
                    // model is constructed before Build runs, even if the graph is not selected.
                    // No bUserContinue check is done here.
                    Build(blockList, 17, GraphType.GFJET_CENTERLINE_FLAME_PROFILE, new Reports.Charts.ChartVM.GasFlameJetCenterlineProfileChartVM(name, key));
                    // The Build calls run in a fixed order, so these view-model charts come after
                    // the radial noise chart in the report: profile, flux, then the four fatality
                    // and burn charts.
                    Build(blockList, 17, GraphType.GFJET_THERMAL_FLUX_ON_CENTERLINE, new Reports.Charts.ChartVM.ThermalRadiationFluxChartVM(name, key));
                    // All four thermal effect charts use FatalityChartVM. Only the Fatality value
                    // passed in tells them apart.
                    Build(blockList, 17, GraphType.GFJET_UNPROTECTED_CENTERLINE_THERMAL_FATALITY, new Reports.Charts.ChartVM.FatalityChartVM(Reports.Charts.ChartVM.Fatality.Unprotected, name, key));
                    Build(blockList, 17, GraphType.GFJET_PROTECTED_CENTERLINE_THERMAL_FATALITY, new Reports.Charts.ChartVM.FatalityChartVM(Reports.Charts.ChartVM.Fatality.Protected, name, key));
                    Build(blockList, 17, GraphType.GFJET_FIRST_DEGREE_BURN_CENTERLINE, new Reports.Charts.ChartVM.FatalityChartVM(Reports.Charts.ChartVM.Fatality.First_degree_burn, name, key));
                    Build(blockList, 17, GraphType.GFJET_SECOND_DEGREE_BURN_CENTERLINE, new Reports.Charts.ChartVM.FatalityChartVM(Reports.Charts.ChartVM.Fatality.Second_degree_burn, name, key));

                }
                if (modelKey == "uvce")
                {

                    // The UVCE blast charts use group 24. The multi, strehlow and shock blocks
                    // below call the same ChartHelper blast getters with groups 29, 30 and 28.
                    if (args.HasGraph(24, GraphType.OPPEAKDIST) && ChartConstants.bUserContinue)
                    {
                        // Each blast result is tested for null before it is added, so a run with
                        // no overpressure data simply has no chart here.
                        Section section = ChartHelper.GetOverpressureDistanceChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }

                    if (args.HasGraph(24, GraphType.IMPULSEDIST) && ChartConstants.bUserContinue)
                    {
                        Section section = ChartHelper.GetImpulseDistanceChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }

                    if (args.HasGraph(24, GraphType.DURATIONDIST) && ChartConstants.bUserContinue)
                    {
                        // A DURATIONDIST selection adds this duration chart and, at the end of the
                        // block, the TNT overpressure footprint as well.
                        Section section = ChartHelper.GetPostivePhaseDurationDistanceChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }

                    if (args.HasGraph(24, GraphType.AREADIST) && ChartConstants.bUserContinue)
                    {
                        // AREADIST likewise adds both this area chart and the structural damage
                        // footprint at the end of the block.
                        Section section = ChartHelper.GetOverpressureAreaChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }

                    if (args.HasGraph(24, GraphType.FROSIDEREARPROF) && ChartConstants.bUserContinue)
                    {
                        // The combined front-side-rear chart and the four profile charts after it
                        // each have their own graph type, so any subset of them can be added.
                        Section section = ChartHelper.GetFrontSideRearChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }

                    if (args.HasGraph(24, GraphType.BUILDINGFRAMEPRESPROFILE) && ChartConstants.bUserContinue)
                    {
                        Section section = ChartHelper.GetBuildingFrameChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }

                    if (args.HasGraph(24, GraphType.FRONTPRESPROFILE) && ChartConstants.bUserContinue)
                    {
                        Section section = ChartHelper.GetFrontChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }

                    if (args.HasGraph(24, GraphType.SIDEPRESPROFILE) && ChartConstants.bUserContinue)
                    {
                        Section section = ChartHelper.GetSideChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }

                    if (args.HasGraph(24, GraphType.REARPRESPROFILE) && ChartConstants.bUserContinue)
                    {
                        Section section = ChartHelper.GetRearChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }

                    // This check repeats DURATIONDIST, so the footprint appears after all nine
                    // ChartHelper charts, not next to the duration chart.
                    if (args.HasGraph(24, GraphType.DURATIONDIST) && ChartConstants.bUserContinue)
                    {
                        // TNTEquivalChartHelper receives name and key only; piping is not passed.
                        Section section = Reports.Charts.Linear_Charts.TNTEquivalChartHelper.GetOverpresFootprintChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }

                    // AREADIST is tested a second time here, which makes the damage footprint the
                    // last UVCE chart.
                    if (args.HasGraph(24, GraphType.AREADIST) && ChartConstants.bUserContinue)
                    {
                        Section section = Reports.Charts.Linear_Charts.TNTEquivalChartHelper.GetOverpresFootprintStrucDamageChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }


                }

                if (modelKey == "multi")
                {
                    // Multi has no impulse-distance chart. Its list is otherwise the UVCE
                    // ChartHelper set.
                    if (args.HasGraph(29, GraphType.OPPEAKDIST) && ChartConstants.bUserContinue)
                    {
                        // Unlike UVCE, the multi block ends with the rear profile and has no TNT
                        // footprint charts.
                        Section section = ChartHelper.GetOverpressureDistanceChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }


                    if (args.HasGraph(29, GraphType.DURATIONDIST) && ChartConstants.bUserContinue)
                    {
                        Section section = ChartHelper.GetPostivePhaseDurationDistanceChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);


                    }

                    if (args.HasGraph(29, GraphType.AREADIST) && ChartConstants.bUserContinue)
                    {
                        Section section = ChartHelper.GetOverpressureAreaChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }

                    if (args.HasGraph(29, GraphType.FROSIDEREARPROF) && ChartConstants.bUserContinue)
                    {
                        Section section = ChartHelper.GetFrontSideRearChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }

                    if (args.HasGraph(29, GraphType.BUILDINGFRAMEPRESPROFILE) && ChartConstants.bUserContinue)
                    {
                        Section section = ChartHelper.GetBuildingFrameChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }

                    if (args.HasGraph(29, GraphType.FRONTPRESPROFILE) && ChartConstants.bUserContinue)
                    {
                        Section section = ChartHelper.GetFrontChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }

                    if (args.HasGraph(29, GraphType.SIDEPRESPROFILE) && ChartConstants.bUserContinue)
                    {
                        Section section = ChartHelper.GetSideChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }

                    if (args.HasGraph(29, GraphType.REARPRESPROFILE) && ChartConstants.bUserContinue)
                    {
                        Section section = ChartHelper.GetRearChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }

                }

                if (modelKey == "strehlow")
                {
                    if (args.HasGraph(30, GraphType.OPPEAKDIST) && ChartConstants.bUserContinue)
                    {
                        // Strehlow uses its own overpressure-distance getter. The rest of its
                        // charts are shared with UVCE and multi.
                        Section section = ChartHelper.GetOverpressureDistanceChartStrehlow(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }

                    if (args.HasGraph(30, GraphType.IMPULSEDIST) && ChartConstants.bUserContinue)
                    {
                        Section section = ChartHelper.GetImpulseDistanceChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }

                    if (args.HasGraph(30, GraphType.DURATIONDIST) && ChartConstants.bUserContinue)
                    {
                        Section section = ChartHelper.GetPostivePhaseDurationDistanceChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }

                    if (args.HasGraph(30, GraphType.AREADIST) && ChartConstants.bUserContinue)
                    {
                        Section section = ChartHelper.GetOverpressureAreaChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }

                    if (args.HasGraph(30, GraphType.FROSIDEREARPROF) && ChartConstants.bUserContinue)
                    {
                        Section section = ChartHelper.GetFrontSideRearChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }

                    if (args.HasGraph(30, GraphType.BUILDINGFRAMEPRESPROFILE) && ChartConstants.bUserContinue)
                    {
                        Section section = ChartHelper.GetBuildingFrameChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }

                    if (args.HasGraph(30, GraphType.FRONTPRESPROFILE) && ChartConstants.bUserContinue)
                    {
                        Section section = ChartHelper.GetFrontChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }

                    if (args.HasGraph(30, GraphType.SIDEPRESPROFILE) && ChartConstants.bUserContinue)
                    {
                        Section section = ChartHelper.GetSideChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }

                    if (args.HasGraph(30, GraphType.REARPRESPROFILE) && ChartConstants.bUserContinue)
                    {
                        Section section = ChartHelper.GetRearChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }

                }

                // Shock adds at most three charts and has no area, profile or footprint
                // selections.
                if (modelKey == "shock")
                {
                    // The shock charts are plotted against distance from the centre, not against
                    // plain distance. Their graph types are different from the other blast models.
                    if (args.HasGraph(28, GraphType.OPPEAKCENT) && ChartConstants.bUserContinue)
                    {
                        Section section = ChartHelper.GetOverpressurePostivePhaseChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }

                    if (args.HasGraph(28, GraphType.OVERPRESCENT) && ChartConstants.bUserContinue)
                    {
                        Section section = ChartHelper.GetOverpressureDistanceFromCenter(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }

                    if (args.HasGraph(28, GraphType.POSPHASEDURCENT) && ChartConstants.bUserContinue)
                    {
                        Section section = ChartHelper.GetPositivePhaseDistanceFromCenterChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }
                    
                }

                if (modelKey == "tkop")//1Phase TNT chart
                {
                    // The tkop charts have no graph types of their own. Selecting OPPEAKDIST in
                    // group 25 or in group 26 turns on all four charts below.
                    if (args.HasGraph(25, GraphType.OPPEAKDIST) || args.HasGraph(26, GraphType.OPPEAKDIST))
                        if (ChartConstants.bUserContinue)
                        {
                            // The outer if has no braces, so it governs only the nested if. Each
                            // of the four charts therefore evaluates HasGraph again before it
                            // tests bUserContinue.
                            Section section = ChartHelper.GetOverpressureDistanceChart(name, key, piping);
                            if (section != null)
                                blockList.Add(section);
                        }
                    if (args.HasGraph(25, GraphType.OPPEAKDIST) || args.HasGraph(26, GraphType.OPPEAKDIST))
                        if (ChartConstants.bUserContinue)
                        {
                            // With OPPEAKDIST selected in group 26 only, HasGraph(25, …) is false
                            // and HasGraph(26, …) is true. The || still passes, so all four charts
                            // are considered.
                            Section section = ChartHelper.GetImpulseDistanceChart(name, key, piping);
                            if (section != null)
                                blockList.Add(section);
                        }
                    if (args.HasGraph(25, GraphType.OPPEAKDIST) || args.HasGraph(26, GraphType.OPPEAKDIST))
                        if (ChartConstants.bUserContinue)
                        {
                            Section section = ChartHelper.GetPostivePhaseDurationDistanceChart(name, key, piping);
                            if (section != null)
                                blockList.Add(section);
                        }
                    if (args.HasGraph(25, GraphType.OPPEAKDIST) || args.HasGraph(26, GraphType.OPPEAKDIST))
                        if (ChartConstants.bUserContinue)
                        {
                            Section section = ChartHelper.GetOverpressureAreaChart(name, key, piping);
                            if (section != null)
                                blockList.Add(section);
                        }
                }

                if (modelKey == "tkop2p")//2Phase 1-side_on TNT chart
                {
                    if (args.HasGraph(26, GraphType.OPPEAKDIST) || args.HasGraph(26, GraphType.OPPEAKDIST))
                        if (ChartConstants.bUserContinue)
                        {
                            // tkop2p adds the same four ChartHelper charts as tkop, with its own
                            // key passed to each getter.
                            Section section = ChartHelper.GetOverpressureDistanceChart(name, key, piping);
                            if (section != null)
                                blockList.Add(section);
                        }
                    if (args.HasGraph(26, GraphType.OPPEAKDIST) || args.HasGraph(26, GraphType.OPPEAKDIST))
                        if (ChartConstants.bUserContinue)
                        {
                            Section section = ChartHelper.GetImpulseDistanceChart(name, key, piping);
                            if (section != null)
                                blockList.Add(section);
                        }
                    if (args.HasGraph(26, GraphType.OPPEAKDIST) || args.HasGraph(26, GraphType.OPPEAKDIST))
                        if (ChartConstants.bUserContinue)
                        {
                            Section section = ChartHelper.GetPostivePhaseDurationDistanceChart(name, key, piping);
                            if (section != null)
                                blockList.Add(section);
                        }
                    if (args.HasGraph(26, GraphType.OPPEAKDIST) || args.HasGraph(26, GraphType.OPPEAKDIST))
                        if (ChartConstants.bUserContinue)
                        {
                            Section section = ChartHelper.GetOverpressureAreaChart(name, key, piping);
                            if (section != null)
                                blockList.Add(section);
                        }
                }

                // The two-phase flame jet charts use group 31. They use the GFJET_2P graph types
                // for the profile charts and the plain GFJET types for the Build view models at
                // the end.
                if (modelKey == "2pfjet")
                {

                    if (args.HasGraph(31, GraphType.GFJET_2P_RADIAL_VELOCITY_PROFILE) && ChartConstants.bUserContinue)
                    {
                        // The three radial profiles come first, in the order velocity,
                        // temperature, density, all from GasFlamejet2pChartHelper with key.
                        var section = GasFlamejet2pChartHelper.GetVelocityProfileChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(31, GraphType.GFJET_2P_RADIAL_TEMPERATURE_PROFILE) && ChartConstants.bUserContinue)
                    {
                        var section = GasFlamejet2pChartHelper.GetTempProfileChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(31, GraphType.GFJET_2P_RADIAL_DENSITY_PROFILE) && ChartConstants.bUserContinue)
                    {
                        var section = GasFlamejet2pChartHelper.GetDensityProfileChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(31, GraphType.GFJET_2P_MIXTURE_OVERALL_FUEL_CONCEN) && ChartConstants.bUserContinue)
                    {
                        var section = GasFlamejet2pChartHelper.GetMixtureOverallConcenChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(31, GraphType.GFJET_2P_MIXTURE_WATER_VAPOR_FRACTION) && ChartConstants.bUserContinue)
                    {
                        var section = GasFlamejet2pChartHelper.GetWaterVaporFractionChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(31, GraphType.GFJET_2P_FLAME_PROFILES) && ChartConstants.bUserContinue)
                    {
                        var section = GasFlamejet2pChartHelper.GetVerticalThermalChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(31, GraphType.GFJET_2P_MIXTURE_VAPOR_FRACTION) && ChartConstants.bUserContinue)
                    {
                        var section = GasFlamejet2pChartHelper.GetMixtureVaporFractionChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(31, GraphType.GFJET_2P_DISPEERSION_TIME) && ChartConstants.bUserContinue)
                    {
                        // The dispersion time type is shared with 2pjet, and only group 31 or 35
                        // decides which model's chart it selects.
                        var section = GasFlamejet2pChartHelper.GetDispersionTimeChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(31, GraphType.GFJET_2P_CENTER_FLAME_HORIZONTAL_THERMAL_PROFILES) && ChartConstants.bUserContinue)
                    {
                        // The horizontal thermal radiation chart has no counterpart in the 2pjet
                        // block.
                        var section = GasFlamejet2pChartHelper.GetHorizontalThermalRadiationChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(31, GraphType.GFJET_2P_JET_PATH) && ChartConstants.bUserContinue)
                    {
                        // This jet path getter takes key, unlike the gfjet and jetd path getters,
                        // which take only the name.
                        var section = GasFlamejet2pChartHelper.GetJetPathChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }


                    if (args.HasGraph(31, GraphType.GFJET_2P_FLAME_JETD_DIST_USER_DEFINED_NOISE_LIMITS) && ChartConstants.bUserContinue)
                    {
                        // The noise selections here are the GFJET_2P_FLAME_JETD types. 2pjet uses
                        // the GFJET_2P_JETD types for the same six getters.
                        var section = NoiseChartHelper.GetJetdDistanceUserDefinedNoiseLimitsChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(31, GraphType.GFJET_2P_FLAME_JETD_SOUND_PRES_LVL_AT_UD_LIMITS) && ChartConstants.bUserContinue)
                    {
                        var section = NoiseChartHelper.GetJetdSoundPresLevelAtUDLimitsChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(31, GraphType.GFJET_2P_FLAME_JETD_VERT_SOUND_PRES_LVL_UD_LIMITS) && ChartConstants.bUserContinue)
                    {
                        var section = NoiseChartHelper.GetJetdVertSoundPresLvLUDLimitsChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(31, GraphType.GFJET_2P_FLAME_JETD_SOUND_PRES_LVL_AT_ATMOSPHERIC_ATTEN) && ChartConstants.bUserContinue)
                    {
                        var section = NoiseChartHelper.GetJetdSoundPresLvlAtmosphericAttenChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(31, GraphType.GFJET_2P_FLAME_JETD_FREQ_PROFILES) && ChartConstants.bUserContinue)
                    {
                        var section = NoiseChartHelper.GetJetdFreqProfilesChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(31, GraphType.GFJET_2P_FLAME_JETD_GRAPH_OSHA_EXP_TIME_LIMITS) && ChartConstants.bUserContinue)
                    {
                        var section = NoiseChartHelper.GetJetdGraphOSHAExpTimeLimitsChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }

                    // This is the same Build set as gfjet, but gated by group 31, so each model's
                    // selection is separate.
                    Build(blockList, 31, GraphType.GFJET_CENTERLINE_FLAME_PROFILE, new Reports.Charts.ChartVM.GasFlameJetCenterlineProfileChartVM(name, key));
                    // The flux, fatality and burn charts follow the centreline profile in the same
                    // order as in gfjet.
                    Build(blockList, 31, GraphType.GFJET_THERMAL_FLUX_ON_CENTERLINE, new Reports.Charts.ChartVM.ThermalRadiationFluxChartVM(name, key));
                    Build(blockList, 31, GraphType.GFJET_UNPROTECTED_CENTERLINE_THERMAL_FATALITY, new Reports.Charts.ChartVM.FatalityChartVM(Reports.Charts.ChartVM.Fatality.Unprotected, name, key));
                    Build(blockList, 31, GraphType.GFJET_PROTECTED_CENTERLINE_THERMAL_FATALITY, new Reports.Charts.ChartVM.FatalityChartVM(Reports.Charts.ChartVM.Fatality.Protected, name, key));
                    Build(blockList, 31, GraphType.GFJET_FIRST_DEGREE_BURN_CENTERLINE, new Reports.Charts.ChartVM.FatalityChartVM(Reports.Charts.ChartVM.Fatality.First_degree_burn, name, key));
                    Build(blockList, 31, GraphType.GFJET_SECOND_DEGREE_BURN_CENTERLINE, new Reports.Charts.ChartVM.FatalityChartVM(Reports.Charts.ChartVM.Fatality.Second_degree_burn, name, key));

                }
                // 2pjet has no Build calls, so the centreline profile, flux and fatality
                // view-model charts are never added for this model.
                if (modelKey == "2pjet")
                {
                    // The two-phase jet charts use group 35 with the same GFJET_2P graph types as
                    // 2pfjet. The group index is what keeps the two selections apart.
                    if (args.HasGraph(35, GraphType.GFJET_2P_RADIAL_VELOCITY_PROFILE) && ChartConstants.bUserContinue)
                    {
                        // Gasjet2pChartHelper supplies every chart here except the noise charts.
                        // Its method names mirror the 2pfjet helper's for the shared types.
                        var section = Gasjet2pChartHelper.GetVelocityProfileChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(35, GraphType.GFJET_2P_RADIAL_TEMPERATURE_PROFILE) && ChartConstants.bUserContinue)
                    {
                        var section = Gasjet2pChartHelper.GetTempProfileChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(35, GraphType.GFJET_2P_RADIAL_DENSITY_PROFILE) && ChartConstants.bUserContinue)
                    {
                        var section = Gasjet2pChartHelper.GetDensityProfileChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(35, GraphType.GFJET_2P_MIXTURE_OVERALL_FUEL_CONCEN) && ChartConstants.bUserContinue)
                    {
                        var section = Gasjet2pChartHelper.GetMixtureOverallConcenChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(35, GraphType.GFJET_2P_MIXTURE_WATER_VAPOR_FRACTION) && ChartConstants.bUserContinue)
                    {
                        var section = Gasjet2pChartHelper.GetWaterVaporFractionChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(35, GraphType.GFJET_2P_MIXTURE_VAPOR_FRACTION) && ChartConstants.bUserContinue)
                    {
                        var section = Gasjet2pChartHelper.GetMixtureVaporFractionChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(35, GraphType.GFJET_2P_DISPEERSION_TIME) && ChartConstants.bUserContinue)
                    {
                        var section = Gasjet2pChartHelper.GetDispersionTimeChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(35, GraphType.GFJET_2P_IGNITION) && ChartConstants.bUserContinue)
                    {
                        // GFJET_2P_IGNITION adds the footprint chart. The 2pfjet block tests no
                        // such selection.
                        var section = Gasjet2pChartHelper.GetFootprint(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(35, GraphType.GFJET_2P_JET_PATH) && ChartConstants.bUserContinue)
                    {
                        var section = Gasjet2pChartHelper.GetJetPathChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(35, GraphType.GFJET_2P_USER_DEF_CONCENTRATIONS_JET_PATH_VERT) && ChartConstants.bUserContinue)
                    {
                        // The user-defined and flammable concentration charts below have no
                        // counterpart in 2pfjet.
                        var section = Gasjet2pChartHelper.Get2pJetDefinedConcentrationsJetPathVertChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(35, GraphType.GFJET_2P_USER_DEF_CONCENTRATIONS_PROJECTED_FP) && ChartConstants.bUserContinue)
                    {
                        var section = Gasjet2pChartHelper.Get2pJetDefinedConcentrationsProjectedFootprintChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(35, GraphType.GFJET_2P_FLAMMABLE_CONTOURS_JET_PATH_VERT) && ChartConstants.bUserContinue)
                    {
                        var section = Gasjet2pChartHelper.Get2pJetFlammableContoursJetPathVertChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(35, GraphType.GFJET_2P_FLAMMABLE_CONTOURS_PROJECTED_FP) && ChartConstants.bUserContinue)
                    {
                        var section = Gasjet2pChartHelper.Get2pJetFlammableContoursProjectedFootprintChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(35, GraphType.GFJET_2P_JETD_DIST_USER_DEFINED_NOISE_LIMITS) && ChartConstants.bUserContinue)
                    {
                        var section = NoiseChartHelper.GetJetdDistanceUserDefinedNoiseLimitsChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(35, GraphType.GFJET_2P_JETD_SOUND_PRES_LVL_AT_UD_LIMITS) && ChartConstants.bUserContinue)
                    {
                        var section = NoiseChartHelper.GetJetdSoundPresLevelAtUDLimitsChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(35, GraphType.GFJET_2P_JETD_VERT_SOUND_PRES_LVL_UD_LIMITS) && ChartConstants.bUserContinue)
                    {
                        var section = NoiseChartHelper.GetJetdVertSoundPresLvLUDLimitsChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(35, GraphType.GFJET_2P_JETD_SOUND_PRES_LVL_AT_ATMOSPHERIC_ATTEN) && ChartConstants.bUserContinue)
                    {
                        var section = NoiseChartHelper.GetJetdSoundPresLvlAtmosphericAttenChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(35, GraphType.GFJET_2P_JETD_FREQ_PROFILES) && ChartConstants.bUserContinue)
                    {
                        var section = NoiseChartHelper.GetJetdFreqProfilesChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(35, GraphType.GFJET_2P_JETD_GRAPH_OSHA_EXP_TIME_LIMITS) && ChartConstants.bUserContinue)
                    {
                        var section = NoiseChartHelper.GetJetdGraphOSHAExpTimeLimitsChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                }

                if (modelKey == "vcfire")
                {
                    // The vapor cloud fire charts use group 32. Only the source-strength chart
                    // goes through ChartHelper with piping.
                    if (args.HasGraph(32, GraphType.VCFIRE_SOURCE) && ChartConstants.bUserContinue)
                    {
                        // GetSourceStrengthChart is asked for only in this block.
                        var section = ChartHelper.GetSourceStrengthChart(name, key, piping);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(32, GraphType.VCFIRE_FOOTPRINT_IRRADIANCE_FLAME_PROFILE) && ChartConstants.bUserContinue)
                    {
                        // GetChart reads "<name>.scenario.vcfire.o.flux.levels" and then one
                        // downwind and one crosswind list per level. With no levels, or no level
                        // that has both lists, it returns null and nothing is added.
                        var section = VaporFireChartHelper.GetChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(32, GraphType.VCFIRE_FOOTPRINT_FLAMMABLE_FLAME_PROFILE) && ChartConstants.bUserContinue)
                    {
                        // This getter reads the same layout under "o.conc." instead of "o.flux.",
                        // titled for the user-specified concentrations.
                        var section = VaporFireChartHelper.GetFootprintToUserSpecConcentrationChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                }

                if (modelKey == "fball")
                {
                    // The fireball charts use group 33.
                    if (args.HasGraph(33, GraphType.FIREBALL_TO_CALC_DISTANCE) && ChartConstants.bUserContinue)
                    {
                        // All four fireball getters take name and key and are tested for null, so
                        // a missing result drops only its own chart.
                        var section = FireballChartHelper.GetCalcDistanceChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(33, GraphType.FIREBALL_CALC_RADIANT_HEAT) && ChartConstants.bUserContinue)
                    {
                        var section = FireballChartHelper.GetCalcRadiantHeatChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(33, GraphType.FIREBALL_THERMAL_RADIATION) && ChartConstants.bUserContinue)
                    {
                        var section = FireballChartHelper.GetThermalRadiationFootprintChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(33, GraphType.FIREBALL_THERMAL_FATALITY) && ChartConstants.bUserContinue)
                    {
                        var section = FireballChartHelper.GetThermalRadiationFootprintFataChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                }

                if (modelKey == "wcurt")
                {
                    // The water spray charts use group 34. Several getters serve two graph types
                    // and are told apart by their optional bool argument.
                    if (args.HasGraph(34, GraphType.WATER_SPRAY_FOOTPRINT_WATER_ONTO_CHEMICAL_FLAME_LENGTH) && ChartConstants.bUserContinue)
                    {
                        // The first three water spray charts each have one selection and are
                        // called without the bool.
                        var section = WaterSprayChartHelper.GetFootprintWaterToChemChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(34, GraphType.WATER_SPRAY_WATER_CURTAIN_CONCENTRATION) && ChartConstants.bUserContinue)
                    {
                        var section = WaterSprayChartHelper.GetConcentrationChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(34, GraphType.WATER_SPRAY_WATER_CURTAIN_FOOTPRINT_IRRADIANCE_FLAME_PROFILE) && ChartConstants.bUserContinue)
                    {
                        var section = WaterSprayChartHelper.GetFootprintChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(34, GraphType.WATER_SPRAY_NOZZLE_FLOW_RATE_VS_PRESSURE_RATIO) && ChartConstants.bUserContinue)
                    {
                        // GetWaterSpraySprayNozzleChart gets true for the plain type and false for
                        // the VERT type below. The other paired getters get true only for VERT and
                        // use their default otherwise.
                        var section = WaterSprayChartHelper.GetWaterSpraySprayNozzleChart(name, key, true);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(34, GraphType.WATER_SPRAY_AIR_ENTRAINMENT_VS_PRESSURE_RATIO) && ChartConstants.bUserContinue)
                    {
                        var section = WaterSprayChartHelper.GetWaterSprayAirEntrainmentChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(34, GraphType.WATER_SPRAY_DROPLET_RESIDENCE_TIME_VS_DIAM) && ChartConstants.bUserContinue)
                    {
                        var section = WaterSprayChartHelper.GetWaterDropletResideTimeChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(34, GraphType.WATER_SPRAY_DROPLET_AND_AIR_VELOCITY_VS_DIST) && ChartConstants.bUserContinue)
                    {
                        var section = WaterSprayChartHelper.GetWaterSprayDropletAndAirVelocityChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(34, GraphType.WATER_SPRAY_NOZZLE_FLOW_RATE_VS_PRESSURE_RATIO_VERT) && ChartConstants.bUserContinue)
                    {
                        var section = WaterSprayChartHelper.GetWaterSpraySprayNozzleChart(name, key, false);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(34, GraphType.WATER_SPRAY_AIR_ENTRAINMENT_VS_PRESSURE_RATIO_VERT) && ChartConstants.bUserContinue)
                    {
                        var section = WaterSprayChartHelper.GetWaterSprayAirEntrainmentChart(name, key, true);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(34, GraphType.WATER_SPRAY_DROPLET_RESIDENCE_TIME_VS_DIAM_VERT) && ChartConstants.bUserContinue)
                    {
                        var section = WaterSprayChartHelper.GetWaterDropletResideTimeChart(name, key, true);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(34, GraphType.WATER_SPRAY_DROPLET_AND_AIR_VELOCITY_VS_DIST_VERT) && ChartConstants.bUserContinue)
                    {
                        var section = WaterSprayChartHelper.GetWaterSprayDropletAndAirVelocityChart(name, key, true);
                        if (section != null)
                            blockList.Add(section);
                    }
                }
                
                if (modelKey == "fdur")
                {
                    // The finite-duration Gaussian charts use group 19.
                    if (args.HasGraph(19, GraphType.GAUSSIAN_FINITE_DISTANCE_FLAMMABLE_LENGTH) && ChartConstants.bUserContinue)
                    {
                        // Each finite-duration chart is a separate selection with its own getter.
                        // The footprint and contour charts come in plain and VERT pairs.
                        var section = GaussianFiniteChartHelper.GetFootprintToUserSpecifiedConcentrationChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(19, GraphType.GAUSSIAN_FINITE_DISTANCE_VERTICAL_PROFILE) && ChartConstants.bUserContinue)
                    {
                        var section = GaussianFiniteChartHelper.GetVerticalProfileChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(19, GraphType.GAUSSIAN_FINITE_DISTANCE_CENTER_LINE_CONCENTRATION_PROFILES) && ChartConstants.bUserContinue)
                    {
                        var section = GaussianFiniteChartHelper.GetConcentrationChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(19, GraphType.GAUSSIAN_FINITE_DISTANCE_ISOPLETH_AREA) && ChartConstants.bUserContinue)
                    {
                        // The isopleth area chart has no vertical variant.
                        var section = GaussianFiniteChartHelper.GetIsoplethAreaChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(19, GraphType.GAUSSIAN_FINITE_DISTANCE_MULTIPLE_USER_DEFINED_FLAMMABLE_VERT) && ChartConstants.bUserContinue)
                    {
                        var section = GaussianFiniteChartHelper.GetMultipleUserDefinedVerticalChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(19, GraphType.GAUSSIAN_FINITE_DISTANCE_MULTIPLE_USER_DEFINED_FLAMMABLE) && ChartConstants.bUserContinue)
                    {
                        var section = GaussianFiniteChartHelper.GetMutipleUserDefineFootprintChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(19, GraphType.GAUSSIAN_FINITE_DISTANCE_FLAMMABLE_CONTOURS) && ChartConstants.bUserContinue)
                    {
                        var section = GaussianFiniteChartHelper.GetFlammableContoursFootprintChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(19, GraphType.GAUSSIAN_FINITE_DISTANCE_FLAMMABLE_CONTOURS_VERT) && ChartConstants.bUserContinue)
                    {
                        var section = GaussianFiniteChartHelper.GetFlammableContoursVertChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                }

                // igpc and igp share one chart list and one selection group, 18. A selection
                // applies to both models.
                if (modelKey == "igpc" || modelKey == "igp")
                {
                    // With modelKey "igp" or "igpc", the same fifteen checks run, and key passes
                    // the matching text to each getter.
                    if (args.HasGraph(18, GraphType.GAUSSIAN_PUFF_SOURCE_STRENGTH) && ChartConstants.bUserContinue)
                    {
                        var section = GaussianPuffChartHelper.GetSourceStregthChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(18, GraphType.GAUSSIAN_PUFF_SOURCE_DIM_PUFF_RADIUS) && ChartConstants.bUserContinue)
                    {
                        var section = GaussianPuffChartHelper.GetSourceDimensionChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(18, GraphType.GAUSSIAN_PUFF_PUFFPUFF_CENTERLINE_CONC_PPM) && ChartConstants.bUserContinue)
                    {
                        // There are two centreline concentration selections, each with its own
                        // getter. Either one can be added without the other.
                        var section = GaussianPuffChartHelper.GetConcentrationToUserPPMChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(18, GraphType.GAUSSIAN_PUFF_PUFFPUFF_CENTERLINE_CONC_USER) && ChartConstants.bUserContinue)
                    {
                        if (ChartConstants.bUserContinue)
                        {
                            var section = GaussianPuffChartHelper.GetConcentrationToUserChart(name, key);
                            if (section != null)
                                blockList.Add(section);
                        }
                    }
                    if (args.HasGraph(18, GraphType.GAUSSIAN_PUFF_TOTAL_DOSAGE_ST_AT_USER) && ChartConstants.bUserContinue)
                    {
                        var section = GaussianPuffChartHelper.GetDosageStUserChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(18, GraphType.GAUSSIAN_PUFF_PROBABILITY_OF_FATALITY) && ChartConstants.bUserContinue)
                    {
                        // Probability of fatality has a plain variant and an OPT variant. Each
                        // footprint family below repeats that split with a VERT view.
                        var section = GaussianPuffChartHelper.GetProbabilityOfFatalityChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(18, GraphType.GAUSSIAN_PUFF_OPT_PROBABILITY_OF_FATALITY) && ChartConstants.bUserContinue)
                    {
                        var section = GaussianPuffChartHelper.GetOptProbabilityOfFatalityChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(18, GraphType.GAUSSIAN_PUFF_FOOTPRINT_TO_USER_SPECIFIED) && ChartConstants.bUserContinue)
                    {
                        var section = GaussianPuffChartHelper.GetFootprintToUserSpecConcentrationChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(18, GraphType.GAUSSIAN_PUFF_FOOTPRINT_TO_USER_SPECIFIED_VERT) && ChartConstants.bUserContinue)
                    {
                        var section = GaussianPuffChartHelper.GetFootprintToUserSpecConcentrationChartVert(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(18, GraphType.GAUSSIAN_PUFF_FOOTPRINT_TO_USER_OVERALL_DOSAGE) && ChartConstants.bUserContinue)
                    {
                        var section = GaussianPuffChartHelper.GetFootprintToUserSpecDosageChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(18, GraphType.GAUSSIAN_PUFF_FOOTPRINT_TO_USER_OVERALL_DOSAGE_VERT) && ChartConstants.bUserContinue)
                    {
                        var section = GaussianPuffChartHelper.GetFootprintToUserSpecDosageVertChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(18, GraphType.GAUSSIAN_PUFF_FOOTPRINT_FOOTPRINT_TO_PROB_OF_FAT) && ChartConstants.bUserContinue)
                    {
                        var section = GaussianPuffChartHelper.GetFootprintToUserSpecFatalityChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(18, GraphType.GAUSSIAN_PUFF_FOOTPRINT_FOOTPRINT_TO_PROB_OF_FAT_VERT) && ChartConstants.bUserContinue)
                    {
                        var section = GaussianPuffChartHelper.GetFootprintToUserSpecFatalityChartVert(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(18, GraphType.GAUSSIAN_PUFF_FOOTPRINT_FOOTPRINT_TO_PROB_OF_OPT_FAT) && ChartConstants.bUserContinue)
                    {
                        var section = GaussianPuffChartHelper.GetFootprintToUserSpecFatalityOPTChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(18, GraphType.GAUSSIAN_PUFF_FOOTPRINT_FOOTPRINT_TO_PROB_OF_OPT_FAT_VERT) && ChartConstants.bUserContinue)
                    {
                        var section = GaussianPuffChartHelper.GetFootprintToUserSpecFatalityOPTChartVert(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                }

                if (modelKey == "ihgas") //pureheavyInstant
                {
                    // The instantaneous heavy gas charts use group 22.
                    if (args.HasGraph(22, GraphType.HEAVY_INSTANTANEOUS_CENTERLINE_CONCEN) && ChartConstants.bUserContinue)
                    {
                        // All seven instantaneous heavy gas charts take name and key and are
                        // tested for null before they are added.
                        var section = HeavyInstantaneousChartHelper.GetConcentrationChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(22, GraphType.HEAVY_INSTANTANEOUS_VAPOR_CENTERLINE_TEMP) && ChartConstants.bUserContinue)
                    {
                        var section = HeavyInstantaneousChartHelper.GetTempChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(22, GraphType.HEAVY_INSTANTANEOUS_VAPOR_DENSITY) && ChartConstants.bUserContinue)
                    {
                        var section = HeavyInstantaneousChartHelper.GetDensityChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(22, GraphType.HEAVY_INSTANTANEOUS_VAPOR_MOLE_FRACT) && ChartConstants.bUserContinue)
                    {
                        var section = HeavyInstantaneousChartHelper.GetMixVaporMoleChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(22, GraphType.HEAVY_INSTANTANEOUS_FACTOR_BY_VAPOR) && ChartConstants.bUserContinue)
                    {
                        var section = HeavyInstantaneousChartHelper.GetFactVaporChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(22, GraphType.HEAVY_INSTANTANEOUS_FOOTPRINT_TO_SPECIFIED) && ChartConstants.bUserContinue)
                    {
                        // ihgas calls GetFootprintToSpecChart here, where chgas calls
                        // GetFootprintToUserSpecConcentrationChart for its footprint.
                        var section = HeavyInstantaneousChartHelper.GetFootprintToSpecChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(22, GraphType.HEAVY_INSTANTANEOUS_FLAMMABLE_CONTOURS_VERT) && ChartConstants.bUserContinue)
                    {
                        var section = HeavyInstantaneousChartHelper.GetFlammableContoursVertChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                }

                if (modelKey == "chgas") //pureheavyCont
                {
                    // The continuous heavy gas charts use group 23. The list mirrors the ihgas
                    // one, with its own helper.
                    if (args.HasGraph(23, GraphType.HEAVY_CONTINUOUS_VAPOR_CENTERLINE_CONC) && ChartConstants.bUserContinue)
                    {
                        var section = HeavyContinChartHelper.GetConcentrationChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(23, GraphType.HEAVY_CONTINUOUS_VAPOR_CENTERLINE_TEMPERATURE) && ChartConstants.bUserContinue)
                    {
                        var section = HeavyContinChartHelper.GetTempChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(23, GraphType.HEAVY_CONTINUOUS_VAPOR_DENSITY) && ChartConstants.bUserContinue)
                    {
                        var section = HeavyContinChartHelper.GetDensityChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(23, GraphType.HEAVY_CONTINUOUS_VAPPOR_MOLE_FRACT) && ChartConstants.bUserContinue)
                    {
                        var section = HeavyContinChartHelper.GetMixVaporMoleChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(23, GraphType.HEAVY_CONTINUOUS_FACTOR_BY_VAPOR) && ChartConstants.bUserContinue)
                    {
                        var section = HeavyContinChartHelper.GetFactVaporChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(23, GraphType.HEAVY_CONTINUOUS_FOOTPRINT_TO_SPECIFIED) && ChartConstants.bUserContinue)
                    {
                        var section = HeavyContinChartHelper.GetFootprintToUserSpecConcentrationChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(23, GraphType.HEAVY_CONTINUOUS_FLAMMABLE_CONTOURS_VERT) && ChartConstants.bUserContinue)
                    {
                        var section = HeavyContinChartHelper.GetFlammableContoursVertChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                }

                if (modelKey == "pb1")
                {
                    // The SLAB dispersion charts use group 36.
                    if (args.HasGraph(36, GraphType.Gaussian_Slab_Cont_Custom_Max_Cloud_Conc) && ChartConstants.bUserContinue)
                    {
                        // The five SLAB charts are added in the order maximum concentration,
                        // maximum time concentration, cloud height, cloud duration, footprint.
                        var section = SLABChartHelper.GetMaxCloudConcentrationChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(36, GraphType.Gaussian_Slab_Cont_Custom_Max_Cloud_Concen_Cloudward_Dist) && ChartConstants.bUserContinue)
                    {
                        var section = SLABChartHelper.GetMaxTimeConcentrationChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(36, GraphType.Gaussian_Slab_Cont_Custom_Cloud_Height) && ChartConstants.bUserContinue)
                    {
                        var section = SLABChartHelper.GetCloudHeightChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(36, GraphType.Gaussian_Slab_Cont_Custom_Cloud_Duration) && ChartConstants.bUserContinue)
                    {
                        var section = SLABChartHelper.GetCloudDurationChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                    if (args.HasGraph(36, GraphType.Gaussian_Slab_Cont_Custom_Footprint) && ChartConstants.bUserContinue)
                    {
                        var section = SLABChartHelper.GetFootprintToUserSpecConcentrationChart(name, key);
                        if (section != null)
                            blockList.Add(section);
                    }
                }

                if (modelKey == "missile")
                {
                    // The missile charts use group 27. Trajectory, velocity and acceleration are
                    // plotted against both time and distance.
                    if (args.HasGraph(27, GraphType.MISSILE_TRAJECTORY_PROFILE) && ChartConstants.bUserContinue)
                    {
                            // Each missile getter is called with name and key. The distance and
                            // time variants are separate selections, so selecting both adds two
                            // charts.
                            var section = MissileChartHelper.GetTrajYVsXChart(name, key);
                            if (section != null)
                                blockList.Add(section);
                    }
                    if (args.HasGraph(27, GraphType.MISSILE_EVAL_VS_TIME) && ChartConstants.bUserContinue)
                    {
                            var section = MissileChartHelper.GetEvalVsTimeChart(name, key);
                            if (section != null)
                                blockList.Add(section);
                    }
                    if (args.HasGraph(27, GraphType.MISSILE_HORIZO_DIS_VS_DOWNW_TIME) && ChartConstants.bUserContinue)
                    {
                            var section = MissileChartHelper.GetHorizDistVsTimeChart(name, key);
                            if (section != null)
                                blockList.Add(section);
                    }
                    if (args.HasGraph(27, GraphType.MISSILE_VELOCI_VS_DOWNW_DIST) && ChartConstants.bUserContinue)
                    {
                            var section = MissileChartHelper.GetVelocityVsXChart(name, key);
                            if (section != null)
                                blockList.Add(section);
                    }
                    if (args.HasGraph(27, GraphType.MISSILE_VELOCI_VS_DOWNW_TIME) && ChartConstants.bUserContinue)
                    {
                            var section = MissileChartHelper.GetVelocityVsTimeChart(name, key);
                            if (section != null)
                                blockList.Add(section);
                    }
                    if (args.HasGraph(27, GraphType.MISSILE_MASS_ACCELE_VS_DOWNW_DIST) && ChartConstants.bUserContinue)
                    {
                            var section = MissileChartHelper.GetAccelVsXChart(name, key);
                            if (section != null)
                                blockList.Add(section);
                    }
                    if (args.HasGraph(27, GraphType.MISSILE_MASS_ACCELE_VS_DOWNW_TIME) && ChartConstants.bUserContinue)
                    {
                            var section = MissileChartHelper.GetAccelVsTime(name, key);
                            if (section != null)
                                blockList.Add(section);
                    }
                }

                if (modelKey == "indoor")
                {
                    // The helper is created once and reused for every indoor chart. It is built
                    // even when nothing in group 45 is selected.
                    var chartHelper = new IndoorChartHelper(name);

                    if (args.HasGraph(45, GraphType.INDOOR_PRESSURE_HISTORY) && ChartConstants.bUserContinue)
                    {
                        // The helper already holds name from its construction, yet each call
                        // passes name and key again.
                        var section = chartHelper.GetPressureHistory(name, key);
                        if (section != null)
                        {
                            blockList.Add(section);
                        }
                    }
                    if (args.HasGraph(45, GraphType.INDOOR_TEMPERATURE_HISTORY) && ChartConstants.bUserContinue)
                    {
                        var section = chartHelper.GetTemperatureHistory(name, key);
                        if (section != null)
                        {
                            blockList.Add(section);
                        }
                    }
                    if (args.HasGraph(45, GraphType.INDOOR_PRESSURE_VS_TEMPERATURE) && ChartConstants.bUserContinue)
                    {
                        var section = chartHelper.GetPressureVsTemperature(name, key);
                        if (section != null)
                        {
                            blockList.Add(section);
                        }
                    }
                    if (args.HasGraph(45, GraphType.INDOOR_VENTING_HISTORY) && ChartConstants.bUserContinue)
                    {
                        var section = chartHelper.GetVentingHistory(name, key);
                        if (section != null)
                        {
                            blockList.Add(section);
                        }
                    }
                    if (args.HasGraph(45, GraphType.INDOOR_FLOW_REDUCTION_FACTOR) && ChartConstants.bUserContinue)
                    {
                        var section = chartHelper.FlowReductionFactor(name, key);
                        if (section != null)
                        {
                            blockList.Add(section);
                        }
                    }
                    if (args.HasGraph(45, GraphType.INDOOR_THERMAL_INTERTIA_HISTORY) && ChartConstants.bUserContinue)
                    {
                        var section = chartHelper.ThermalInertiaHistory(name, key);
                        if (section != null)
                        {
                            blockList.Add(section);
                        }
                    }
                    if (args.HasGraph(45, GraphType.INDOOR_TEMP_RATE_RISE_HISTORY) && ChartConstants.bUserContinue)
                    {
                        var section = chartHelper.TemperatureRiseRateHistory(name, key);
                        if (section != null)
                        {
                            blockList.Add(section);
                        }
                    }
                    if (args.HasGraph(45, GraphType.INDOOR_PRESSURE_RATE_RISE_HISTORY) && ChartConstants.bUserContinue)
                    {
                        var section = chartHelper.PressureRiseRateHistory(name, key);
                        if (section != null)
                        {
                            blockList.Add(section);
                        }
                    }
                    if (args.HasGraph(45, GraphType.INDOOR_CONTENTS_MASS_HISTORY) && ChartConstants.bUserContinue)
                    {
                        var section = chartHelper.EnclosureContentsMassHistory(name, key);
                        if (section != null)
                        {
                            blockList.Add(section);
                        }
                    }
                    if (args.HasGraph(45, GraphType.INDOOR_CRITICAL_PRESS_RATIO_HISTORY) && ChartConstants.bUserContinue)
                    {
                        var section = chartHelper.CriticalPressureRatioHistory(name, key);
                        if (section != null)
                        {
                            blockList.Add(section);
                        }
                    }
                    if (args.HasGraph(45, GraphType.INDOOR_CRITICAL_TEMP_RATIO_HISTORY) && ChartConstants.bUserContinue)
                    {
                        var section = chartHelper.IndoorCriticalTemperatureRatioHistory(name, key);
                        if (section != null)
                        {
                            blockList.Add(section);
                        }
                    }
                    if (args.HasGraph(45, GraphType.INDOOR_TEMP_VS_RATE_RISE) && ChartConstants.bUserContinue)
                    {
                        var section = chartHelper.TemperatureRiseRateVsTemperature(name, key);
                        if (section != null)
                        {
                            blockList.Add(section);
                        }
                    }
                    if (args.HasGraph(45, GraphType.INDOOR_PRESS_VS_RATE_RISE) && ChartConstants.bUserContinue)
                    {
                        var section = chartHelper.PressureRiseRateVsTemperature(name, key);
                        if (section != null)
                        {
                            blockList.Add(section);
                        }
                    }
                    if (args.HasGraph(45, GraphType.INDOOR_PRESS_IN_CONT_BEFORE_RELIEF_DEVICE) && ChartConstants.bUserContinue)
                    {
                        var section = chartHelper.Pressure_HistoryAtInletOf1stAnd2ndReliefDevices(name, key);
                        if (section != null)
                        {
                            blockList.Add(section);
                        }
                    }
                }

                // The pipe and nozzle blocks below test key and use fixed groups: 2 for pipe2p, 0
                // for pipeg, 1 for pipel, 10 for iflow, 12 for confined and 49 for gexp.
                if (key == "pipe2p")
                {
                    // None of the pipe2p checks read bUserContinue, so a cancel does not stop
                    // these charts. The ChartHelper results are added without a null check.
                    if (args.HasGraph(2, GraphType.PRESPROF))
                    {
                        blockList.Add(ChartHelper.GetPressureProfileChart(name, key, piping));
                    }
                    if (args.HasGraph(2, GraphType.TEMPPROF))
                    {
                        blockList.Add(ChartHelper.GetTemperatureChart(name, key, piping));
                    }
                    if (args.HasGraph(2, GraphType.VELOPROF))
                    {
                        blockList.Add(ChartHelper.GetVelocityChart(name, key, piping));
                    }
                    if (args.HasGraph(2, GraphType.SOUND))
                    {
                        // The sound option adds two blocks, the sound power level section and then
                        // its chart, in that order. Both appear in the report.
                        blockList.Add(ChartHelper.GetSoundPowerLevelSection(name, key, piping));
                        blockList.Add(ChartHelper.GetSoundPowerLevelChart(name, key, piping));
                    }
                    if (args.HasGraph(2, GraphType.TEMPRATE))
                    {
                        blockList.Add(ChartHelper.GetTemperatureRiseRateChart(name, key, piping));
                    }
                    if (args.HasGraph(2, GraphType.DENPROF))
                    {
                        blockList.Add(ChartHelper.GetDensityChart(name, key, piping));
                    }
                    if (args.HasGraph(2, GraphType.FRACT))
                    {
                        blockList.Add(ChartHelper.GetFractionChart(name, key, piping));
                    }
                    if (args.HasGraph(2, GraphType.QUALITY))
                    {
                        blockList.Add(ChartHelper.GetQualityChart(name, key, piping));
                    }
                    if (args.HasGraph(2, GraphType.IMPULSE))
                    {
                        blockList.Add(ChartHelper.GetImpulseChart(name, key, piping));
                    }
                    if (args.HasGraph(2, GraphType.MACHPROF))
                    {
                        blockList.Add(ChartHelper.GetMachNumberProfileChart(name, key, piping));
                    }
                    if (args.HasGraph(2, GraphType.PVSTI))
                    {
                        // A new phase-envelope helper is created for each selected P-T chart. The
                        // model literal passed to it equals key.
                        OverlayPTPhaseEnvelopeChartHelper pTPhaseEnvelopeChartHelper = new OverlayPTPhaseEnvelopeChartHelper(name);
                        var section = pTPhaseEnvelopeChartHelper.GetPvsTInitialPhaseChart(name, "pipe2p");
                        if (section != null)
                        {
                            blockList.Add(section);
                        }
                    }
                    if (args.HasGraph(2, GraphType.PVSTF))
                    {
                        OverlayPTPhaseEnvelopeChartHelper pTPhaseEnvelopeChartHelper = new OverlayPTPhaseEnvelopeChartHelper(name);
                        var section = pTPhaseEnvelopeChartHelper.GetPvsTFinalPhaseChart(name, "pipe2p");
                        if (section != null)
                        {
                            blockList.Add(section);
                        }
                    }
                    if (args.HasGraph(2, GraphType.PVST))
                    {
                        OverlayPTPhaseEnvelopeChartHelper pTPhaseEnvelopeChartHelper = new OverlayPTPhaseEnvelopeChartHelper(name);
                        var section = pTPhaseEnvelopeChartHelper.GetPvsTInitialFinalPhaseChart(name, "pipe2p");
                        if (section != null)
                        {
                            blockList.Add(section);
                        }
                    }
                }

                if (key == "pipeg")
                {
                    // This inner try catches a failure in any pipeg chart. It warns the user and
                    // then carries on with the remaining model checks instead of ending at the
                    // outer log. Charts added before the failure stay in blockList, and the charts
                    // after it in this block are skipped.
                    try
                    {
                        // pipeg tests its charts in a different order from pipe2p, starting with
                        // sound, so the report order differs between the two models.
                        if (args.HasGraph(0, GraphType.SOUND))
                        {
                            blockList.Add(ChartHelper.GetSoundPowerLevelSection(name, key, piping));
                            blockList.Add(ChartHelper.GetSoundPowerLevelChart(name, key, piping));
                        }
                        if (args.HasGraph(0, GraphType.MACHPROF))
                        {
                            blockList.Add(ChartHelper.GetMachNumberProfileChart(name, key, piping));
                        }
                        if (args.HasGraph(0, GraphType.TEMPPROF))
                        {
                            blockList.Add(ChartHelper.GetTemperatureChart(name, key, piping));
                        }
                        if (args.HasGraph(0, GraphType.VELOPROF))
                        {
                            blockList.Add(ChartHelper.GetVelocityChart(name, key, piping));
                        }
                        if (args.HasGraph(0, GraphType.PRESPROF))
                        {
                            blockList.Add(ChartHelper.GetPressureProfileChart(name, key, piping));
                        }
                        if (args.HasGraph(0, GraphType.TEMPRATE))
                        {
                            blockList.Add(ChartHelper.GetTemperatureRiseRateChart(name, key, piping));
                        }
                        if (args.HasGraph(0, GraphType.DENPROF))
                        {
                            blockList.Add(ChartHelper.GetDensityChart(name, key, piping));
                        }
                        if (args.HasGraph(0, GraphType.IMPULSE))
                        {
                            // pipeg has no fraction or quality selection; those charts exist only
                            // for pipe2p.
                            blockList.Add(ChartHelper.GetImpulseChart(name, key, piping));
                        }
                        if (args.HasGraph(0, GraphType.PVSTI))
                        {
                            OverlayPTPhaseEnvelopeChartHelper pTPhaseEnvelopeChartHelper = new OverlayPTPhaseEnvelopeChartHelper(name);
                            var section = pTPhaseEnvelopeChartHelper.GetPvsTInitialPhaseChart(name, "pipeg");
                            if (section != null)
                            {
                                blockList.Add(section);
                            }
                        }
                        if (args.HasGraph(0, GraphType.PVSTF))
                        {
                            OverlayPTPhaseEnvelopeChartHelper pTPhaseEnvelopeChartHelper = new OverlayPTPhaseEnvelopeChartHelper(name);
                            var section = pTPhaseEnvelopeChartHelper.GetPvsTFinalPhaseChart(name, "pipeg");
                            if (section != null)
                            {
                                blockList.Add(section);
                            }
                        }
                        if (args.HasGraph(0, GraphType.PVST))
                        {
                            OverlayPTPhaseEnvelopeChartHelper pTPhaseEnvelopeChartHelper = new OverlayPTPhaseEnvelopeChartHelper(name);
                            var section = pTPhaseEnvelopeChartHelper.GetPvsTInitialFinalPhaseChart(name, "pipeg");
                            if (section != null)
                            {
                                blockList.Add(section);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The warning names the run, with the message on the next line. For
                        // example, name "Line 1" with message "No data" shows "Unable to generate
                        // chart for Line 1" followed by "No data".
                        Messenger.Show(string.Format("Unable to generate chart for {0}\n{1}"
                        , name, ex.Message), "Warning", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, true, true);
                    }
                }

                if (key == "pipel")
                {
                    // pipel uses its own PIPEL_ graph types for impulse, sound, density and rise
                    // rate, but the shared types for the pressure, temperature, velocity and P-T
                    // charts.
                    try
                    {
                        // pipel starts with pressure, temperature and velocity as pipe2p does, and
                        // has no Mach number chart.
                        if (args.HasGraph(1, GraphType.PRESPROF))
                        {
                            blockList.Add(ChartHelper.GetPressureProfileChart(name, key, piping));
                        }
                        if (args.HasGraph(1, GraphType.TEMPPROF))
                        {
                            blockList.Add(ChartHelper.GetTemperatureChart(name, key, piping));
                        }
                        if (args.HasGraph(1, GraphType.VELOPROF))
                        {
                            blockList.Add(ChartHelper.GetVelocityChart(name, key, piping));
                        }
                        // This is the same layout as the pipeg catch. A failed chart produces a
                        // warning and the rest of this block is skipped.
                        if (args.HasGraph(1, GraphType.PIPEL_IMPULSE))
                        {
                            blockList.Add(ChartHelper.GetImpulseChart(name, key, piping));
                        }
                        if (args.HasGraph(1, GraphType.PIPEL_SOUND))
                        {

                            blockList.Add(ChartHelper.GetSoundPowerLevelSection(name, key, piping));
                            blockList.Add(ChartHelper.GetSoundPowerLevelChart(name, key, piping));
                        }
                        if (args.HasGraph(1, GraphType.PIPEL_DENPROF))
                        {
                            blockList.Add(ChartHelper.GetDensityChart(name, key, piping));
                        }
                        if (args.HasGraph(1, GraphType.PIPEL_TEMPRATE))
                        {
                            blockList.Add(ChartHelper.GetTemperatureRiseRateChart(name, key, piping));
                        }
                        if (args.HasGraph(1, GraphType.PVSTI))
                        {
                            OverlayPTPhaseEnvelopeChartHelper pTPhaseEnvelopeChartHelper = new OverlayPTPhaseEnvelopeChartHelper(name);
                            var section = pTPhaseEnvelopeChartHelper.GetPvsTInitialPhaseChart(name, "pipel");
                            if (section != null)
                            {
                                blockList.Add(section);
                            }
                        }
                        if (args.HasGraph(1, GraphType.PVSTF))
                        {
                            OverlayPTPhaseEnvelopeChartHelper pTPhaseEnvelopeChartHelper = new OverlayPTPhaseEnvelopeChartHelper(name);
                            var section = pTPhaseEnvelopeChartHelper.GetPvsTFinalPhaseChart(name, "pipel");
                            if (section != null)
                            {
                                blockList.Add(section);
                            }
                        }
                        if (args.HasGraph(1, GraphType.PVST))
                        {
                            OverlayPTPhaseEnvelopeChartHelper pTPhaseEnvelopeChartHelper = new OverlayPTPhaseEnvelopeChartHelper(name);
                            var section = pTPhaseEnvelopeChartHelper.GetPvsTInitialFinalPhaseChart(name, "pipel");
                            if (section != null)
                            {
                                blockList.Add(section);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // After the warning, control leaves this block and the remaining key
                        // checks still run, though none of them matches "pipel".
                        Messenger.Show(string.Format("Unable to generate chart for {0}\n{1}"
                        , name, ex.Message), "Warning", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, true, true);
                    }
                }

                if (key == "iflow")
                {
                    // The ideal nozzle charts use group 10. Every result is added without a null
                    // check.
                    if (args.HasGraph(10, GraphType.NPC_AREA))
                    {
                        // The nozzle charts are not gated by bUserContinue and are added without a
                        // null check, so they still appear after a cancel.
                        blockList.Add(ChartHelper.GetPhaseEnvelope(name, key, piping));
                    }
                    if (args.HasGraph(10, GraphType.NPC_MASS))
                    {
                        blockList.Add(ChartHelper.Ideal_Nozzle_MassFluxVsPipePO(name, key, piping));
                    }
                    if (args.HasGraph(10, GraphType.NPC_FLASH))
                    {
                        blockList.Add(ChartHelper.Ideal_Nozzle_FlashFractionVsPipePO(name, key, piping));
                    }
                    if (args.HasGraph(10, GraphType.NPC_PRESSURE))
                    {
                        blockList.Add(ChartHelper.Ideal_Nozzle_PressureVsDensity(name, key, piping));
                    }
                    if (args.HasGraph(10, GraphType.NPC_TEMPERATURE))
                    {
                        blockList.Add(ChartHelper.Ideal_Nozzle_TemperatureVsPressureChart(name, key, piping));
                    }
                    if (args.HasGraph(10, GraphType.NPC_SOS_PIPE))
                    {
                        blockList.Add(ChartHelper.Ideal_Nozzle_SpeedOfSoundVsPressure(name, key, piping));
                    }
                    if (args.HasGraph(10, GraphType.NPC_SOS_SS))
                    {
                        blockList.Add(ChartHelper.Ideal_Nozzle_SpeedOfSoundVsDensity(name, key, piping));
                    }
                }

                if (key == "confined")
                {
                    var chartHelper = new ConfinedChartHelper(name);

                    // The confined charts use group 12. The helper is created before any selection
                    // check.
                    if (args.HasGraph(12, GraphType.CONFINED_PRESSURE_HISTORY))
                    {
                        // A throw from any confined getter is not caught in this block. It goes to
                        // the outer catch, which skips only the gexp check that follows.
                        var section = chartHelper.GetPressureHistory(name, key);
                    if (section != null)
                        {
                            blockList.Add(section);
                        }
                    }
                    if (args.HasGraph(12, GraphType.CONFINED_DP_DT))
                    {
                        var section = chartHelper.GetDpDt(name, key);
                        if (section != null)
                        {
                            blockList.Add(section);
                        }
                    }
                    if (args.HasGraph(12, GraphType.CONFINED_KG_KST))
                    {
                        var section = chartHelper.GetKgKst(name, key);
                        if (section != null)
                        {
                            blockList.Add(section);
                        }
                    }
                    if (args.HasGraph(12, GraphType.CONFINED_COMBUST))
                    {
                        var section = chartHelper.GetCommProdEmiss(name, key);
                        if (section != null)
                        {
                            blockList.Add(section);
                        }
                    }
                    if (args.HasGraph(12, GraphType.CONFINED_FLAME_SPEED))
                    {
                        var section = chartHelper.GetFlameSpeed(name, key);
                        if (section != null)
                        {
                            blockList.Add(section);
                        }
                    }
                    if (args.HasGraph(12, GraphType.CONFINED_TEMPERATURE))
                    {
                        var section = chartHelper.GetTempHistory(name, key);
                        if (section != null)
                        {
                            blockList.Add(section);
                        }
                    }
                }

                // The gexp selection is tested in the same condition as the key, so no block is
                // entered when the graph is unselected.
                if (key == "gexp" && args.HasGraph(49, GraphType.GEXP_JET_RADIUS))
                {
                    // The jet radius chart is the only gexp chart and is added as returned,
                    // without a null check.
                    blockList.Add(VaporExpansionChartHelper.GetJetRadiusChart(name, key));
                }
            }
            catch (Exception ex)
            {
                // Failures outside the pipeg and pipel inner tries are only logged, with no
                // message to the user. The rest of this run's charts are not added.
                Helpers.Global.writeLog(ex.Message, true, ex);
            }
        }
    }
}
