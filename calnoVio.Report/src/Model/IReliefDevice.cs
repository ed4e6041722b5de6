/*
 * Common view of a relief device: identity, location, flow area, spare status, its scenario pairs
 * with the controlling one, and protected vessels.
 */
using calnoVio.ioUnit;
using System.Collections.Generic;

namespace calnoVio.Report.Model
{
    public interface IReliefDevice
    {
        string Name { get; }
        string Location { get; }
        string PidNo { get; }
        Quantity FlowArea { get; }
        bool IsSpare { get; }
        List<ScenarioPair> ScenarioPairList { get; }
        ScenarioPair ControllingPair { get; }
        SortedSet<Vessel> ProtectedEquip { get; }
    }
}
