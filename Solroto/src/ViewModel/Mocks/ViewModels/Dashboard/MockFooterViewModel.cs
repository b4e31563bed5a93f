namespace Solroto.ViewModel.Mocks.ViewModels.Dashboard
{
    using System.Windows.Input;
    using Solroto.ViewModel.Interfaces.Dashboard;

    /// <summary>
    /// This is a simple mock object. Implements <see cref="IFooterViewModel"/>
    /// to provide an object for testing and design view(s).
    /// </summary>
    public class MockFooterViewModel : IFooterViewModel
    {
        /// <inheritdoc />
        public ICommand AddSafeCommand { get; set; }

        /// <inheritdoc />
        public ICommand ImportSafeCommand { get; set; }

        /// <inheritdoc />
        public ICommand ShowSettingsCommand { get; set; }
    }
}
