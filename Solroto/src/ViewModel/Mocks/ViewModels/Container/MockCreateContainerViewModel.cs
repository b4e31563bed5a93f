namespace Solroto.ViewModel.Mocks.ViewModels.Container
{
    using System.Windows;
    using Solroto.Controls;
    using Solroto.ViewModel.Interfaces.Container;

    /// <summary>
    /// This is a simple mock object. Implements <see cref="ICreateContainerViewModel"/>
    /// to provide an object for testing and design view(s).
    /// </summary>
    public class MockCreateContainerViewModel : ICreateContainerViewModel
    {
        /// <inheritdoc />
        public string OverallStatusMessage { get; set; }

        /// <inheritdoc />
        public string OperationStatusMessage { get; set; }

        /// <inheritdoc />
        public int OverallProgress { get; set; }

        /// <inheritdoc />
        public int OverallMaximumProgress { get; set; }

        /// <inheritdoc />
        public int OperationProgress { get; set; }

        /// <inheritdoc />
        public int OperationMaximumProgress { get; set; }

        /// <inheritdoc />
        public Thickness SafeMargin { get; set; }

        /// <inheritdoc />
        public SafeControl SafeIcon { get; set; }

        /// <inheritdoc />
        public MockCreateContainerViewModel()
        {
            // Overall progress 6 of 12 shows the outer bar half full.
            this.OverallProgress = 6;
            this.OverallMaximumProgress = 12;
            this.OverallStatusMessage = "Creating Container...";
            // Operation progress 45 of 100 shows the inner bar at 45 percent, independent of the
            // overall bar.
            this.OperationProgress = 45;
            this.OperationMaximumProgress = 100;
            this.OperationStatusMessage = "Formatting...";
        }
    }
}
