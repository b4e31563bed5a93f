using System;
using Solroto.Model.Enums;

namespace Solroto.Services.MessageHub.Messages.Containers
{
	/// <summary>
	/// Message describing a file event inside a container. It carries the event type and the path
	/// before and after the event.
	/// </summary>
	public class LogFileEvent
    {
        /// <summary>
        /// Gets the type of the file event.
        /// </summary>
        /// <value>
        /// The type of the file event.
        /// </value>
        public FileEventType Type { get; }

        /// <summary>
        /// Gets the id of the container.
        /// </summary>
        /// <value>
        /// The id of the container.
        /// </value>
        public string ContainerId { get; }

        /// <summary>
        /// Gets the old path.
        /// </summary>
        /// <value>
        /// The old path.
        /// </value>
        public string OldPath { get; }

        /// <summary>
        /// Gets the new path.
        /// </summary>
        /// <value>
        /// The new path.
        /// </value>
        public string NewPath { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogFileEvent"/> class.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="containerId">The container id.</param>
        /// <param name="oldPath">The old path.</param>
        /// <param name="newPath">The new path.</param>
        public LogFileEvent(FileEventType type, string containerId, string oldPath, string newPath = null)
        {
            Type = type;
            ContainerId = containerId;
            // For events that involve no rename, NewPath keeps its default of null, so consumers
            // must tolerate a null NewPath.
            OldPath = oldPath;
            NewPath = newPath;
        }
    }
}
