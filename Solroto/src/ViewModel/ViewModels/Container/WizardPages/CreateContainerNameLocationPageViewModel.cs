/*
 * Holds the first wizard page's name, file path and drive letter. When the wizard leaves the page,
 * it checks the name and path, then puts a freshly built meta into the shared context for the
 * later pages. Hub subscriptions clear the page on ClearCreateContainerWizardViews and fetch the
 * free drive letters again whenever ShowCreateContainerWizard is published, which the summary page
 * also does when it sends the user back here. Every property setter goes through SetProperty, so
 * each change is validated and raised to the view.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using AbCommons.Commands;
using AbLog.Commons.Interfaces;
using Solroto.Controls.Wizard.Controllers;
using Solroto.Controls.Wizard.Models;
using Solroto.Core.Models.Meta;
using Solroto.Helper;
using Solroto.Mount.Commons.Interfaces;
using Solroto.Services.Interfaces.Dialogs;
using Solroto.Services.Interfaces.Settings;
using Solroto.Services.Interfaces.Translation;
using Solroto.Services.MessageHub.Messages.Containers;
using Solroto.Services.MessageHub.Messages.Views.WizardViews;
using Solroto.ViewModel.Base;
using Solroto.ViewModel.Interfaces.Container.WizardPages;
using Easy.MessageHub;

namespace Solroto.ViewModel.ViewModels.Container.WizardPages
{
    /// <summary>
    /// First wizard page: the safe's name, its drive letter and the path of its file. Leaving it
    /// puts a new "SolrotoMeta" into the context.
    /// </summary>
    public class CreateContainerNameLocationPageViewModel : SolrotoBaseViewModel, ICreateContainerNameLocationPageViewModel
    {
        private readonly IDialogService _dialogService;
        private readonly ISettingsService _settingsService;
        private readonly IMountPointService _mountPointService;
        private readonly ITranslationService _translationService;

        private string _safeName;
        private string _safePath;
        private string _selectedDriveLetter;
        private List<string> _availableDriveLetters;

        public CreateContainerNameLocationPageViewModel(IAbLog logger, IMessageHub messageHub, IDialogService dialogService,
            ISettingsService settingsService, IMountPointService mountPointService, ITranslationService translationService) : base(logger, messageHub)
        {
            _dialogService = dialogService;
            _settingsService = settingsService;
            _mountPointService = mountPointService;
            _translationService = translationService;

            ChooseSafePathCommand = new RelayCommand(_ => { ChooseSafePath(); });
            Subscribe<ClearCreateContainerWizardViews>(_ => ResetView());
            // Opening the wizard fetches the free letters again: a safe stored since then holds its letter.
            Subscribe<ShowCreateContainerWizard>(_ => FetchAllFreeDrives());

            // Called after the services are stored, because the reset already asks the mount point
            // service for the free letters.
            ResetView();
        }

        public TransitionController TransitionController { get; set; }

        public ICommand ChooseSafePathCommand { get; }

        public string SafeName
        {
            get => _safeName;
            set => SetProperty(ref _safeName, value);
        }

        /// <summary>
        /// The absolute path of the new safe's file.
        /// </summary>
        public string SafePath
        {
            get => _safePath;
            set => SetProperty(ref _safePath, value);
        }

        /// <summary>
        /// The drive letter to mount the safe at, [A-Z] without a colon.
        /// </summary>
        public string SelectedDriveLetter
        {
            get => _selectedDriveLetter;
            set => SetProperty(ref _selectedDriveLetter, value);
        }

        public List<string> AvailableDriveLetters
        {
            get => _availableDriveLetters;
            // The setter is private, so only FetchAllFreeDrives replaces the list.
            private set => SetProperty(ref _availableDriveLetters, value);
        }

        public Task OnNavigatedTo(TransitionContext transitionContext)
        {
            return Task.CompletedTask;
        }

        public Task OnNavigatingAway(TransitionContext transitionContext)
        {
            // The name is checked first, then the path. The first failure cancels with its
            // translated message, and nothing goes into the context.
            if (string.IsNullOrWhiteSpace(SafeName))
            {
                TransitionController?.CancelTransition(_translationService.GetTranslation("Solroto.Views.CreateContainerWizard.Validation.EmptyName"));
                return Task.CompletedTask;
            }

            // The safe's file is made at this path, so there must be one.
            if (string.IsNullOrWhiteSpace(SafePath))
            {
                TransitionController?.CancelTransition(_translationService.GetTranslation("Solroto.Views.CreateContainerWizard.Validation.EmptyPath"));
                return Task.CompletedTask;
            }

            // Each leave builds a fresh meta with a new Id and replaces whatever the context held.
            // The password and size pages read the meta from the context, so afterwards they work
            // on this one.
            var solrotoMeta = new SolrotoMeta
                              {
                                  Id = Guid.NewGuid(),
                                  MountMeta = new(),
                                  BackendMeta = new(),
                                  ContainerMeta = new()
                              };

            solrotoMeta.BackendMeta.Source = SafePath;
            solrotoMeta.ContainerMeta.Name = SafeName;
            solrotoMeta.ContainerMeta.DisplayName = SafeName;
            // The drive letter is taken as it stands; this page does not check it.
            solrotoMeta.MountMeta.MountPoint = SelectedDriveLetter;

            // The same mount and backend implementations as an imported safe.
            solrotoMeta.MountMeta.ServiceId = Guid.Parse("95D3E767-480F-47D7-9951-0EF9109AABF2");
            solrotoMeta.BackendMeta.ServiceId = new Guid("BC2E337D-C484-49D6-B98A-3AD65BD79655");

            transitionContext.SharedContext["SolrotoMeta"] = solrotoMeta;
            return Task.CompletedTask;
        }

        private void ChooseSafePath()
        {
            _log?.Info("[CMD] Browsing for Safe path...");

            // The settings service gives null for an unknown setting, and the cast gives null for
            // a value that is not a string, so either way the dialog gets a null default path.
            var defaultPath = _settingsService["DefaultSafePath"] as string;
            // Whatever the dialog returns replaces SafePath through SetProperty, the same way a
            // typed path would.
            SafePath = _dialogService.ShowSaveFileDialog(defaultPath, SafeName, _translationService.GetTranslation("Solroto.Services.DialogService.DefaultFileDialogFilter"));
        }

        private void ResetView()
        {
            // Both become empty, which OnNavigatingAway refuses until the user fills them in.
            SafeName = string.Empty;
            SafePath = string.Empty;
            FetchAllFreeDrives();
        }

        private void FetchAllFreeDrives()
        {
            AvailableDriveLetters = _mountPointService.GetAllAvailableMountPoints();
            // The current selection goes to the helper together with the fresh list, so the
            // earlier choice is passed along and not dropped when the letters are fetched again.
            SelectedDriveLetter = DriveHelper.GetHDDDriveLetter(AvailableDriveLetters, SelectedDriveLetter, _log);
        }
    }
}
