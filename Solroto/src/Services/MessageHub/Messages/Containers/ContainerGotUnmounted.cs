using System;

namespace Solroto.Services.MessageHub.Messages.Containers
{
    /// <summary>
    /// Published once a container has been unmounted. Only the id is carried, because the meta may
    /// no longer be relevant.
    /// </summary>
    public class ContainerGotUnmounted
    {
        /// <summary>
        /// The container id
        /// </summary>
        private Guid _containerId;

        /// <summary>
        /// Gets the container id.
        /// </summary>
        /// <value>
        /// The container id.
        /// </value>
        public Guid ContainerId
        {
            get
            {
                return _containerId;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContainerGotUnmounted"/> class.
        /// </summary>
        /// <param name="containerId">The container id.</param>
        public ContainerGotUnmounted(Guid containerId)
        {
            this._containerId = containerId;
        }
    }
}
