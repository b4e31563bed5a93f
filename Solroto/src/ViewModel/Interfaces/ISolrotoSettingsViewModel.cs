using System.Windows.Input;

namespace Solroto.ViewModel.Interfaces
{
    /// <summary>
    /// Interfaces for <see cref="SolrotoSettingsViewModel"/>.
    /// </summary>
    public interface ISolrotoSettingsViewModel
    {
        /// <summary>
        /// Command to close the settings view
        /// </summary>
        ICommand CloseSettingsViewCommand { get; set; }

        /// <summary>
        /// Flag to decide whether to show the explorer
        /// </summary>
        bool ShowExplorer { get; set; }

        /// <summary>
        /// Flag to decide whether to minimize to tray instead of closing the complete application
        /// </summary>
        bool CloseToTray { get; set; }
    }
}
