using System;
using Solroto.Model.Enums;

namespace Solroto.Services.MessageHub.Messages.Containers
{
    /// <summary>
    /// Message describing a container-level event for the activity log.
    /// </summary>
    public class LogContainerEvent
    {
        /// <summary>
        /// Gets the type of the container event.
        /// </summary>
        /// <value>
        /// The type of the event.
        /// </value>
        public ContainerEventType Type { get; }

        /// <summary>
        /// Gets the id of the container.
        /// </summary>
        /// <value>
        /// The id of the container.
        /// </value>
        public string ContainerId { get; }

        /// <summary>
        /// Gets the container event option.
        /// </summary>
        /// <value>
        /// The container event option.
        /// </value>
        public ContainerEventOption Option { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogContainerEvent"/> class.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="containerId">The container id.</param>
        /// <param name="option">The option.</param>
		public LogContainerEvent(ContainerEventType type, string containerId, ContainerEventOption option = ContainerEventOption.Default)
        {
            Type = type;
            ContainerId = containerId;
            // Option falls back to ContainerEventOption.Default when the sender does not pass one.
            Option = option;
        }
    }
}
