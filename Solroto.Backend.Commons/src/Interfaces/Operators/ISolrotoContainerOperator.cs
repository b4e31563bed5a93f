/*
 * Gives backends access to a storage container: creating it, changing its password, resizing,
 * deleting, checking that it exists and reading its metrics.
 */
using Solroto.Core.Commons.Models.Progress;
using System.Security;

namespace Solroto.Backend.Commons.Interfaces.Operators
{
    public interface ISolrotoContainerOperator
    {
        /// <summary>
        /// AbstractBackend copies this into BackendMeta.Source when it is constructed.
        /// </summary>
        string Source { get; }
        void Create(SecureString password);

        void Create(ulong sizeInBytes, bool dynamicSize, SecureString password, ProgressUpdate progressUpdate);

        int ChangePassword(SecureString oldPassword, SecureString newPassword);

        void Delete();

        bool Exists();
        void SetSize(long sizeInBytes);

        /// <summary>
        /// Gives back only the total size, unlike IBackend.GetContainerMetrics, which also reports
        /// free and used space.
        /// </summary>
        void GetMetrics(out long totalSizeInBytes);

        void RecalculateMetrics(out long totalSizeInBytes);
    }
}
