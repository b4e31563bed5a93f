namespace Solroto.ViewModel.Mocks.ViewModels
{
    using System.Windows.Input;
    using Interfaces;

    /// <summary>
    /// A simple mock object. Implements <see cref="ISolrotoSettingsViewModel"/>.
    /// </summary>
    public class MockSolrotoSettingsViewModel : ISolrotoSettingsViewModel
    {
        /// <inheritdoc />
        public ICommand CloseSettingsViewCommand { get; set; }

        /// <inheritdoc />
        public bool ShowExplorer { get; set; }

        /// <inheritdoc />
        public bool CloseToTray { get; set; }
    }
}
