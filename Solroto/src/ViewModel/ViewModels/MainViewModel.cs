using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Effects;
using AbCommons.Commands;
using AbLog.Commons.Interfaces;
using Easy.MessageHub;
using Solroto.Services.MessageHub.Messages.Containers;
using Solroto.Services.MessageHub.Messages.Views;
using Solroto.Services.MessageHub.Messages.Views.PasswordView;
using Solroto.ViewModel.Base;
using Solroto.ViewModel.Interfaces;

namespace Solroto.ViewModel.ViewModels
{
    /// <summary>
    /// The main screen: which view it shows, and the mount and settings overlays, behind which the
    /// screen is blurred and takes no input.
    /// </summary>
    public class MainViewModel : SolrotoBaseViewModel, IMainViewModel
    {
        private readonly BlurEffect _blurEffect;
        private string _currentView = "DashboardView";
        private Visibility _mountViewVisibility = Visibility.Collapsed;
        private Visibility _settingsViewVisibility = Visibility.Collapsed;

        public MainViewModel(IAbLog logger, IMessageHub messageHub) : base(logger, messageHub)
        {
            // Frozen, so it can be handed to the view from whichever thread a message comes on.
            _blurEffect = new BlurEffect { KernelType = KernelType.Gaussian, Radius = 15 };
            _blurEffect.Freeze();

            // Settings only opens here; it closes again on a HideSettingsView from the hub.
            ShowSettingsCommand = new RelayCommand(_ =>
            {
                _log?.Info("[CMD] Showing settings...");
                SettingsViewVisibility = Visibility.Visible;
            });

            Subscribe<ShowDashboardView>(_ => CurrentView = "DashboardView");
            Subscribe<ShowCreateContainerWizard>(_ => CurrentView = "CreateContainerWizardView");
            Subscribe<ShowCreateContainerView>(_ => CurrentView = "CreateContainerView");
            Subscribe<ShowEditContainerView>(_ => CurrentView = "EditContainerView");
            Subscribe<ShowImportContainerWizard>(_ => CurrentView = "ImportContainerView");
            Subscribe<ShowMountView>(_ => MountViewVisibility = Visibility.Visible);
            // MountViewModel publishes PasswordEntered both after a successful mount and on
            // cancel, so either one closes the mount overlay.
            Subscribe<PasswordEntered>(_ => MountViewVisibility = Visibility.Collapsed);
            Subscribe<HideSettingsView>(_ => SettingsViewVisibility = Visibility.Collapsed);
        }

        public ICommand ShowSettingsCommand { get; }

        public string CurrentView
        {
            get => _currentView;
            private set => SetProperty(ref _currentView, value);
        }

        public Visibility MountViewVisibility
        {
            get => _mountViewVisibility;
            private set
            {
                // The blur and hit-test properties are raised again only when the visibility
                // really changed.
                if (SetProperty(ref _mountViewVisibility, value))
                    OverlayChanged();
            }
        }

        public Visibility SettingsViewVisibility
        {
            get => _settingsViewVisibility;
            private set
            {
                if (SetProperty(ref _settingsViewVisibility, value))
                    OverlayChanged();
            }
        }

        /// <summary>
        /// Null while no overlay is up, so the grid is blurred only behind the mount or settings
        /// view.
        /// </summary>
        public Effect BlurEffect => GridHitTestVisible ? null : _blurEffect;

        /// <summary>
        /// Both overlays can be open at once, and input returns only when both are collapsed.
        /// </summary>
        public bool GridHitTestVisible => MountViewVisibility != Visibility.Visible && SettingsViewVisibility != Visibility.Visible;

        /// <summary>
        /// The two properties above have no setters, so their changes are raised here.
        /// </summary>
        private void OverlayChanged()
        {
            InvokePropertyChanged(nameof(BlurEffect));
            InvokePropertyChanged(nameof(GridHitTestVisible));
        }
    }
}
