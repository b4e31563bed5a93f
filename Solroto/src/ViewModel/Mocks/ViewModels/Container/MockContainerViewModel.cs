/*
 * Gives design views and tests a fixed container that looks mounted. IsMounted always reads true,
 * and the name, mount point and size are constant sample strings. Each instance gets its own Id
 * from Guid.NewGuid when it is constructed. The commands, SafeControl and ContainerColorPalette
 * stay null unless set from outside. Mount, Update and both UnMount overloads do nothing, so no
 * call changes what a bound view shows. SafeOutlineColorBrush builds a new grey brush on every
 * read.
 */
namespace Solroto.ViewModel.Mocks.ViewModels.Container
{
    using System;
    using System.Windows.Input;
    using System.Windows.Media;
    using Solroto.Controls;
    using Solroto.Core.Models.Meta;
    using Solroto.ViewModel.Interfaces.Container;
    using Model.Container;

    /// <summary>
    /// This is a simple mock object. Implements <see cref="IContainerViewModel"/>
    /// to provide an object for testing and design view(s).
    /// </summary>
    public class MockContainerViewModel : IContainerViewModel
    {
        /// <inheritdoc />
        public bool IsMounted
        {
            // A binding or test that sets false still reads true afterwards.
            get
            {
                return true;
            }

            set
            {
                // Assigned values are discarded, and no change notification is raised.
                this.DoNothing();
            }
        }

        /// <summary>
        /// Empty body that gives the IsMounted setter something to call.
        /// </summary>
        private void DoNothing()
        {
        }

        /// <inheritdoc />
        public Guid Id { get; } = Guid.NewGuid();

        /// <inheritdoc />
        public ICommand MountContainerCommand { get; set; }

        /// <inheritdoc />
        public string DisplayName { get; } = "TestContainer";

        /// <inheritdoc />
        public string DisplayableMountPoint { get; } = "D:\\";

        /// <inheritdoc />
        public ICommand DeleteContainerCommand { get; set; }

        /// <inheritdoc />
        public ICommand EditContainerCommand { get; set; }

        /// <inheritdoc />
        public Brush SafeOutlineColorBrush =>
            new SolidColorBrush(Color.FromRgb(102, 102, 102));

        /// <inheritdoc />
        public ContainerColorPalette ContainerColorPalette { get; }

        /// <inheritdoc />
        public bool IsPasswordChecking { get; } = false;

        /// <inheritdoc />
        public string DisplayableSafeSize { get; } = "120 MB";

        /// <inheritdoc />
        public bool ShouldAutoMount { get; set; } = false;

        /// <inheritdoc />
        public SafeControl SafeControl { get; set; }

        /// <inheritdoc />
        public event Action<IContainerViewModel, SolrotoMeta> OnDeleteRequested = delegate
        {
        };

        /// <inheritdoc />
        public void Mount()
        {
        }

        /// <inheritdoc />
        public void Update(SolrotoMeta meta)
        {
        }

        /// <inheritdoc />
        public void UnMount()
        {
        }

        /// <summary>
        /// The option is ignored, so this behaves like the parameterless UnMount.
        /// </summary>
        public void UnMount(Model.Enums.ContainerEventOption option)
        {
        }
    }
}
