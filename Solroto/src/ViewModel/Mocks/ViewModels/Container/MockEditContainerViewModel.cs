namespace Solroto.ViewModel.Mocks.ViewModels.Container
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Effects;
    using Solroto.Controls;
    using Solroto.ViewModel.Interfaces.Container;

    /// <summary>
    /// This is a simple mock object. Implements <see cref="IEditContainerViewModel"/>
    /// to provide an object for testing and design view(s).
    /// </summary>
    public class MockEditContainerViewModel : IEditContainerViewModel
    {
        /// <inheritdoc />
        public ICommand CancelEditCommand { get; set; }

        /// <inheritdoc />
        public string Path { get; set; }

        /// <inheritdoc />
        public string SelectedDriveLetter { get; set; }

        /// <inheritdoc />
        public string DisplayName { get; set; }

        /// <inheritdoc />
        public ICommand ChangePasswordCommand { get; set; }

        /// <inheritdoc />
        public Visibility ChangePasswordViewVisibility { get; set; }

        /// <inheritdoc />
        public Effect BlurEffect { get; set; }

        /// <inheritdoc />
        public bool GridHitTestVisible { get; set; }

        /// <inheritdoc />
        public Visibility ChooseSafeIconViewVisibility { get; set; }

        /// <inheritdoc />
        public ICommand ChooseSafeIconCommand { get; set; }

        /// <inheritdoc />
        public List<UserControl> SafeIcons { get; set; }

        /// <inheritdoc />
        public UserControl SelectedSafe { get; set; }
    }
}
