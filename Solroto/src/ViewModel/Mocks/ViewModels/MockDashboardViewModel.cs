/*
 * Gives the dashboard view one mock container to render. It also supplies a close request that
 * always succeeds and a log cleanup that does nothing. The commands and ContainerColorPalette stay
 * null.
 */
namespace Solroto.ViewModel.Mocks.ViewModels
{
    using System.Collections.ObjectModel;
    using System.Windows.Input;
    using Interfaces;
    using Interfaces.Container;
    using Mocks.ViewModels.Container;
    using Model.Container;

    /// <summary>
    /// This is a simple mock object. Implements <see cref="IDashboardViewModel"/>
    /// to provide an object for testing and design view(s).
    /// </summary>
    public class MockDashboardViewModel : IDashboardViewModel
    {
        /// <inheritdoc />
        public ObservableCollection<IContainerViewModel> SolrotoContainers { get; private set; }

        /// <inheritdoc />
        public ICommand DeleteContainerCommand { get; set; }

        /// <inheritdoc />
        public ICommand RenameContainerCommand { get; set; }

        /// <inheritdoc />
        public ICommand ChangeIconCommand { get; set; }

        /// <inheritdoc />
        public ICommand ChangeColorCommand { get; set; }

        /// <inheritdoc />
        public ContainerColorPalette ContainerColorPalette { get; }

        /// <inheritdoc />
        public bool HasContainers { get; set; }

        /// <summary>
        /// Explicit interface member that exposes the same collection as a read-only sequence,
        /// while the public property keeps the observable type for bindings.
        /// </summary>
        System.Collections.Generic.IEnumerable<IContainerViewModel> IDashboardViewModel.SolrotoContainers => SolrotoContainers;

        /// <summary>
        /// Always allows closing, and the answer is available at once.
        /// </summary>
        public System.Threading.Tasks.Task<bool> RequestClose() => System.Threading.Tasks.Task.FromResult(true);

        public void CleanupActivityLog()
        {
        }

        /// <inheritdoc />
        public MockDashboardViewModel()
        {
            // One entry, so the container list shows a single item. HasContainers is not derived
            // from this collection and stays false unless it is set.
            SolrotoContainers = new ObservableCollection<IContainerViewModel>()
            {
                new MockContainerViewModel(),
            };
        }
    }
}
