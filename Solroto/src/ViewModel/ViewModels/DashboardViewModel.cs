/*
 * Keeps the dashboard's list of container view models in step with the SolrotoMeta repository and
 * handles the actions that remove or unmount containers. The constructor builds one
 * ContainerViewModel per stored meta entry, and the repository's add, remove and update events
 * later change that same collection. Each container's delete request goes through a confirmation
 * dialog before its meta entry is deleted. Message hub subscriptions handle a wrong VeraCrypt
 * version (dialog, then a CloseApplication message), physical file deletion and unmount-all.
 * Because HasContainers is computed, its change notification is raised by hand after each add or
 * remove.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using AbLog.Commons.Interfaces;
using Solroto.Core.Commons.Providers.Interfaces;
using Solroto.Core.Commons.Storage.Interfaces;
using Solroto.Core.Models.Meta;
using Solroto.Helper;
using Solroto.Model.Container;
using Solroto.Model.Enums;
using Solroto.Services.Interfaces.DispatcherService;
using Solroto.Services.Interfaces.Dialogs;
using Solroto.Services.Interfaces.Encryption;
using Solroto.Services.Interfaces.Settings;
using Solroto.Services.Interfaces.Translation;
using Solroto.Services.Interfaces.VeraCrypt;
using Solroto.Services.MessageHub.Messages.Containers;
using Solroto.Services.MessageHub.Messages.Flow;
using Solroto.Services.MessageHub.Messages.Notifications;
using Solroto.View.Views.MessageBox;
using Solroto.ViewModel.Base;
using Solroto.ViewModel.Interfaces;
using Solroto.ViewModel.Interfaces.Container;
using Solroto.ViewModel.ViewModels.Container;
using Easy.MessageHub;

#endregion

namespace Solroto.ViewModel.ViewModels;

/// <summary>
/// Bound by the dashboard view; the containers it shows come only from _solrotoContainers, which is
/// filled and changed solely by the methods below.
/// </summary>
public class DashboardViewModel : SolrotoBaseViewModel, IDashboardViewModel
    {
        #region

        /// <summary>
        /// These three constants are translation keys, resolved through GetTranslation right before
        /// a dialog is shown.
        /// </summary>
        private const string MESSAGEBOX_DELETE_SAFE_TITLE = "Solroto.MessageBox.DeleteContainer.Title";
        private const string MESSAGEBOX_WRONG_VERACRYPT_VERSION_TITLE = "Solroto.MessageBox.WrongVeracryptVersion.Title";
        private const string MESSAGEBOX_WRONG_VERACRYPT_VERSION_TEXT = "Solroto.MessageBox.WrongVeracryptVersion.Text";
        /// <summary>
        /// Single store of the dashboard's containers. It starts in the order GetAll returns, and
        /// later additions are appended at the end.
        /// </summary>
        private readonly ObservableCollection<IContainerViewModel> _solrotoContainers;
        private readonly ITranslationService _translationService;
        private readonly IRepository<SolrotoMeta> _solrotoMetaRepository;
        private readonly IDispatcherService _dispatcherService;
        private readonly IPasswordMemoryProtectionService _passwordMemoryProtectionService;
        private readonly IPasswordDataStorageService _passwordDataStorageService;
        private readonly IDateTimeProvider _solrotoDateTimeProvider;
        private readonly IDialogService _dialogService;
        private readonly ISettingsService _settingsService;
        private readonly IVeraCryptMetaService _veraCryptMetaService;

        /// <summary>
        /// Exposed only as IEnumerable, but the object is still the ObservableCollection, so a WPF
        /// binding still receives its collection change events.
        /// </summary>
        public IEnumerable<IContainerViewModel> SolrotoContainers => _solrotoContainers;

        #endregion

        #region PROPERTIES

        /// <summary>
        /// The same instance as _solrotoMetaRepository; the constructor subscribes to its events
        /// through this property.
        /// </summary>
        public IRepository<SolrotoMeta> SolrotoMetaRepository { get; }

        public string? Message { get; set; }
        
        public bool ShouldAutoMount { get; }

        /// <summary>
        /// A fixed set of four grey tones, created once per view model and never replaced.
        /// </summary>
        public ContainerColorPalette ContainerColorPalette { get; } = new(
            Color.FromRgb(102, 102, 102),
            Color.FromRgb(51, 51, 51),
            Color.FromRgb(153, 153, 153),
            Color.FromRgb(51, 51, 51));

        /// <summary>
        /// Evaluated on every read, so the view only refreshes it when
        /// InvokePropertyChanged(nameof(HasContainers)) is raised after the list changes.
        /// </summary>
        public bool HasContainers => SolrotoContainers.Any();

        public ICommand? DeleteContainerCommand { get; }
        public ICommand? RenameContainerCommand { get; }
        public ICommand? ChangeIconCommand { get; }
        public ICommand? ChangeColorCommand { get; }

        #endregion

        #region CTOR

        /// <summary>
        /// The services are stored so that every ContainerViewModel created here can receive the
        /// same instances.
        /// </summary>
        public DashboardViewModel(IAbLog? logger,
            IMessageHub messageHub,
            ITranslationService translationService,
            IRepository<SolrotoMeta> solrotoMetaRepository,
            IDispatcherService dispatcherService,
            ISettingsService settingsService,
            IPasswordMemoryProtectionService passwordMemoryProtectionService,
            IPasswordDataStorageService passwordDataStorageService,
            IDialogService dialogService,
            IVeraCryptMetaService veraCryptMetaService,
            IDateTimeProvider solrotoDateTimeProvider) : base(logger, messageHub)
        {
            _translationService = translationService;
            _solrotoMetaRepository = solrotoMetaRepository;
            _dispatcherService = dispatcherService;
            _passwordMemoryProtectionService = passwordMemoryProtectionService;
            _passwordDataStorageService = passwordDataStorageService;
            _solrotoDateTimeProvider = solrotoDateTimeProvider;
            _dialogService = dialogService;
            _settingsService = settingsService;
            _veraCryptMetaService = veraCryptMetaService;

            SolrotoMetaRepository = solrotoMetaRepository;

            // The handlers are attached before the initial load. The list is filled from GetAll
            // afterwards, so an add event raised during construction would find
            // _solrotoContainers still unset.
            SolrotoMetaRepository.OnItemAdded += OnItemAdded;
            SolrotoMetaRepository.OnItemRemoved += OnItemRemoved;
            SolrotoMetaRepository.OnItemUpdated += OnItemUpdated;
            
            // Initialize from meta repository
            _log?.Info("Restoring containers from meta repo...");
            _solrotoContainers =
                new ObservableCollection<IContainerViewModel>(
                    ConvertToContainerViewModelList(SolrotoMetaRepository.GetAll()));
            _log?.Info($"Restored {_solrotoContainers.Count} containers.");

            // The collection was created in one step above, so no add notification exists; this
            // one makes the view read HasContainers for the loaded list.
            InvokePropertyChanged(nameof(HasContainers));
        }

        #endregion

        #region Handling meta repo events

        
        protected override void SubscribeToMessages()
        {
            base.SubscribeToMessages();
            
            // The VeraCrypt version message leads to a dialog and then to closing the application.
            Subscribe<InvalidVeraCryptVersionNotification>(ShowInvalidVeraCryptVersionNotificationMessageBox);
            Subscribe<DeleteContainerPhysically>(OnDeleteContainerPhysically);
            // The option carried by the message is passed to each container's UnMount;
            // RequestClose uses the default UnmountManually instead.
            Subscribe<UnmountAllContainers>(msg => UnMountAll(msg.Option));
        }

        public void CleanupActivityLog()
        {
            // Sends the Id of every container currently in the list, as strings, inside one
            // CleanupActivityLog message.
            _messageHub.Publish(new CleanupActivityLog(SolrotoContainers.Select(x => x.Id.ToString()).ToList()));
        }

        /// <summary>
        /// Deletes the backing file named by BackendMeta.Source. File.Delete does not throw for a
        /// missing file, and any other error is logged and swallowed.
        /// </summary>
        private void OnDeleteContainerPhysically(DeleteContainerPhysically obj)
        {
            if (obj == null)
            {
                return;
            }

            try
            {
                _log?.Info($"Attempting to delete: {obj.SolrotoMeta.BackendMeta.Source}");
                File.Delete(obj.SolrotoMeta.BackendMeta.Source);
            }
            catch (Exception e)
            {
                _log?.Error("Unable to finally delete the container.", e);
            }
        }

        private void ShowInvalidVeraCryptVersionNotificationMessageBox(InvalidVeraCryptVersionNotification obj)
        {
            // The async lambda is started but never awaited, so this handler returns at once and
            // the close request is only published after the dialog is dismissed.
            Task
                .Factory
                .StartNew(async () =>
                {
                    // The translated text is a format string that receives NeededVersionPlaintext
                    // as its first argument ({0}).
                    await _dialogService.ShowMessagebox(
                        _translationService.GetTranslation(MESSAGEBOX_WRONG_VERACRYPT_VERSION_TITLE),
                        string.Format(
                            _translationService.GetTranslation(MESSAGEBOX_WRONG_VERACRYPT_VERSION_TEXT),
                            obj.NeededVersionPlaintext));

                    _log?.Info($"Installed VeraCrypt version found. Raw version info: {obj.InstalledVersion}");

                    // Sent only after ShowMessagebox has completed, whatever the user chose in the
                    // dialog.
                    Publish(new CloseApplication
                    {
                        NumericReason = FlowReasonHelper.FLOW_CLOSE_APPLICATION_WRONG_VERACRYPT_VERSION,
                        Reason = FlowReasonHelper.FLOW_CLOSE_APPLICATION_WRONG_VERACRYPT_VERSION_TEXT
                    });
                });
        }

        /// <summary>
        /// Enumerates the queryable once. Each new view model gets the delete handler wired, the
        /// same way OnItemAdded does it.
        /// </summary>
        private List<IContainerViewModel> ConvertToContainerViewModelList(IQueryable<SolrotoMeta> queryable)
        {
            var returnContainers = new List<IContainerViewModel>();
            foreach (var item in queryable)
            {
                var containerVm = new ContainerViewModel(_log,
                    _messageHub,
                    item,
                    _dialogService,
                    _settingsService,
                    _dispatcherService,
                    _translationService,
                    _solrotoDateTimeProvider,
                    _veraCryptMetaService,
                    _solrotoMetaRepository,
                    _passwordDataStorageService,
                    _passwordMemoryProtectionService);

                containerVm.OnDeleteRequested += OnDeleteRequested;
                
                // File.Exists only feeds this log line; containers whose file is missing are still
                // loaded.
                _log?.Info(
                    $"Loaded container '{containerVm.DisplayName}' at: {item.BackendMeta.Source} (Exists: {File.Exists(item.BackendMeta.Source)})");

                returnContainers.Add(containerVm);
            }

            return returnContainers;
        }

        /// <summary>
        /// An async void event handler, so nothing awaits it. Without a Yes answer, neither the
        /// repository nor the list is changed.
        /// </summary>
        private async void OnDeleteRequested(IContainerViewModel containerViewModel, SolrotoMeta obj)
        {
            var view = new DeleteContainerMessageboxView(_translationService, _messageHub, obj);
            if (await _dialogService.ShowCustomMessagbox(view,
                    _translationService.GetTranslation(MESSAGEBOX_DELETE_SAFE_TITLE), MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                _log?.Info("Deleting container from meta repo...");
                // The delete is logged with the container's Id before the meta entry is removed.
                _messageHub.Publish(new LogContainerEvent(ContainerEventType.Delete, containerViewModel.Id.ToString()));

                _solrotoMetaRepository.Delete(obj);
                // If Delete already raised OnItemRemoved for this entry, the item is gone and
                // Remove simply returns false.
                _solrotoContainers.Remove(containerViewModel);

                InvokePropertyChanged(nameof(HasContainers));
            }
        }

        /// <summary>
        /// Refreshes the view of a changed entry by taking out the same view model instance and
        /// putting it back at its old position.
        /// </summary>
        private void OnItemUpdated(SolrotoMeta obj)
        {
            var foundContainer = SolrotoContainers
                .FirstOrDefault(p => p.Id.Equals(obj.Id));

            if (foundContainer == null)
            {
                return;
            }

            // The item was found in SolrotoContainers, which is this same collection, so the
            // index checks below only guard against it changing in between.
            var index = _solrotoContainers.IndexOf(foundContainer);

            if (index < 0)
            {
                return;
            }

            if (index >= _solrotoContainers.Count)
            {
                return; // This case shouldn't happen, so just quit
            }

            // Remove item at the end. Otherwise we ignore the update from xaml
            _solrotoContainers.RemoveAt(index);

            // Both branches keep the position. With 3 items and index 2, RemoveAt leaves 2 items,
            // 2 > 1 is true, and Add puts the item back at index 2. With index 0, Insert(0)
            // restores it.
            if (index > _solrotoContainers.Count - 1)
            {
                _solrotoContainers.Add(foundContainer);
            }
            else
            {
                _solrotoContainers.Insert(index, foundContainer);
            }
        }

        private void OnItemRemoved(SolrotoMeta obj)
        {
            // If no container has this Id, foundContainer is null and Remove returns false without
            // changing the list.
            var foundContainer = SolrotoContainers
                .FirstOrDefault(p => p.Id.Equals(obj.Id));
            _solrotoContainers.Remove(foundContainer);

            InvokePropertyChanged(nameof(HasContainers));
        }

        private void OnItemAdded(SolrotoMeta obj)
        {
            // New entries are appended at the end, whatever their position in the repository.
            var item = new ContainerViewModel(_log,
                _messageHub,
                obj,
                _dialogService,
                _settingsService,
                _dispatcherService,
                _translationService,
                _solrotoDateTimeProvider,
                _veraCryptMetaService,
                _solrotoMetaRepository,
                _passwordDataStorageService,
                _passwordMemoryProtectionService);
            
            item.OnDeleteRequested += OnDeleteRequested;
            
            _solrotoContainers.Add(item);

            InvokePropertyChanged(nameof(HasContainers));
        }

        #endregion

        #region Handling window close event

        /// <summary>
        /// Returns true on every path, so closing the window is never cancelled; the dialog only
        /// decides whether mounted containers are unmounted first.
        /// </summary>
        public async Task<bool> RequestClose()
        {
            // If no container is mounted, ignore this and just close the window.
            var anySafeMounted = SolrotoContainers.Where(c => c.IsMounted).Any();
            if (!anySafeMounted)
                return true;

            // There are mounted containers. Therefore ask if user wants to unmount all safes before closing

            bool yesGotPressed = await _dialogService.ShowMessagebox(_translationService.GetTranslation("Solroto.MessageBox.SafesStillOpen.Title"),
                _translationService.GetTranslation("Solroto.MessageBox.SafesStillOpen.Description"),
                MessageBoxButton.YesNo, AbGui.Controls.Dialogs.AbMessageBox.Enums.AbMessageBoxImage.Warning) == MessageBoxResult.Yes;

            // Answering No closes the window with the containers still mounted.
            if (yesGotPressed)
            {
                // Unmount all containers
                UnMountAll();
            }

            return true;
        }

        private void UnMountAll(ContainerEventOption option = ContainerEventOption.UnmountManually)
        {
            // A deferred query, so IsMounted is read for each container only as the loop reaches
            // it.
            var mountedSafes = SolrotoContainers.Where(a => a.IsMounted);

            foreach (var containerViewModel in mountedSafes)
            {
                try
                {
                    // Force UI update
                    Application.Current.Dispatcher.Invoke(() => containerViewModel.UnMount(option));
                    // Reached only if UnMount did not throw, so ContainerGotUnmounted is published
                    // only for containers that unmounted without error.
                    Publish(new ContainerGotUnmounted(containerViewModel.Id));
                }
                catch (Exception e)
                {
                    // A failing container is logged and the loop goes on with the remaining
                    // mounted containers.
                    _log?.Error("Could not unmount safe", e);
                }
            }
        }

        #endregion
    }
