/*
 * Exposes a project's contents as typed lists of relief devices, equipment, systems, scenarios and
 * sites. It also offers a string-keyed map to name lists, an Init entry point, and a check by name
 * for whether a PRV has dynamic data.
 */
using System.Collections.Generic;

namespace calnoVio.Report.Model
{
    public interface IProject
    {
        List<PRV> PRVList { get; }
        List<RD> RDList { get; }
        List<CVL> CVLList { get; }
        List<Orifice> OrificeList { get; }
        List<Piping> PipingList { get; }
        List<Vessel> VesselList { get; }
        List<Pump> PumpList { get; }
        List<Compressor> CompressorList { get; }
        List<ScSystem> SystemList { get; }
        List<string> OrphanScList { get; }
        List<Scenario> ScenarioList { get; }
        List<ScenarioSimple> ScenarioSimpleList { get; }
        List<Site> SiteList { get; }
        Dictionary<string, List<string>> ScenarioModelDict { get; }
        void Init();
        bool PrvHasDynamicData(string prvName);
    }
}
