/*
 * Contract a capacity object offers to the report: device capacity, relief conditions,
 * pressure-drop and back-pressure percentages, liquid and vapour presence, and per-scenario
 * section titles and content.
 */
using calnoVio.ioUnit;
using System.Windows.Documents;

namespace calnoVio.Report.Model
{
    public interface ICapacityObj
    {
        DivQuantity DeviceCapacity { get; }
        double PercentPDrop { get; }
        double PercentBackP { get; }
        Quantity ReliefT { get; }
        Quantity ReliefP { get; }
        DivQuantity ReliefRate { get; }
        Quantity BackP { get; }
        string OutletT { get; }
        string ExitTemperature { get; }
        string GetDocName();
        void WireCapacitySection(Section sec, CapacityScenario capSc);
        string GetCommentsSectionTitle(CapacityScenario capSc);
        string GetDataSectionTitle(CapacityScenario capSc);
        /// <summary>
        /// Takes ModelPropertyEnum, a flags type, so one call may test a combination of properties.
        /// </summary>
        bool ShouldGetStreamSection(ModelPropertyEnum prop);
        bool HasLiq { get; }
        bool HasVap { get; }
    }
}
