using System.IO;

namespace Solroto.Model
{
    /// <inheritdoc/>
    /// <remarks>
    /// Container Id is required for identifying the corresponding container in case an event is raised.
    /// </remarks>
    public class ContainerFileSystemWatcher : FileSystemWatcher
    {
        #region Public Constructors

        /// <summary>
        /// The id comes with the watcher so event handlers can tell which container raised an event
        /// through the sender.
        /// </summary>
        public ContainerFileSystemWatcher(string id)
        {
            ContainerId = id;
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Meta Id of container for this CFSW.
        /// </summary>
        public string ContainerId { get; }

        #endregion Public Properties
    }
}
