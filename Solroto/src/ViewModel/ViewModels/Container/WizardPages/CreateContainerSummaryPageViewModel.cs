/*
 * Each time the wizard enters the page, it shows the name, size, drive letter and icon read from
 * the meta in the shared context. Four edit commands send the user back to the page that holds
 * each value. Sending back means publishing ShowCreateContainerWizard with the target page, and
 * the name page also answers that message by fetching the free drive letters again. Nothing is
 * written when the page is left, and a ClearCreateContainerWizardViews message empties the shown
 * values.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using AbCommons.Commands;
using AbLog.Commons.Interfaces;
using Solroto.Controls;
using Solroto.Controls.Wizard.Controllers;
using Solroto.Controls.Wizard.Models;
using Solroto.Core.Models.Meta;
using Solroto.Helper;
using Solroto.Services.MessageHub.Messages.Containers;
using Solroto.Services.MessageHub.Messages.Views.WizardViews;
using Solroto.ViewModel.Base;
using Solroto.ViewModel.Interfaces.Container.WizardPages;
using Easy.MessageHub;

namespace Solroto.ViewModel.ViewModels.Container.WizardPages
{
    /// <summary>
    /// Last wizard page: shows what the other pages put into the context, with a button back to
    /// each of them.
    /// </summary>
    public class CreateContainerSummaryPageViewModel : SolrotoBaseViewModel, ICreateContainerSummaryPageViewModel
    {
        private string _safeName;
        private string _safeSize;
        private string _driveLetter;
        private SafeControl _safeIcon;

        public CreateContainerSummaryPageViewModel(IAbLog logger, IMessageHub messageHub) : base(logger, messageHub)
        {
            // Name and drive letter share the name page, while size and icon share the size page.
            EditNameCommand = new RelayCommand(_ => { ShowPage(ShowCreateContainerWizardPages.CreateContainerNameLocationPageView); });
            EditDriveLetterCommand = new RelayCommand(_ => { ShowPage(ShowCreateContainerWizardPages.CreateContainerNameLocationPageView); });
            EditSizeCommand = new RelayCommand(_ => { ShowPage(ShowCreateContainerWizardPages.CreateContainerSizePageView); });
            EditSafeIconCommand = new RelayCommand(_ => { ShowPage(ShowCreateContainerWizardPages.CreateContainerSizePageView); });

            Subscribe<ClearCreateContainerWizardViews>(_ => ResetView());
        }

        public TransitionController TransitionController { get; set; }

        public ICommand EditNameCommand { get; set; }

        public ICommand EditDriveLetterCommand { get; set; }

        public ICommand EditSizeCommand { get; set; }

        public ICommand EditSafeIconCommand { get; set; }

        public string SafeName
        {
            get => _safeName;
            set => SetProperty(ref _safeName, value);
        }

        public string SafeSize
        {
            get => _safeSize;
            set => SetProperty(ref _safeSize, value);
        }

        public string DriveLetter
        {
            get => _driveLetter;
            set => SetProperty(ref _driveLetter, value);
        }

        public SafeControl SafeIcon
        {
            get => _safeIcon;
            set => SetProperty(ref _safeIcon, value);
        }

        public Task OnNavigatedTo(TransitionContext transitionContext)
        {
            // Read fresh on every entry, so values changed on an earlier page show up when the
            // user comes back. The cast assumes the meta is in the context.
            var solrotoMeta = (SolrotoMeta)transitionContext.SharedContext["SolrotoMeta"];
            SafeName = solrotoMeta.ContainerMeta.DisplayName;
            // TotalSize is held in megabytes.
            SafeSize = AbCommons.Helper.ByteSize.FromMegaBytes(solrotoMeta.ContainerMeta.TotalSize).ToString();
            DriveLetter = solrotoMeta.MountMeta.MountPoint;
            // The icon name stored by the size page becomes a new control here, separate from the
            // one the size page shows.
            SafeIcon = SafeControlHelper.GetNewSafeInstanceByName(solrotoMeta.ContainerMeta);
            return Task.CompletedTask;
        }

        public Task OnNavigatingAway(TransitionContext transitionContext)
        {
            return Task.CompletedTask;
        }

        private void ShowPage(ShowCreateContainerWizardPages page)
        {
            _log?.Info($"[CMD] Editing {page}...");
            // The returned task is ignored: the base publishes synchronously, so every subscriber
            // has the message by the time this returns.
            Publish(new ShowCreateContainerWizard(page));
        }

        private void ResetView()
        {
            SafeName = string.Empty;
            SafeSize = string.Empty;
            DriveLetter = string.Empty;
            // Set to null rather than to a new instance, so no icon is held until OnNavigatedTo
            // sets one.
            SafeIcon = null;
        }
    }
}
