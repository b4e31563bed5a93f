namespace Solroto.Services.MessageHub.Messages.Containers
{
    /// <summary>
    /// Message asking for the activity log of a single container, identified by its string id, to
    /// be deleted.
    /// </summary>
    public class DeleteActivityLogForContainerId
    {
        /// <summary>
        /// Gets the container id as a string.
        /// </summary>
        /// <value>
        /// The container id.
        /// </value>
        public string ContainerId { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteActivityLogForContainerId"/> class.
        /// </summary>
        /// <param name="containerId">The container id as a string.</param>
        public DeleteActivityLogForContainerId(string containerId)
        {
            ContainerId = containerId;
        }
    }
}
