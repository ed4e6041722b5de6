using calnoVio.DBObj;
using Path = calnoVio.Base.Path;

namespace ScDefault
{
    /// <summary>
    /// The installation's defaults project (Bin*/INC/DEFAULTS.COR), from which new objects take
    /// their default values.
    /// </summary>
    public static class EntryTool
    {
        private static DBManager defaultDb;

        /// <summary>
        /// Opened on first use; a missing file throws ApplicationException from DBManager.
        /// </summary>
        public static DBManager DefaultDb
        {
            get
            {
                if (defaultDb == null)
                {
                    defaultDb = new DBManager(Path.LatestVersion().DefaultFile);
                }
                return defaultDb;
            }
        }
    }
}
