using System.Collections.Generic;
using System.Text;
using System.Windows.Documents;
using calnoVio.Report.Model;

namespace calnoVio.Report.Reports.ReliefDevices
{
    /// <summary>
    /// The scenario rationale report of an object-based report: the overpressure scenario report
    /// of the key-based run, over the selected scenarios and their vessels.
    /// </summary>
    public class OverpressureScenarioScBasedHelper
    {
        /// <summary>
        /// Full pages go to pageWrapperList; the returned paginator is the last page.
        /// </summary>
        public DocumentPaginator GenerateReport(string title, int sect, ref List<PageWrapper> pageWrapperList)
        {
            var system = new ScSystem();
            system.VesselList.AddRange(ProjectHelper.Project.VesselList);
            system.SimpleScenarioList.AddRange(ProjectHelper.Project.ScenarioSimpleList);
            system.Init();
            return new OverpressureScenarioHelper(system).GenerateReport(new StringBuilder(title), sect, ref pageWrapperList);
        }
    }
}
