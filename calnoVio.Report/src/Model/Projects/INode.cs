/*
 * A node adds a read-only validity flag to settable expansion state.
 */
namespace calnoVio.Report.Model.Projects
{
    public interface INode : IExpandable
    {
        bool IsValid { get; }
    }
}
