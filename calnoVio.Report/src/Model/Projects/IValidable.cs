/*
 * Validity contract, where Validate's flag chooses whether child objects are validated too.
 */
namespace calnoVio.Report.Model.Projects
{
    public interface IValidable
    {
        bool IsValid { get; }
        bool Validate(bool validateChild);
    }
}
