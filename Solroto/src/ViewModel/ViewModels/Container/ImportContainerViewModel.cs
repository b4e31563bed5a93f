using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Windows;
using System.Windows.Input;
using AbCommons.Commands;
using AbCommons.Helper;
using AbLog.Commons.Interfaces;
using Solroto.Container;
using Solroto.Container.Builders;
using Solroto.Core.Commons;
using Solroto.Core.Commons.Providers.Interfaces;
using Solroto.Core.Commons.Storage.Interfaces;
using Solroto.Core.Models.Meta;
using Solroto.Helper;
using Solroto.Model.Enums;
using Solroto.Mount.Commons;
using Solroto.Mount.Commons.Interfaces;
using Solroto.Mount.Commons.Models;
using Solroto.Services.Interfaces.Dialogs;
using Solroto.Services.Interfaces.DispatcherService;
using Solroto.Services.Interfaces.Settings;
using Solroto.Services.Interfaces.Translation;
using Solroto.Services.MessageHub.Messages.Containers;
using Solroto.Services.MessageHub.Messages.Views;
using Solroto.ViewModel.Base;
using Solroto.ViewModel.ViewModels.Dashboard;
using Easy.MessageHub;

namespace Solroto.ViewModel.ViewModels.Container;

/// <summary>
/// View model for importing an existing container file.
/// </summary>
public class ImportContainerViewModel : SolrotoBaseViewModel
{
        #region Readonly class members

    /// <summary>
    /// The instance which is send, when we should return to the overview.
    /// </summary>
    private readonly ShowDashboardView _showDashboardViewMessage;

    /// <summary>
    /// The <see cref="IDialogService" />.
    /// </summary>
    private readonly IDialogService _dialogService;

    /// <summary>
    /// The <see cref="ISettingsService" />.
    /// </summary>
    private readonly ISettingsService _settingsService;

    /// <summary>
    /// The <see cref="IMountPointService" />.
    /// </summary>
    private readonly IMountPointService _mountPointService;
    
    /// <summary>
    /// Provides <see cref="DateTime" /> service methods.
    /// </summary>
    private readonly IDateTimeProvider _solrotoDateTimeProvider;

    /// <summary>
    /// The <see cref="IRepository{TItem}" />.
    /// </summary>
    private readonly IRepository<SolrotoMeta> _solrotoMetaRepository;

    /// <summary>
    /// The <see cref="IDispatcherService" />.
    /// </summary>
    private readonly IDispatcherService _dispatcherService;

        /// <summary>
        /// The <see cref="ITranslationService" />.
        /// </summary>
        private readonly ITranslationService _translationService;

    #endregion

    #region Commands

        /// <summary>
        /// Command to browse for the safe file to import.
        /// </summary>
        public ICommand ChooseSafePathCommand { get; }

    /// <summary>
    /// Cancel command
    /// Does nothing and cancels the import of a safe.
    /// </summary>
    public ICommand CancelImportCommand { get; }

    /// <summary>
    /// The import container command.
    /// </summary>
    public ICommand ImportContainerCommand { get; }

    /// <summary>
    /// Command to cancel the import process.
    /// </summary>
    public ICommand CancelImportProcessCommand { get; }

        #endregion

    #region Fields

        private int _selectedIndex;
    private string _selectedDriveLetter;
        private IList<string> _availableDriveLetters;
        private string _safePath;
        private Visibility _metaInformationGridVisibility;
        private string _safeName;

        #endregion

        #region properties

    public int SelectedIndex
    {
        get => _selectedIndex;
        set => SetProperty(ref _selectedIndex, value);
    }

    public Visibility MetaInformationGridVisibility
    {
        get => _metaInformationGridVisibility;
        private set => SetProperty(ref _metaInformationGridVisibility, value);
    }

        /// <summary>
        /// The drive letter to mount the encrypted file, must be of the form
        /// [A-Z] (no colon).
        /// </summary>
        public string SelectedDriveLetter
        {
            get => _selectedDriveLetter;
            set => SetProperty(ref _selectedDriveLetter, value);
        }

    public IList<string> AvailableDriveLetters
    {
        get => _availableDriveLetters;
        private set => SetProperty(ref _availableDriveLetters, value);
    }

    /// <summary>
    /// The user provided name of the safe.
    /// </summary>
    public string SafeName
    {
        get => _safeName;
        set => SetProperty(ref _safeName, value);
    }

    /// <summary>
    /// The absolute path of the safe file to import.
    /// </summary>
    public string SafePath
    {
        get => _safePath;
        set
        {
            SetProperty(ref _safePath, value);

            // The meta-information grid appears only once the path names an existing file. An
            // empty or cancelled dialog result hides it.
            MetaInformationGridVisibility = File.Exists(_safePath) ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="ImportContainerViewModel" /> class.
    /// </summary>
    /// <param name="logger">The logger.</param>
    /// <param name="messageHub">The message hub.</param>
    /// <param name="dialogService"></param>
    /// <param name="settingsService">Instance of an <see cref="ISettingsService" />.</param>
    /// <param name="mountPointService"></param>
        /// <param name="dispatcherService"><see cref="IDispatcherService" />.</param>
        /// <param name="translationService"><see cref="ITranslationService" />.</param>
        /// <param name="solrotoMetaRepository"><see cref="IRepository{TItem}" />.</param>
    /// <param name="solrotoDateTimeProvider"></param>
    public ImportContainerViewModel(
        IAbLog logger,
        IMessageHub messageHub,
        IDialogService dialogService,
        ITranslationService translationService,
        IDispatcherService dispatcherService, 
        ISettingsService settingsService,
        IMountPointService mountPointService,
        IRepository<SolrotoMeta> solrotoMetaRepository,
        IDateTimeProvider solrotoDateTimeProvider) : base(logger, messageHub)
    {
        #region init commands

        ImportContainerCommand = new RelayCommand(_ => { ImportContainer(); });
        CancelImportCommand = new RelayCommand(_ => { CancelWizard(); });
        ChooseSafePathCommand = new RelayCommand(_ => { ChooseSafePath(); });
        CancelImportProcessCommand = new RelayCommand(_ => { CancelImportProcess(); });

        #endregion

        _showDashboardViewMessage = new ShowDashboardView();

        _dialogService = dialogService;
        _settingsService = settingsService;
        _mountPointService = mountPointService;
        _solrotoDateTimeProvider = solrotoDateTimeProvider;
        _solrotoMetaRepository = solrotoMetaRepository;
        _dispatcherService = dispatcherService;
        _translationService = translationService;

        // This is set before ResetView, but ResetView sets SafePath empty, which recomputes the
        // same value anyway.
        this.MetaInformationGridVisibility = Visibility.Collapsed;

        ResetView();
        // Opening the import view fetches the free letters again: a safe stored since then holds its letter.
        Subscribe<ShowImportContainerWizard>(_ => FetchAllFreeDrives());
    }

    #region Methods

    private void CancelImportProcess()
    {
    }

        /// <summary>
        /// Resets all properties to their default values.
        /// </summary>
        private void ResetView()
        {
            SafeName = string.Empty;
            // Setting SafePath hides the meta grid again, because File.Exists is false for an
            // empty path.
            SafePath = string.Empty;

            FetchAllFreeDrives();
        }

        private void ImportContainer()
        {
            _log?.Info($"[CMD] Importing container '{SafeName}' from {SafePath} at {SelectedDriveLetter}...");

            // Without an existing file there is nothing to import; the user is told, as on mounting.
            if (!File.Exists(SafePath))
            {
                _dialogService.ShowMessagebox(_translationService.GetTranslation("Solroto.Views.Dashboard.ContainerItem.General.CouldNotFindSafe.Title"), string.Format(_translationService.GetTranslation("Solroto.Views.Dashboard.ContainerItem.General.CouldNotFindSafe.Content"), SafePath), MessageBoxButton.OK, AbGui.Controls.Dialogs.AbMessageBox.Enums.AbMessageBoxImage.Error);
                return;
            }

            // Start from an empty metadata model (no defaults/assumptions)
            var solrotoMeta = new SolrotoMeta()
                               {
                                   Id = Guid.NewGuid(),
                                   MountMeta = new(),
                                   BackendMeta = new(),
                                   ContainerMeta = new()
                               };

            solrotoMeta.BackendMeta.Source = SafePath; // Alwas use the selcted path!
            solrotoMeta.ContainerMeta.Name = SafeName;
            solrotoMeta.ContainerMeta.DisplayName = SafeName;
            solrotoMeta.MountMeta.MountPoint = SelectedDriveLetter;

            // These fixed service ids select the mount and backend implementations used for
            // imported containers.
            solrotoMeta.MountMeta.ServiceId = Guid.Parse("95D3E767-480F-47D7-9951-0EF9109AABF2");
            solrotoMeta.BackendMeta.ServiceId = new Guid("BC2E337D-C484-49D6-B98A-3AD65BD79655");
            
            // The file was checked above, so FileInfo.Length can be read.
            var fileInfo = new FileInfo(SafePath);
            
            var fileSize = ByteSize.FromBytes(fileInfo.Length);
            // TotalSize is kept in whole megabytes, matching the Edit view's conversion. For
            // example, a 1.5 MB file is truncated to 1.
            solrotoMeta.ContainerMeta.TotalSize = (long)fileSize.MegaBytes;

            var builder = new SolrotoContainerBuilder();
            var director = new SolrotoContainerBuildDirector();

            var container = director.Build(solrotoMeta.ContainerMeta, solrotoMeta.MountMeta, solrotoMeta.BackendMeta,
                builder, _solrotoDateTimeProvider, _log);

            _messageHub.Publish(new LogContainerEvent(ContainerEventType.Import, solrotoMeta.Id.ToString(),
                ContainerEventOption.Default));

            void OnMounted(SolrotoMeta mountedMeta)
            {
                _log?.Info("Finished mounting container: " + mountedMeta.ContainerMeta?.DisplayName);

                // The repository add and the explorer launch happen only the first time this Id is
                // seen. A repeated mount callback for the same Id only logs a warning.
                if (_solrotoMetaRepository.GetById(mountedMeta.Id) == null)
                {
                    // The repository add is marshalled through the dispatcher because OnItemAdded
                    // handlers update bound UI collections. The add is queued, so the explorer
                    // window may open before the entry exists.
                    _dispatcherService.BeginInvoke(() =>
                    {
                        _solrotoMetaRepository.Add(mountedMeta);
                    });

                    try
                    {
                        // The explicit bool cast throws if the setting is missing or not a bool.
                        // The catch below turns that into a log entry.
                        if ((bool)_settingsService.Get("showexplorer"))
                        {
                            _dialogService.LaunchExplorerWindow(mountedMeta.MountMeta.MountPoint);
                        }
                    }
                    catch (Exception exception)
                    {
                        _log?.Error("Error while launching explorer window.", exception);
                    }
                }
                else
                {
                    _log?.Warn("Container ID already in meta repo!");
                }
            }

            // Mounting runs in a dialog, and OnMounted is its completion callback. Registration in
            // the repository only happens from there.
            _dialogService.ShowMountDialog(solrotoMeta.Id, solrotoMeta, container, null, solrotoMeta.BackendMeta, OnMounted);

            // The form resets as soon as the mount dialog returns, whether or not the mount
            // succeeded. The closure captures the local meta, not these fields.
            ResetView();
        }
        
        public void ChooseSafePath()
        {
            _log?.Info("[CMD] Browsing for Safe path...");

            var defaultPath = _settingsService["DefaultSafePath"] as string;
            SafePath = _dialogService.ShowOpenFileDialog(defaultPath, _translationService.GetTranslation("Solroto.Services.DialogService.DefaultFileDialogFilter"));
        }

    /// <summary>
    /// Updates the <see cref="AvailableDriveLetters" />.
    /// </summary>
    private void FetchAllFreeDrives()
    {
        AvailableDriveLetters = _mountPointService.GetAllAvailableMountPoints();
        // The current selection is passed along so DriveHelper can keep it if it is still free.
        SelectedDriveLetter = DriveHelper.GetHDDDriveLetter(AvailableDriveLetters, SelectedDriveLetter, _log);
    }

    /// <summary>
    /// Cancels the <see cref="ImportContainerView" />.
    /// </summary>
    public void CancelWizard()
    {
            _log?.Info("[CMD] Cancelling import...");
        Publish(_showDashboardViewMessage);
    }

    #endregion
}
