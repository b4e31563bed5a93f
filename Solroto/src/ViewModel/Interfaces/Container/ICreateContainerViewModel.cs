using Solroto.Controls;

namespace Solroto.ViewModel.Interfaces.Container
{
    /// <summary>
    /// Interface for the <see cref="CreateContainerViewModel"/>
    /// </summary>
    public interface ICreateContainerViewModel
    {
        /// <summary>
        /// Overall status message
        /// </summary>
        string OverallStatusMessage { get; set; }

        /// <summary>
        /// Operation status message
        /// </summary>
        string OperationStatusMessage { get; set; }

        /// <summary>
        /// Overall progress
        /// </summary>
        int OverallProgress { get; set; }

        /// <summary>
        /// Overall maximum progress value
        /// </summary>
        int OverallMaximumProgress { get; set; }

        /// <summary>
        /// Operation progress
        /// </summary>
        int OperationProgress { get; set; }

        /// <summary>
        /// Operation maximum process value
        /// </summary>
        int OperationMaximumProgress { get; set; }

        /// <summary>
        /// Represents the icon margin
        /// </summary>
        System.Windows.Thickness SafeMargin { get; set; }

        /// <summary>
        /// Represents the current safe icon
        /// </summary>
        SafeControl SafeIcon { get; set; }
    }
}
