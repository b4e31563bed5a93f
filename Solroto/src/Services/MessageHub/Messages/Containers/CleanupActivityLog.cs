using System.Collections.Generic;

namespace Solroto.Services.MessageHub.Messages.Containers
{
    /// <summary>
    /// Message listing the container ids still present. Subscribers can treat log entries for any
    /// other id as removable.
    /// </summary>
    public class CleanupActivityLog
    {
        /// <summary>
        /// Gets the existing container ids.
        /// </summary>
        /// <value>
        /// The existing container ids.
        /// </value>
        public List<string> ExistingContainerIds { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CleanupActivityLog"/> class.
        /// </summary>
        /// <param name="existingContainerIds">The existing container ids.</param>
		public CleanupActivityLog(List<string> existingContainerIds)
        {
            // The list is stored as passed, not copied, so later changes by the sender are visible
            // to subscribers.
            ExistingContainerIds = existingContainerIds;
        }
    }
}
