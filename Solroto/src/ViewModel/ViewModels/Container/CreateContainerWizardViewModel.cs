/*
 * Runs the container-creation wizard. ShowCreateContainerWizard messages select the page shown,
 * and Cancel clears the wizard views and returns to the dashboard. Finish reads the collected meta
 * and password from the wizard's shared context, publishes clones of them in a
 * ShowCreateContainerView message, then clears the wizard views.
 */
using AbLog.Commons.Interfaces;
using Solroto.Controls.Wizard.Models;
using Solroto.Core.Models.Meta;
using Solroto.Services.Encryption.Models;
using Solroto.Services.MessageHub.Messages.Containers;
using Solroto.Services.MessageHub.Messages.Views;
using Solroto.Services.MessageHub.Messages.Views.WizardViews;
using Solroto.ViewModel.Base;
using Solroto.ViewModel.Interfaces.Container;
using Easy.MessageHub;
using System.Windows.Input;
using AbCommons.Commands;

namespace Solroto.ViewModel.ViewModels.Container
{
    public class CreateContainerWizardViewModel : SolrotoBaseViewModel, ICreateContainerWizardViewModel
    {
        private int _selectedIndex;
        /// <summary>
        /// One ShowDashboardView instance is created in the constructor and published again on
        /// every cancel.
        /// </summary>
        private readonly ShowDashboardView _showDashboardViewMessage;

        public int SelectedIndex
        {
            get => _selectedIndex;
            set => SetProperty(ref _selectedIndex, value);
        }

        /// <summary>
        /// Exposes the base class logger through the wizard interface.
        /// </summary>
        public IAbLog Logger => this._log;

        public ICommand FinishCommand { get; }

        public ICommand CancelCommand { get; }

        public CreateContainerWizardViewModel(IAbLog logger, IMessageHub messageHub) : base(logger, messageHub)
        {
            // FinishCommand passes its command parameter straight to CreateContainer, which
            // expects a TransitionContext.
            this.FinishCommand = new RelayCommand(this.CreateContainer);
            this.CancelCommand = new RelayCommand(x => this.CancelWizard());

            this._showDashboardViewMessage = new ShowDashboardView();
            this.Subscribe<ShowCreateContainerWizard>(this.ShowCreateContainerWizardPageSelection);
        }

        /// <summary>
        /// Maps the requested page to tab index 0 to 3 in wizard order. A null message is ignored,
        /// and an unknown page falls back to the first page.
        /// </summary>
        private void ShowCreateContainerWizardPageSelection(ShowCreateContainerWizard obj)
        {
            if (obj is null) return;
            switch (obj.ShowCreateContainerWizardPage)
            {
                case ShowCreateContainerWizardPages.CreateContainerNameLocationPageView:
                    this.SelectedIndex = 0;
                    break;
                case ShowCreateContainerWizardPages.CreateContainerPasswordPageView:
                    this.SelectedIndex = 1;
                    break;
                case ShowCreateContainerWizardPages.CreateContainerSizePageView:
                    this.SelectedIndex = 2;
                    break;
                case ShowCreateContainerWizardPages.CreateContainerSummaryPageView:
                    this.SelectedIndex = 3;
                    break;
                default:
                    this.SelectedIndex = 0;
                    break;
            }
        }

        public void CancelWizard()
        {
            this._log?.Info("[CMD] Cancelling wizard...");
            // The wizard views are cleared before the dashboard is shown.
            _ = this.Publish(new ClearCreateContainerWizardViews());
            _ = this.Publish(this._showDashboardViewMessage);
        }

        /// <summary>
        /// Expects a TransitionContext whose SharedContext holds "SolrotoMeta" and "PasswordData";
        /// a missing or mistyped entry makes these casts null and the Clone calls throw.
        /// </summary>
        public void CreateContainer(object parameter)
        {
            this._log?.Info("[CMD] Finishing wizard...");
            var transitionContext = parameter as TransitionContext;
            var solrotoMeta = transitionContext.SharedContext["SolrotoMeta"] as SolrotoMeta;
            var passwordData = transitionContext.SharedContext["PasswordData"] as PasswordData;

            // The create view gets its message first, then the wizard views are cleared. No
            // dashboard message is sent here, because CreateContainerViewModel shows the dashboard
            // on success or on failure.
            _ = this.Publish(new ShowCreateContainerView(solrotoMeta.Clone(), passwordData.Clone()));
            _ = this.Publish(new ClearCreateContainerWizardViews());
        }
    }
}
