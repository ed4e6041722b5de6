/*
 * Holds five strings given at construction (pattern, key, full name, short name, design basis) as
 * properties that cannot change after the constructor runs.
 */
namespace calnoVio.Report.Common
{
    public class GroupType
    {
        public GroupType(string pattern, string key, string name, string shortName, string designBasis)
        {
            Pattern = pattern;
            Key = key;
            // The constructor's name argument is stored as FullName.
            FullName = name;
            ShortName = shortName;
            DesignBasis = designBasis;
        }

        public string Pattern { get; private set; }
        public string Key { get; private set; }
        public string FullName { get; private set; }
        public string ShortName { get; private set; }
        public string DesignBasis { get; private set; }
    }
}
