using Solroto.Core.Models.Meta;
using Solroto.ViewModel.Interfaces.Container;
using System.Collections.Generic;

namespace Solroto.ViewModel.Interfaces
{
    /// <summary>
    /// Interface for the DashboardViewModel
    /// </summary>
    public interface IDashboardViewModel
    {
        /// <summary>
        /// <see cref="IEnumerable{T}"/> of <see cref="SolrotoMeta"/>
        /// </summary>
        public IEnumerable<IContainerViewModel> SolrotoContainers { get; }


        /// <summary>
        /// Indicates if container instances exist
        /// </summary>
        public bool HasContainers {  get; } 


        /// <summary>
        /// Tries to close the app and all ongoing operations.
        /// i.e. checks for unsaved changes
        /// </summary>
        /// <returns>If <see langword="true"/> the app successfully closed and is not canceled, otherwise <see langword="false"/></returns>
        public System.Threading.Tasks.Task<bool> RequestClose();


        /// <summary>
        /// Cleans up the activity log
        /// </summary>
        public void CleanupActivityLog();
    }
}
