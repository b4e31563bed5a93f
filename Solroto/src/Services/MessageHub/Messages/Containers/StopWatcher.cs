namespace Solroto.Services.MessageHub.Messages.Containers
{
    /// <summary>
    /// Message asking for the file watcher of one container to stop, identified by its string id.
    /// </summary>
    public class StopWatcher
    {
        /// <summary>
        /// Gets the container id.
        /// </summary>
        /// <value>
        /// The container id.
        /// </value>
        public string ContainerId { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="StopWatcher"/> class.
        /// </summary>
        /// <param name="containerId">The container id.</param>
        public StopWatcher(string containerId)
        {
            this.ContainerId = containerId;
        }
    }
}
