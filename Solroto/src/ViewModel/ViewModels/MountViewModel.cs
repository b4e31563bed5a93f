using System;
using System.Security;
using System.Threading.Tasks;
using System.Windows.Input;
using AbCommons.Commands;
using AbCommons.Helper;
using AbLog.Commons.Interfaces;
using Easy.MessageHub;
using Solroto.Core.Commons.Models.Mount;
using Solroto.Core.Commons.Models.Mount.Enums;
using Solroto.Model.Enums;
using Solroto.Services.Interfaces.Encryption;
using Solroto.Services.Interfaces.Translation;
using Solroto.Services.MessageHub.Messages.Containers;
using Solroto.Services.MessageHub.Messages.Views;
using Solroto.Services.MessageHub.Messages.Views.PasswordView;
using Solroto.ViewModel.Base;
using Solroto.ViewModel.Interfaces;

namespace Solroto.ViewModel.ViewModels
{
    /// <summary>
    /// The mount dialog: mounts the container a ShowMountView asks for, with the password it brings
    /// or the one the user types, and tells the program how it ended.
    /// </summary>
    public class MountViewModel : SolrotoBaseViewModel, IMountViewModel
    {
        private readonly IPasswordMemoryProtectionService _passwordMemoryProtectionService;
        private readonly ITranslationService _translationService;
        /// <summary>
        /// The request now on screen. It is null when none is pending, and then Mount does nothing.
        /// </summary>
        private ShowMountView _request;
        private SecureString _password;
        private string _safeName;
        private string _safeSize;
        private string _errorMessage;
        private bool _isDefaultActive = true;

        public MountViewModel(IAbLog logger, IMessageHub messageHub, IPasswordMemoryProtectionService passwordMemoryProtectionService, ITranslationService translationService)
            : base(logger, messageHub)
        {
            _passwordMemoryProtectionService = passwordMemoryProtectionService;
            _translationService = translationService;

            PerformMountCommand = new RelayCommand(_ =>
            {
                _log?.Info("[CMD] Mounting...");
                // Until the view calls PasswordChanged there is no password, so an empty one is
                // passed.
                Mount(_password ?? new SecureString());
            });
            CancelCommand = new RelayCommand(_ => Cancel());

            Subscribe<ShowMountView>(OnShowMountView);
        }

        public event Action OnClearPassword;

        public event Action OnFocusPasswordBox;

        public ICommand PerformMountCommand { get; }

        public ICommand CancelCommand { get; }

        public string SafeName
        {
            get => _safeName;
            private set => SetProperty(ref _safeName, value);
        }

        public string SafeSize
        {
            get => _safeSize;
            private set => SetProperty(ref _safeSize, value);
        }

        public string ErrorMessage
        {
            get => _errorMessage;
            private set => SetProperty(ref _errorMessage, value);
        }

        /// <summary>
        /// False while a mount runs, so neither button can start another.
        /// </summary>
        public bool IsDefaultActive
        {
            get => _isDefaultActive;
            private set
            {
                SetProperty(ref _isDefaultActive, value);
                // IsCancelActive has no field of its own, so its change is raised here.
                InvokePropertyChanged(nameof(IsCancelActive));
            }
        }

        public bool IsCancelActive => IsDefaultActive;

        public void PasswordChanged(SecureString securePassword)
        {
            _password = securePassword;
        }

        private void OnShowMountView(ShowMountView request)
        {
            _request = request;
            SafeName = request.SolrotoMeta.ContainerMeta.DisplayName;
            // TotalSize counts megabytes of 1024 kilobytes, so 2048 shows as "2 GB".
            SafeSize = ByteSize.FromMegaBytes(request.SolrotoMeta.ContainerMeta.TotalSize).ToString();
            ErrorMessage = string.Empty;
            // A password typed for an earlier request is cleared before this one shows.
            OnClearPassword?.Invoke();

            // A request that brings its password mounts at once, without the user typing.
            if (request.SolrotoPassword != null)
                Mount(request.SolrotoPassword);
            else
                OnFocusPasswordBox?.Invoke();
        }

        private void Mount(SecureString password)
        {
            // A local copy, so the task keeps working on this request even if Cancel or a new
            // ShowMountView replaces the field.
            var request = _request;
            if (request == null)
                return;

            // Both buttons stay off until the task sets this back at its end.
            IsDefaultActive = false;
            ErrorMessage = string.Empty;
            Task.Run(() =>
            {
                // Only the last progress update counts. If Mount throws or reports nothing, this
                // stays null, and Failed gets a null code, which shows the generic error.
                MountUpdateArgs? last = null;
                try
                {
                    request.SolrotoContainer.MountService.Mount(request.SolrotoContainer.Backend, request.SolrotoContainer.ContainerMeta.Name,
                        password, arg => last = arg, false);
                }
                catch (Exception e)
                {
                    _log?.Error($"Mounting '{request.SolrotoMeta.ContainerMeta.DisplayName}' failed.", e);
                }

                if (last is { CurrentTask: MountTasks.MOUNT_FINALIZED, ErrorCode: (long)MountErrorCodes.MOUNT_SUCCESS })
                    Mounted(request, password);
                else
                    Failed(request, (MountErrorCodes?)last?.ErrorCode);

                IsDefaultActive = true;
            });
        }

        private void Mounted(ShowMountView request, SecureString password)
        {
            _log?.Info($"Mounted '{request.SolrotoMeta.ContainerMeta.DisplayName}'.");
            // The password is kept under the request's Id, replacing one already stored there.
            if (_passwordMemoryProtectionService.Exists(request.Id))
                _passwordMemoryProtectionService.Update(request.Id, password);
            else
                _passwordMemoryProtectionService.Add(request.Id, password);

            _ = Publish(new LogContainerEvent(ContainerEventType.Mount, request.Id.ToString(), ContainerEventOption.MountSuccessfully));
            _ = Publish(new ContainerGotMounted(request.SolrotoMeta));
            _ = Publish(new StartWatcher(request.SolrotoMeta));
            // This must follow Add or Update, so that the encrypted data exists. This message also
            // closes the mount overlay in MainViewModel.
            _ = Publish(new PasswordEntered { PasswordData = _passwordMemoryProtectionService.GetEncryptedPasswordData(request.Id) });
            _request = null;
            request.OnMountingFinishedCallback?.Invoke(request.SolrotoMeta);
        }

        private void Failed(ShowMountView request, MountErrorCodes? error)
        {
            _log?.Warn($"Mounting '{request.SolrotoMeta.ContainerMeta.DisplayName}' failed: {error}.");
            _ = Publish(new LogContainerEvent(ContainerEventType.Mount, request.Id.ToString(), ContainerEventOption.MountError));

            // Only a wrong password clears and refocuses the box. An unknown or null code gets the
            // generic message.
            switch (error)
            {
                case MountErrorCodes.MOUNT_ERROR_INVALID_PASSWORD:
                    ErrorMessage = _translationService.GetTranslation("Solroto.Views.MountView.InvalidPassword");
                    OnClearPassword?.Invoke();
                    OnFocusPasswordBox?.Invoke();
                    break;
                case MountErrorCodes.MOUNT_ERROR_ALREADY_MOUNTED:
                    ErrorMessage = _translationService.GetTranslation("Solroto.Views.MountView.AlreadyMounted");
                    break;
                case MountErrorCodes.MOUNT_ERROR_DRIVELETTER_NOT_AVAILABLE:
                    ErrorMessage = _translationService.GetTranslation("Solroto.Views.MountView.DriveLetterNotAvailable");
                    break;
                default:
                    ErrorMessage = _translationService.GetTranslation("Solroto.Views.MountView.Error");
                    break;
            }
        }

        private void Cancel()
        {
            _log?.Info("[CMD] Cancelling mount...");
            _request = null;
            OnClearPassword?.Invoke();
            // A PasswordEntered without PasswordData closes the mount overlay without storing
            // anything.
            _ = Publish(new PasswordEntered());
        }
    }
}
