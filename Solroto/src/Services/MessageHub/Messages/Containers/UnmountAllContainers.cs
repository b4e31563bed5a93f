using Solroto.Model.Enums;

namespace Solroto.Services.MessageHub.Messages.Containers
{
    /// <summary>
    /// Message asking for every mounted container to be unmounted. The option is passed on to each
    /// unmount.
    /// </summary>
    public class UnmountAllContainers
    {
        /// <summary>
        /// Gets the container event option.
        /// </summary>
        /// <value>
        /// The container event option.
        /// </value>
        public ContainerEventOption Option { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnmountAllContainers"/> class.
        /// </summary>
        /// <param name="option">The option.</param>
        public UnmountAllContainers(ContainerEventOption option)
        {
            this.Option = option;
        }
    }
}
