using System;

namespace calnoVio.Report.Reports.Charts
{
    /// <summary>
    /// The graph option words of the m2p charts, by model id of FixedReportOptions.GraphOptions:
    /// the vessel charts, flow, composition and piping charts (the SC tab tags 41 to 44).
    /// </summary>
    public enum ReportType
    {
        M2p = 41,
        M2pFlow = 42,
        M2pComposition = 43,
        M2pPiping = 44
    }

    /// <summary>
    /// Vessel charts of model m2p: one bit each, in the order M2pChartHelper draws them.
    /// </summary>
    [Flags]
    public enum M2pChartType : ulong
    {
        PressureVsTime = 1UL << 0,
        PressureBottomVsTime = 1UL << 1,
        TempVsTime = 1UL << 2,
        PressureVsTemp = 1UL << 3,
        VaporFractionVsTime = 1UL << 4,
        TempRiseRateVsTime = 1UL << 5,
        PressRiseRateVsTime = 1UL << 6,
        TempRiseRateVsTemp = 1UL << 7,
        PressRiseRateVsTemp = 1UL << 8,
        EnergyVsTime = 1UL << 9,
        EnergyVsTemp = 1UL << 10
    }

    /// <summary>
    /// Flow charts of model m2p: one bit each, in the order M2pChartHelper draws them.
    /// </summary>
    [Flags]
    public enum M2pFlowChartType : ulong
    {
        VentingHistory = 1UL << 0,
        FlowReductionFactorHistory = 1UL << 1,
        VesselFillLevelHistory = 1UL << 2,
        VesselLiquidHeight = 1UL << 3,
        VesselContentsMassVsTime = 1UL << 4,
        VaporVolumeChangeAtStp = 1UL << 5,
        VesselContentsMassVsTemp = 1UL << 6,
        CriticalPressureRatioHistory = 1UL << 7,
        CriticalTemperatureRatioHistory = 1UL << 8,
        FlowImpulseHistory = 1UL << 9,
        DischargeVelocityHistory = 1UL << 10,
        ReliefDeviceInletPressureHistory = 1UL << 11,
        ReliefDeviceBackpressure = 1UL << 12
    }

    /// <summary>
    /// Composition charts of model m2p: one bit each, in the order M2pChartHelper draws them.
    /// </summary>
    [Flags]
    public enum M2pCompositionChartType : ulong
    {
        TotalCompositionHistory = 1UL << 0,
        LiquidCompositionHistory = 1UL << 1,
        VaporCompositionHistory = 1UL << 2,
        TotalComponentMassHistory = 1UL << 3,
        LiquidComponentMassHistory = 1UL << 4,
        VaporComponentMassHistory = 1UL << 5,
        TotalCompositionVsTemp = 1UL << 6,
        LiquidCompositionVsTemp = 1UL << 7,
        VaporCompositionVsTemp = 1UL << 8,
        TotalComponentMassVsTemp = 1UL << 9,
        LiquidComponentMassVsTemp = 1UL << 10,
        VaporComponentMassVsTemp = 1UL << 11
    }

    /// <summary>
    /// Piping charts of model m2p: one bit each, in the order M2pChartHelper draws them.
    /// </summary>
    [Flags]
    public enum M2pPipingChartType : ulong
    {
        OverallFlowRateAllPiping = 1UL << 0,
        ComponentVaporFlowAllPiping = 1UL << 1,
        ComponentVaporFlowPrimaryPiping = 1UL << 2,
        ComponentVaporFlowSecondaryPiping = 1UL << 3,
        ComponentVaporFlowTertiaryPiping = 1UL << 4,
        ComponentVaporFlowBottomPiping = 1UL << 5,
        ComponentVaporFlowFusiblePlugs = 1UL << 6,
        PvsTInitialPhase = 1UL << 7,
        PvsTFinalPhase = 1UL << 8,
        PvsTInitialFinalPhase = 1UL << 9
    }
}
