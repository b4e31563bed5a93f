using Solroto.Core.Models.Meta;
using Solroto.Model.Enums;
using System;

namespace Solroto.ViewModel.Interfaces.Container
{
    /// <summary>
    /// Interface for the ContainerViewModel
    /// </summary>
    public interface IContainerViewModel
    {
        /// <summary>
        /// The unique id of this container
        /// </summary>
        public Guid Id { get; }


        /// <summary>
        /// Indicates if a container is mounted
        /// </summary>
        public bool IsMounted { get; }


        /// <summary>
        /// Event that triggers when requesting to delete a single container instance
        /// </summary>
        public event Action<IContainerViewModel, SolrotoMeta> OnDeleteRequested;


        /// <summary>
        /// Dismounts this container instance from Windows.
        /// </summary>
        /// <param name="option">An option to define what value the activity log should display, e.g. Dismounted or Disconnected</param>
        public void UnMount(ContainerEventOption option);
    }
}
