namespace Solroto.Model
{
    /// <summary>
    /// All constant string values for Solroto.
    /// </summary>
    public static class StringConstants
    {
        /// <summary>
        /// Bare names only; a base directory must be joined to form paths.
        /// </summary>
        public const string CbxContainersFileName = ".cbxContainers";
        public const string DefaultSafeDirectory = "Solroto Safes";
        public const string ActivityLogDatabaseFileName = "activity.db";
    }
}
