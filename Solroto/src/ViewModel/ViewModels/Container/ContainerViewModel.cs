/*
 * Presents one stored safe as a bindable dashboard item, wrapping a single SolrotoMeta record and
 * exposing display strings that are recomputed from that record and a private mount flag on every
 * read. The flag starts from a VeraCrypt volume query at construction. After that it is changed by
 * the ContainerGotMounted and ContainerGotUnmounted hub messages, by UnMount, and by
 * ThreadedMount, and each change is followed by manual property-change notifications. Mount builds
 * a container object, looks for a stored password, then shows the mount dialog on a separate task.
 * Delete and edit requests leave the item through OnDeleteRequested or a ShowEditContainerView
 * message, after confirming and unmounting if the safe is open.
 */
using AbCommons.Commands;
using AbLog.Commons.Interfaces;
using AbLanguage.Model;
using Solroto.Model.Container;
using Solroto.Model.Enums;
using Solroto.Services.Interfaces.Dialogs;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Solroto.Container;
using Solroto.ViewModel.Base;
using Solroto.Controls;
using Solroto.Core.Commons.Providers.Interfaces;
using Solroto.Core.Commons.Storage.Interfaces;
using Solroto.Core.Models.Meta;
using Solroto.Helper;
using Solroto.Services.Interfaces.DispatcherService;
using Solroto.Services.Interfaces.Encryption;
using Solroto.Services.Interfaces.Settings;
using Solroto.Services.Interfaces.Translation;
using Solroto.Services.Interfaces.VeraCrypt;
using Solroto.Services.MessageHub.Messages.Containers;
using Solroto.Services.MessageHub.Messages.Views;
using Solroto.ViewModel.Interfaces.Container;
using Easy.MessageHub;
using Solroto.Backend.Commons.Models;
using Solroto.Container.Builders;
using Solroto.Container.Commons.Interfaces;
using System.Collections.Generic;
using System.IO;
using System.Security;


namespace Solroto.ViewModel.ViewModels.Container
{
    /// <summary>
    /// Equality and hashing are by Id only, so two instances built for the same meta count as
    /// equal.
    /// </summary>
    public class ContainerViewModel : SolrotoBaseViewModel, IContainerViewModel
    {

        /// <summary>
        /// Set once in the constructor, and every display getter reads from it. UpdateItem builds a
        /// new SafeControl from the incoming record but leaves this reference in place.
        /// </summary>
        private readonly SolrotoMeta _solrotoMeta;
        private readonly IPasswordMemoryProtectionService _passwordMemoryProtectionService;
        private readonly IPasswordDataStorageService _passwordDataStorageService;
        private readonly IRepository<SolrotoMeta> _solrotoMetaRepository;
        private readonly IDispatcherService _dispatcherService;
        private readonly ITranslationService _translationService;
        private readonly IDateTimeProvider _dateTimeProvider;
        private readonly IDialogService _dialogService;
        private readonly ISettingsService _settingsService;
        private readonly ContainerColorPalette _containerColorPalette;
        /// <summary>
        /// IsMounted only exposes this field, so every write to it must be followed by explicit
        /// InvokePropertyChanged calls for IsMounted and for the strings derived from it.
        /// </summary>
        private bool _isMounted;
        private SafeControl _safeControl;

        public event Action<IContainerViewModel, SolrotoMeta>? OnDeleteRequested;

        public bool IsMounted => _isMounted;

        public Guid Id => _solrotoMeta.Id;


        /// <summary>
        /// Computed on each read rather than stored, so bindings only refresh when a notification
        /// for this name is raised.
        /// </summary>
        public string DisplayableSafeSize => GetDisplayableSafeSize();

        public string DisplayName => _solrotoMeta.ContainerMeta.DisplayName ?? string.Empty;

        public string DisplayableMountPoint => GetDisplayableMountPoint();

        public string DisplayableContainerState => GetDisplayableContainerState();

        public string ToggleButtonText => GetToggleButtonText();

        public bool IsPasswordChecking => false;

        public bool IsLoggingEnabled { get; private set; }

        public ContainerColorPalette ContainerColorPalette => _containerColorPalette;

        /// <summary>
        /// Seeded from MountMeta.AutoMount; setting it later does not write back to the meta.
        /// </summary>
        public bool ShouldAutoMount { get; set; }

        public SafeControl SafeControl
        {
            get => _safeControl;
            set => SetProperty(ref _safeControl, value);
        }


        public ICommand DeleteContainerCommand { get; }

        public ICommand DeleteLogCommand { get; }

        public ICommand EditContainerCommand { get; }

        public ICommand ExportLogCommand { get; }

        public ICommand MountContainerCommand { get; }


        public ContainerViewModel(
            IAbLog? logger,
            IMessageHub messageHub,
            SolrotoMeta solrotoMeta,
            IDialogService dialogService,
            ISettingsService settingsService,
            IDispatcherService dispatcherService,
            ITranslationService translationService,
            IDateTimeProvider solrotoDateTimeProvider,
            IVeraCryptMetaService veraCryptMetaService,
            IRepository<SolrotoMeta> solrotoMetaRepository,
            IPasswordDataStorageService passwordDataStorageService,
            IPasswordMemoryProtectionService passwordMemoryProtectionService
        )
            : base(logger, messageHub)
        {


            _solrotoMeta = solrotoMeta;
            _dialogService = dialogService;
            _settingsService = settingsService;
            _dispatcherService = dispatcherService;
            _translationService = translationService;
            _dateTimeProvider = solrotoDateTimeProvider;
            _solrotoMetaRepository = solrotoMetaRepository;
            _passwordDataStorageService = passwordDataStorageService;
            _passwordMemoryProtectionService = passwordMemoryProtectionService;

            _isMounted = false;

            InvokePropertyChanged(nameof(IsMounted));
            InvokePropertyChanged(nameof(IsPasswordChecking));
            InvokePropertyChanged(nameof(DisplayableContainerState));

            ShouldAutoMount = solrotoMeta.MountMeta.AutoMount;

            // The control has to exist before the next two lines, because its IsOpen is set from
            // the mount query.
            SafeControl = SafeControlHelper.GetNewSafeInstanceByName(solrotoMeta.ContainerMeta);
            // Asks the VeraCrypt service whether the backend source is currently mounted, so an
            // item created while its safe is already open starts in the open state.
            _isMounted = veraCryptMetaService.IsMountedVolume(_solrotoMeta.BackendMeta.Source);
            SafeControl.IsOpen = _isMounted;

            // Unboxes the stored setting, so a missing or non-bool value makes the cast throw and
            // the constructor fail.
            IsLoggingEnabled = (bool)_settingsService.Get("enableactivitylogs");


            // A single toggle command. It picks the action from the current IsMounted, so when
            // mounted it calls UnMount with the default UnmountManually option, and otherwise it
            // calls Mount.
            MountContainerCommand = new RelayCommand(_ =>
            {
                if (IsMounted)
                {
                    _log?.Info("[CMD] Unmounting...");
                    UnMount();
                }
                else
                {
                    _log?.Info("[CMD] Mounting...");
                    Mount();
                }
            });

            DeleteContainerCommand = new RelayCommand(DeleteContainer); 
            DeleteLogCommand = new RelayCommand(DeleteLog);
            EditContainerCommand = new RelayCommand(EditContainer);
            ExportLogCommand = new RelayCommand(ExportLog);


            // Only the two translated strings depend on the language, and the handler refreshes
            // just those.
            _translationService.LanguageChanged += TranslationService_LanguageChanged;
            // A fixed set of grey shades, the same for every item and independent of the meta.
            _containerColorPalette = new ContainerColorPalette(
                Color.FromRgb(102, 102, 102),
                Color.FromRgb(0x33, 0x33, 0x33),
                Color.FromRgb(0x99, 0x99, 0x99),
                Color.FromRgb(0x33, 0x33, 0x33)
                );

            InvokePropertyChanged(nameof(ContainerColorPalette));
            InvokePropertyChanged(nameof(ToggleButtonText));


            // Every item receives every hub message, so the two container handlers compare the
            // message's ContainerId with Id. The activity-log handler applies to all items.
            this.Subscribe<ContainerGotMounted>(ContainerGotMountedMethod);
            this.Subscribe<ContainerGotUnmounted>(ContainerGotUnmountedMethod);
            this.Subscribe<ActivityLogStateChanged>(ActivityLogStateChanged);

            // The repository raises this for any updated item, not just this one, so UpdateItem
            // filters by Id.
            _solrotoMetaRepository.OnItemUpdated += UpdateItem;
        }

        /// <summary>
        /// For a matching Id, builds a fresh SafeControl from the updated ContainerMeta and carries
        /// the current mount flag over to it.
        /// </summary>
        private void UpdateItem(SolrotoMeta obj)
        {
            if (obj.Id == _solrotoMeta.Id)
            {
                SafeControl = SafeControlHelper.GetNewSafeInstanceByName(obj.ContainerMeta);
                SafeControl.IsOpen = _isMounted;
            }


            // These notifications run for every repository update, including updates to other
            // items.
            InvokePropertyChanged(nameof(DisplayableMountPoint));
            InvokePropertyChanged(nameof(ToggleButtonText));
            InvokePropertyChanged(nameof(DisplayableContainerState));
            InvokePropertyChanged(nameof(SafeControl));
            InvokePropertyChanged(nameof(IsMounted));
            InvokePropertyChanged(nameof(DisplayName));
        }



        
        private void TranslationService_LanguageChanged(LanguageMeta obj)
        {
            InvokePropertyChanged(nameof(ToggleButtonText));
            InvokePropertyChanged(nameof(DisplayableContainerState));
        }



        /// <summary>
        /// Treats TotalSize as megabytes and formats it through ByteSize. Any exception is logged
        /// and an empty string is returned.
        /// </summary>
        private string GetDisplayableSafeSize()
        {
            var size = string.Empty;

            try
            {
                size = AbCommons.Helper.ByteSize.FromMegaBytes(_solrotoMeta.ContainerMeta.TotalSize).ToString() ?? string.Empty;
            }
            catch (Exception e)
            {
                _log?.Error("Could not parse Safe size!", e);
            }

            return size;
        }

        private string GetDisplayableMountPoint()
        {
            var mountPoint = string.Empty;

            try
            {
                mountPoint = _solrotoMeta.MountMeta.MountPoint ?? string.Empty;

                // A blank mount point stays empty; otherwise a letter such as "E" becomes "(E:\)".
                if (!string.IsNullOrWhiteSpace(mountPoint))
                {
                    mountPoint = $"({mountPoint}:\\)";
                }
            }
            catch (Exception e)
            {
                _log?.Error("Unable to read Mountpoint.", e);
            }

            return mountPoint;
        }

        private string GetDisplayableContainerState()
        {
            // Describes the current state: mounted gives the Opened text, unmounted gives the
            // Closed text.
            return IsMounted ? _translationService.GetTranslation("Solroto.Views.Dashboard.ContainerItem.SlideButton.Opened") : _translationService.GetTranslation("Solroto.Views.Dashboard.ContainerItem.SlideButton.Closed");
        }

        private string GetToggleButtonText()
        {
            // Names the action the toggle will perform, which is the opposite of the state:
            // mounted gives the Close text.
            return IsMounted ? _translationService.GetTranslation("Solroto.Views.Dashboard.ContainerItem.SlideButton.Close") : _translationService.GetTranslation("Solroto.Views.Dashboard.ContainerItem.SlideButton.Open");
        }


        private void ActivityLogStateChanged(ActivityLogStateChanged msg)
        {
            // Applies to every item regardless of Id, because the message carries only the global
            // enabled flag.
            IsLoggingEnabled = msg.Enabled;
            InvokePropertyChanged(nameof(IsLoggingEnabled));
        }



        /// <summary>
        /// Clears the flag only for a matching Id. The finally block raises the notifications
        /// whether or not the Id matched or an exception was logged.
        /// </summary>
        private void ContainerGotUnmountedMethod(ContainerGotUnmounted obj)
        {
            try
            {
                if (obj.ContainerId == Id)
                {
                    _isMounted = false;
                    SafeControl.IsOpen = _isMounted;
                }
            }
            catch (Exception e)
            {
                _log?.Error($"Error while container id '{obj.ContainerId}' was getting unmounted", e);
            }
            finally
            {
                InvokePropertyChanged(nameof(DisplayableMountPoint));
                InvokePropertyChanged(nameof(ToggleButtonText));
                InvokePropertyChanged(nameof(DisplayableContainerState));
                InvokePropertyChanged(nameof(SafeControl));
                InvokePropertyChanged(nameof(IsMounted));
                InvokePropertyChanged(nameof(DisplayName));
            }
        }

        private void ContainerGotMountedMethod(ContainerGotMounted obj)
        {
            // Only a matching Id sets the flag and may open Explorer; the notifications below are
            // raised for any Id.
            if (obj.ContainerId == Id)
            {
                _isMounted = true;


                try
                {
                    // Opens Explorer at the mount point only when the "showexplorer" setting is
                    // true. A failure here is logged and does not stop the state update.
                    if ((bool)_settingsService.Get("showexplorer"))
                    {
                        _dialogService.LaunchExplorerWindow(_solrotoMeta.MountMeta.MountPoint);
                    }
                    
                }
                catch (Exception e)
                {
                    _log?.Error("Error while launching explorer window.", e);
                }
            }

            // BeginInvoke queues this work on the WPF application dispatcher and returns
            // immediately. SafeControl is therefore updated on the UI thread after this handler's
            // own notifications below have already been raised.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                SafeControl.IsOpen = _isMounted;
                InvokePropertyChanged(nameof(SafeControl));
            }));

            InvokePropertyChanged(nameof(IsMounted));
            InvokePropertyChanged(nameof(DisplayableContainerState));
            InvokePropertyChanged(nameof(ToggleButtonText));

        }




        /// <summary>
        /// Use this method to start Unmount from code.
        /// </summary>
        public void UnMount(ContainerEventOption option = ContainerEventOption.UnmountManually)
        {


            // Builds a fresh container object from the three meta parts on each call; nothing from
            // Mount is reused.
            var solrotoMeta = _solrotoMeta;

            var builder = new SolrotoContainerBuilder();
            var containerDirector = new SolrotoContainerBuildDirector();
            var solrotoContainer = containerDirector.Build(solrotoMeta.ContainerMeta, solrotoMeta.MountMeta, solrotoMeta.BackendMeta, builder, _dateTimeProvider, _log);
            _log?.Info($"Unmounting container '{solrotoContainer.ContainerMeta?.DisplayName}' from: {solrotoMeta.BackendMeta.Source}");
            // Logs the unmount with the given option; DeleteContainer and EditContainer both pass
            // UnmountManually explicitly.
            _messageHub.Publish(new LogContainerEvent(ContainerEventType.Unmount, Id.ToString(), option));


            // StopWatcher is published for this Id before the backend is unmounted.
            _messageHub.Publish(new StopWatcher(Id.ToString()));
            // If this throws, the flag, SafeControl and notifications below are skipped and the
            // exception reaches the caller.
            solrotoContainer.MountService.Unmount(solrotoContainer.Backend);


            _log?.Info($"Done unmounting container.");

            // The local state is updated right away instead of waiting for a ContainerGotUnmounted
            // message.
            _isMounted = false;
            SafeControl.IsOpen = _isMounted;
            InvokePropertyChanged(nameof(IsMounted));
            InvokePropertyChanged(nameof(SafeControl));
            InvokePropertyChanged(nameof(DisplayableContainerState));
            InvokePropertyChanged(nameof(ToggleButtonText));
        }
        
        /// <summary>
        /// Being async void, any exception after the await is not returned to the command. When
        /// mounted, only Yes unmounts and then raises OnDeleteRequested.
        /// </summary>
        private async void DeleteContainer(object obj)
        {
            if (IsMounted == true)
            {
                switch (await _dialogService.ShowMessagebox(_translationService.GetTranslation("Solroto.MessageBox.DeleteSafeWhileOpen.Title"), _translationService.GetTranslation("Solroto.MessageBox.DeleteSafeWhileOpen.Text"), MessageBoxButton.YesNo, AbGui.Controls.Dialogs.AbMessageBox.Enums.AbMessageBoxImage.Warning))
                {
                    case MessageBoxResult.Yes:
                        _log?.Info("User decided to close open container for deletion.");
                        UnMount(ContainerEventOption.UnmountManually);
                        OnDeleteRequested?.Invoke(this, _solrotoMeta);
                        break;
                    case MessageBoxResult.No:
                        _log?.Info("User decided not to close open container.");
                        break;
                    case MessageBoxResult.Cancel:
                    default:
                        _log?.Info("Got an invalid result.");
                        break;
                }
                // The early return keeps the unconditional delete below from running after a No or
                // an unexpected result.
                return;
            }

            _log?.Info($"[CMD] Deleting container: {_solrotoMeta.ContainerMeta?.DisplayName}");
            OnDeleteRequested?.Invoke(this, _solrotoMeta);
        }
        
        /// <summary>
        /// Mirrors DeleteContainer: when mounted, only Yes unmounts before the edit view is
        /// requested, and any other answer leaves the item untouched.
        /// </summary>
        private async void EditContainer(object obj)
        {
            if (IsMounted == true)
            {
                switch (await _dialogService.ShowMessagebox(_translationService.GetTranslation("Solroto.MessageBox.EditSafeWhileOpen.Title"), _translationService.GetTranslation("Solroto.MessageBox.EditSafeWhileOpen.Text"), MessageBoxButton.YesNo, AbGui.Controls.Dialogs.AbMessageBox.Enums.AbMessageBoxImage.Warning))
                {
                    case MessageBoxResult.Yes:
                        _log?.Info("User decided to close open container for editing.");
                        UnMount(ContainerEventOption.UnmountManually);
                        this.Publish(new ShowEditContainerView(_solrotoMeta, null));
                        break;
                    case MessageBoxResult.No:
                        _log?.Info("User decided not to close open container for editing.");
                        break;
                    case MessageBoxResult.Cancel:
                    default:
                        _log?.Info("Got an invalid result.");
                        break;
                }
                return;
            }

            _log?.Info($"[CMD] Editing container: {_solrotoMeta.ContainerMeta?.DisplayName}");
            // Requests the edit view through the hub with this item's meta.
            this.Publish(new ShowEditContainerView(_solrotoMeta, null));

        }


        /// <summary>
        /// Deletes nothing itself; after a Yes it publishes a request keyed by the Id string.
        /// </summary>
        private async void DeleteLog(object obj)
        {
            if (await _dialogService.ShowMessagebox(_translationService.GetTranslation("Solroto.Views.Dashboard.ContainerItem.DeleteLog.Title"), _translationService.GetTranslation("Solroto.Views.Dashboard.ContainerItem.DeleteLog.Content"), MessageBoxButton.YesNo)
                == MessageBoxResult.Yes)
            {
                _log?.Info($"Deleting log for safe '{DisplayName}'");
                _messageHub.Publish(new DeleteActivityLogForContainerId(Id.ToString()));
            }
        }

        private void ExportLog(object obj)
        {
            // Publishes an export request with no confirmation, carrying the Id string and current
            // display name.
            _messageHub.Publish(new ExportActivityLog(Id.ToString(), DisplayName));
        }






        public void Mount()
        {
            var solrotoMeta = _solrotoMeta;

            // Checks that the backend source file exists before building anything, so a missing
            // safe fails without publishing a mount log event.
            if (!File.Exists(solrotoMeta.BackendMeta.Source))
            {
                // The message box is not awaited, and the source path is passed to string.Format
                // with the translated content text.
                _dialogService.ShowMessagebox(_translationService.GetTranslation("Solroto.Views.Dashboard.ContainerItem.General.CouldNotFindSafe.Title"), string.Format(_translationService.GetTranslation("Solroto.Views.Dashboard.ContainerItem.General.CouldNotFindSafe.Content"),solrotoMeta.BackendMeta.Source), MessageBoxButton.OK, AbGui.Controls.Dialogs.AbMessageBox.Enums.AbMessageBoxImage.Error);
                // Re-raises IsMounted so bindings re-read the unchanged false state.
                InvokePropertyChanged(nameof(IsMounted));
                return;
            }

            _log?.Info($"Attempting to mount container '{solrotoMeta.ContainerMeta.DisplayName}' from: {solrotoMeta.BackendMeta.Source}");
            _messageHub.Publish(new LogContainerEvent(ContainerEventType.Mount, Id.ToString(), ContainerEventOption.MountManually));

            var builder = new SolrotoContainerBuilder();
            var containerDirector = new SolrotoContainerBuildDirector();
            var solrotoContainer = containerDirector.Build(solrotoMeta.ContainerMeta, solrotoMeta.MountMeta, solrotoMeta.BackendMeta, builder, _dateTimeProvider, _log);

            SecureString? password = null;

            try
            {
                // Tries to fetch a pre-stored password for this Id. A KeyNotFoundException leaves
                // it null, so the mount dialog receives no password; any other exception
                // propagates from Mount.
                password = _passwordMemoryProtectionService.GetDecryptedSecureString(_solrotoMeta.Id);
            }
            catch (KeyNotFoundException e)
            {
                _log?.Info("Could not find pre-stored key. Requesting from user.", e);
            }

            // The dialog runs in a task that is neither awaited nor observed, so Mount returns at
            // once and exceptions inside the task are not seen here.
            Task.Factory.StartNew(() => 
            {
                this.ThreadedMount(this, solrotoMeta, solrotoContainer, solrotoMeta.BackendMeta, password);
            });
        }

        /// <summary>
        /// Only ever sets the flag to false. The true state arrives through
        /// ContainerGotMountedMethod once the hub reports the mount.
        /// </summary>
        private void ThreadedMount(IContainerViewModel containerViewModel, SolrotoMeta solrotoMeta, ISolrotoContainer solrotoContainer, BackendMeta backendMeta, SecureString? mountPassword)
        {
            _isMounted = false;            

            // The notifications below are raised only after this call returns, from the task's
            // thread.
            _dialogService.ShowMountDialog(containerViewModel.Id, solrotoMeta, solrotoContainer, mountPassword, backendMeta);

            InvokePropertyChanged(nameof(IsMounted));
            InvokePropertyChanged(nameof(DisplayableContainerState));
            InvokePropertyChanged(nameof(ToggleButtonText));
        }


        /// <summary>
        /// Hashes by Id so the result stays consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override bool Equals(object? obj)
        {
            // Matches any IContainerViewModel with the same Id, regardless of its concrete type.
            return obj is IContainerViewModel other && Id.Equals(other.Id);
        }
    }
}
