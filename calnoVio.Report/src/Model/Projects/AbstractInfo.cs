/*
 * Base for project model nodes that cache validity: subclasses set isValid inside Validate, and
 * IsValid returns the last result.
 */
namespace calnoVio.Report.Model.Projects
{
    public abstract class AbstractInfo : IValidable
    {
        protected bool isValid = false;

        public bool IsValid
        {
            get { return isValid; }
        }

        public abstract bool Validate(bool validateChild);

    }
}
