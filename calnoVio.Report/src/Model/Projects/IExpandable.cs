/*
 * Contract for objects whose expanded state can be read and set.
 */
namespace calnoVio.Report.Model.Projects
{
    public interface IExpandable
    {
        bool IsExpanded { get; set; }
    }
}
