namespace calnoVio.Report.Model.Methods
{
    /// <summary>
    /// Entry names of the header capacity results (headeractive.cs), as CapacityHeaderVapObj and
    /// CapacityHeaderLiqObj spell them.
    /// </summary>
    public static class ScAtt
    {
        public static class K
        {
            public static class p
            {
                public const string Mach = "p.Mach";
                public const string SCFH = "p.SCFH";
                public const string Ndoti = "p.Ndoti";
                public const string Ndot = "p.Ndot";
                public const string GPM = "p.GPM";
                public const string ndoti = "p.ndoti";
                public const string ndot = "p.ndot";
            }
        }
    }

    /// <summary>
    /// Template names of the header sections, as CapacityHeaderVapObj and CapacityHeaderLiqObj
    /// return them.
    /// </summary>
    public static class DocNames
    {
        public const string CalcHeaderVapSection = "CalcHeaderVapSection";
        public const string CalcHeaderLiqSection = "CalcHeaderLiqSection";
        public const string CalcHeaderStreamSection = "CalcHeaderStreamSection";
    }

    /// <summary>
    /// Placeholders of one header node row.
    /// </summary>
    public static class DicKeys
    {
        public const string Input = "@Input";
        public const string Output = "@Output";
        public const string ScRef = "@ScRef";
        public const string Pid = "@Pid";
        public const string Source = "@Source";
        public const string SourceT = "@SourceT";
        public const string SourceP = "@SourceP";
        public const string BackP = "@BackP";
        public const string MaxNodeFlow = "@MaxNodeFlow";
        public const string ActNodeFlow = "@ActNodeFlow";
        public const string PercentOfMaxFlow = "@PercentOfMaxFlow";
    }

    /// <summary>
    /// Placeholders of the header section.
    /// </summary>
    public static class SectionKeys
    {
        public const string PidName = "@PidName";
        public const string InletTemp = "@InletTemp";
        public const string InletPres = "@InletPres";
        public const string SurPres = "@SurPres";
        public const string ExitTemp = "@ExitTemp";
        public const string ExitPres = "@ExitPres";
        public const string ExitMachNum = "@ExitMachNum";
        public const string ReliefRate = "@ReliefRate";
        public const string VolFlowRate = "@VolFlowRate";
    }

    /// <summary>
    /// Positions in the 18-value stability result lists "o.dyn.open" and "o.dyn.close": cell 14
    /// is the average wave length and cell 17 the pressure difference (CapacityObjBase).
    /// </summary>
    public enum StabilityDataIdx
    {
        P0 = 0,
        Pressure = 1,
        Pmax = 2,
        PressureUpstream = 3,
        PressureDownstream = 4,
        BackPressure = 5,
        SetPoint = 6,
        T1 = 7,
        PipeWaveLength = 13,
        AvgWavLength = 14,
        AcousticVel = 15,
        Density = 16,
        deltaP = 17
    }
}
