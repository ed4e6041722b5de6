using System;

namespace calnoVio.ReportCommon
{
    /// <summary>
    /// How a report is organised: by scenario key, or object based by model, scenario or
    /// equipment. The flags follow the order of the report-method buttons. The audit is a
    /// scenario-key run that checks the streams vessel by vessel.
    /// </summary>
    [Flags]
    public enum ReportMethodEnum
    {
        Default = 0,
        ScKeyBased = 1,
        ModelBased = 2,
        ScenarioBased = 4,
        EquipmentBased = 8,
        ReliefDevice = 16,
        AuditStreamsByVessel = ScKeyBased | 32,
        SDOF_PROJ = 64
    }
}
