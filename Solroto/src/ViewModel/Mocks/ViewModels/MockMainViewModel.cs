namespace Solroto.ViewModel.Mocks.ViewModels
{
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media.Effects;
    using AbLog.Commons.Interfaces;
    using Interfaces;

    /// <inheritdoc />
    public class MockMainViewModel : IMainViewModel
    {
        /// <inheritdoc />
        public string CurrentView => "CreateContainerWizardView";

        /// <inheritdoc />
        public IAbLog Logger => null;

        /// <inheritdoc />
        public ICommand ShowSettingsCommand { get; set; }

        /// <inheritdoc />
        public ICommand CloseCommand { get; set; }

        /// <inheritdoc />
        public bool SettingsEnabled => true;

        /// <inheritdoc />
        public bool SlideInPanelHitTestVisible { get; set; }

        /// <inheritdoc />
        public bool IsMountViewVisible { get; set; }

        /// <inheritdoc />
        public Effect BlurEffect { get; set; }

        /// <inheritdoc />
        public Visibility MountViewVisibility { get; set; }

        /// <inheritdoc />
        public Visibility ChangePasswordViewVisibility { get; set; }
    }
}
