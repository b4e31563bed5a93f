namespace Solroto.Services.MessageHub.Messages.Containers
{
    /// <summary>
    /// Message asking for the activity log of one container to be exported. The name comes
    /// alongside the id so the receiver does not have to look it up.
    /// </summary>
    public class ExportActivityLog
    {
        /// <summary>
        /// Gets the container id.
        /// </summary>
        /// <value>
        /// The container id.
        /// </value>
        public string ContainerId { get; }

        /// <summary>
        /// Gets the name of the container.
        /// </summary>
        /// <value>
        /// The name of the container.
        /// </value>
        public string ContainerName { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportActivityLog"/> class.
        /// </summary>
        /// <param name="containerId">The container id.</param>
        /// <param name="containerName">Name of the container.</param>
        public ExportActivityLog(string containerId, string containerName)
        {
            ContainerId = containerId;
            ContainerName = containerName;
        }
    }
}
