namespace Solroto.ViewModel.Mocks.ViewModels
{
    using System.Collections.Generic;
    using System.Windows.Input;
    using Controls;
    using Interfaces;

    /// <summary>
    /// This is a really simple mock object. Implements <see cref="IChooseSafeIconViewModel"/>
    /// to provide an object for testing and design view(s).
    /// </summary>
    public class MockChooseSafeIconViewModel : IChooseSafeIconViewModel
    {
        /// <inheritdoc />
        public ICommand CancelCommand { get; set; }

        /// <inheritdoc />
        public List<SafeControl> SafeIcons { get; set; }

        /// <inheritdoc />
        public SafeControl SelectedSafe { get; set; }

        /// <inheritdoc />
        public ICommand SaveCommand { get; set; }
    }
}
