namespace Solroto.Services.Interfaces.VeraCrypt
{
    /// <summary>
    /// Interface for the VeraCryptMetaService
    /// </summary>
    public interface IVeraCryptMetaService
    {
        /// <summary>
        /// Checks if the installed VeraCryptVersion matches the required <see cref="VeraCryptVersion"/> and returns the version that was found
        /// </summary>
        /// <param name="foundVersion">The version that was found</param>
        /// <returns><see langword="true"/> if the version matches otherwise <see langword="false"/></returns>
        public bool DoesVersionMatch(ref int foundVersion);


        /// <summary>
        /// The VeraCrypt version as an <see cref="int"/>
        /// </summary>
        public int VeraCryptVersion
        {
            // This is the required version that DoesVersionMatch compares against, not the
            // installed one. The installed version is only reported through that method's ref
            // argument.
            get;
        }


        /// <summary>
        /// The VeraCrypt version as a formatted string
        /// </summary>
        public string VeraCryptVersionPlainText
        {
            // A formatted display form of the required version. Compare versions through the int
            // property instead of parsing this text.
            get;
        }


        /// <summary>
        /// Indicates if the opened volume is mounted
        /// </summary>
        /// <param name="volumeName">The name of the volume</param>
        /// <returns><see langword="true"/> if volume is mounted, otherwise <see langword="false"/></returns>
        public bool IsMountedVolume(string volumeName);
    }
}
