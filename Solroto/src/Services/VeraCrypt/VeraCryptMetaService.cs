/*
 * Asks the installed VeraCrypt, through one wrapper made at construction, for its version and
 * whether a volume is mounted, and checks the version against the one value the program accepts.
 */
using AbLog.Commons.Interfaces;
using Solroto.Services.Base;
using Solroto.Services.Interfaces.VeraCrypt;
using VeraCrypt.Interop;

namespace Solroto.Services.VeraCrypt
{
    /// <summary>
    /// What the program needs of the installed VeraCrypt, asked through its wrapper.
    /// </summary>
    public class VeraCryptMetaService : SolrotoBaseService, IVeraCryptMetaService
    {
        private readonly VeraCryptWrapper _veraCrypt;

        public VeraCryptMetaService(IAbLog logger) : base(logger)
        {
            _veraCrypt = new VeraCryptWrapper(logger);
        }

        public int VeraCryptVersion => 0x0126;

        public string VeraCryptVersionPlainText => "1.26";

        /// <summary>
        /// The found version goes into the ref argument even when it does not match, so the caller
        /// can report it. Only exact equality passes, so a newer build fails too.
        /// </summary>
        public bool DoesVersionMatch(ref int foundVersion)
        {
            foundVersion = _veraCrypt.GetVersion();
            _log?.Info($"VeraCrypt version found: 0x{foundVersion:X4}, needed: 0x{VeraCryptVersion:X4}.");
            return foundVersion == VeraCryptVersion;
        }

        public bool IsMountedVolume(string volumeName) => _veraCrypt.IsMountedVolume(volumeName);
    }
}
