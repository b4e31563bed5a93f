/*
 * Drives a password change dialog for a container. A ShowPasswordChangeView message supplies the
 * container metadata and resets the dialog. The view passes each typed password in through
 * PasswordChanged, while validation is keyed on the string "Dummy" properties. ChangePassword
 * validates, builds a container from the stored metadata and runs the backend password change on a
 * task chain. Along the way it switches SelectedChangePasswordSubView between the four view-name
 * constants on the dispatcher. Cancel resets the dialog and publishes HidePasswordChangeView,
 * while Retry only returns to the input view.
 */
using AbCommons.Commands;
using AbLog.Commons.Interfaces;
using Solroto.Container;
using Solroto.Container.Builders;
using Solroto.Core.Commons.Providers.Interfaces;
using Solroto.Extensions.System.Security;
using Solroto.Services.Interfaces.DispatcherService;
using Solroto.Services.Interfaces.Translation;
using Solroto.Services.MessageHub.Messages.Views;
using Solroto.ViewModel.Base;
using Solroto.ViewModel.Interfaces;
using Easy.MessageHub;
using System;
using System.Collections.Generic;
using System.Security;
using System.Threading.Tasks;

namespace Solroto.ViewModel.ViewModels
{
    public class ChangePasswordViewModel : SolrotoBaseViewModel, IChangePasswordViewModel
    {
        #region private variables

        /// <summary>
        /// Filled by PasswordChanged, which writes these fields directly, so the property setters'
        /// change notifications are not raised for values coming from the view.
        /// </summary>
        private SecureString _oldPassword;
        private SecureString _newPassword;
        private SecureString _repeatedNewPassword;

        /// <summary>
        /// Stored from each ShowPasswordChangeView message; while it is null, ChangePassword
        /// returns without validating or contacting the backend.
        /// </summary>
        private Core.Models.Meta.SolrotoMeta _solrotoMeta;
        private readonly IDateTimeProvider _dateTimeProvider;

        private string _selectedChangePasswordSubView;
        /// <summary>
        /// Validation is keyed on these property names, but ValidationRequested checks the matching
        /// SecureString rather than these strings.
        /// </summary>
        private string _oldPasswordDummy;
        private string _newPasswordDummy;
        private string _repeatedNewPasswordDummy;
        private string _errorMessage;
        private bool _canCancel;
        private bool _canPerformAction;
        private string _closeDialogText;
        /// <summary>
        /// Gate for ValidationRequested: while false every property reports no errors. Only
        /// ChangePassword sets it true; ResetView and the start of the backend call clear it.
        /// </summary>
        private bool _validateFields;

        private readonly IDispatcherService _dispatcherService;
        private readonly ITranslationService _translationService;
        #endregion

        #region constants
        /// <summary>
        /// Names of the sub-views selectable through SelectedChangePasswordSubView.
        /// </summary>
        public const string CHANGING_PASSWORD_VIEW = "ChangingPasswordView";
        public const string CHANGE_PASSWORD_VIEW = "ChangePasswordGridView";
        public const string PASSWORD_CHANGED_VIEW = "PasswordChangedView";
        public const string ERROR_VIEW = "ErrorView";
        #endregion

        #region commands
        public System.Windows.Input.ICommand ChangePasswordCommand { get; }
        public System.Windows.Input.ICommand CancelCommand { get; }
        public System.Windows.Input.ICommand RetryCommand { get; }
        #endregion


        public SecureString OldPassword
        {
            get { return _oldPassword; }
            set { SetProperty(ref _oldPassword, value); }
        }

        public SecureString NewPassword
        {
            get { return _newPassword; }
            set { SetProperty(ref _newPassword, value); }
        }

        public SecureString RepeatedNewPassword
        {
            get { return _repeatedNewPassword; }
            set { SetProperty(ref _repeatedNewPassword, value); }
        }

        public string OldPasswordDummy
        {
            get { return _oldPasswordDummy; }
            set { SetProperty(ref _oldPasswordDummy, value); }
        }

        public string NewPasswordDummy
        {
            get { return _newPasswordDummy; }
            set { SetProperty(ref _newPasswordDummy, value); }
        }

        public string RepeatedPasswordDummy
        {
            get { return _repeatedNewPasswordDummy; }
            set { SetProperty(ref _repeatedNewPasswordDummy, value); }
        }

        public string CloseDialogText
        {
            get { return _closeDialogText; }
            set { SetProperty(ref _closeDialogText, value); }
        }

        public bool IsDefaultActive { get; }
        public bool IsCancelActive { get; }


        /// <summary>
        /// Raised first in ResetView, before validation state is cleared.
        /// </summary>
        public event Action OnClearInput;

        /// <summary>
        /// Both flags are turned off while a change is running and restored by the final
        /// continuation of ChangePassword.
        /// </summary>
        public bool CanCancel
        {
            get { return _canCancel; }
            private set { SetProperty(ref _canCancel, value); }
        }

        public bool CanPerformAction
        {
            get { return _canPerformAction; }
            private set { SetProperty(ref _canPerformAction, value); }
        }

        public string SelectedChangePasswordSubView
        {
            get { return _selectedChangePasswordSubView; }
            private set { SetProperty(ref _selectedChangePasswordSubView, value); }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            private set { SetProperty(ref _errorMessage, value); }
        }
        public ChangePasswordViewModel(IAbLog logger,
                                       IMessageHub messageHub,
                                       IDispatcherService dispatcherService,
                                       IDateTimeProvider dateTimeProvider,
                                       ITranslationService translationService)
                                       : base(logger, messageHub)
        {
            // Every ShowPasswordChangeView message replaces the stored metadata and resets the
            // dialog to its input view.
            Subscribe<ShowPasswordChangeView>(ShowPasswordChangeView);
            SelectedChangePasswordSubView = CHANGE_PASSWORD_VIEW;
            _validateFields = false;
            _dispatcherService = dispatcherService;
            _dateTimeProvider = dateTimeProvider;
            _translationService = translationService;

            CloseDialogText = _translationService.GetTranslation("Solroto.Views.ChangePasswordView.Buttons.Cancel");

            // Hooks this class's field checks into the base class validation, which calls it per
            // property name.
            OnValidation += ValidationRequested;

            ChangePasswordCommand = new RelayCommand(p => { ChangePassword(); });
            CancelCommand = new RelayCommand(p => { Cancel(); });
            RetryCommand = new RelayCommand(p => { Retry(); });
        }

        /// <summary>
        /// Builds the list of translated errors for one property; the value argument is ignored and
        /// the SecureString fields are read instead. For the repeated field, an empty entry returns
        /// only EmptyPassword without the mismatch check; new "abc" with repeated "abd" yields
        /// PasswordsDontMatch.
        /// </summary>
        private List<string> ValidationRequested(string propertyName, object value)
        {
            List<string> errors = new List<string>();

            // With the gate off, ResetView's ValidateAll produces empty lists, so a freshly shown
            // dialog reports no errors.
            if (!_validateFields)
            {
                return errors;
            }

            switch (propertyName)
            {
                case nameof(OldPasswordDummy):
                    if (OldPassword == null || OldPassword.Length == 0)
                    {
                        errors.Add(_translationService.GetTranslation("Solroto.Views.ChangePasswordView.Validation.EmptyPassword"));
                    }

                    break;

                case nameof(NewPasswordDummy):
                    if (NewPassword == null || NewPassword.Length == 0)
                    {
                        errors.Add(_translationService.GetTranslation("Solroto.Views.ChangePasswordView.Validation.EmptyPassword"));
                    }

                    break;

                case nameof(RepeatedPasswordDummy):
                    if (RepeatedNewPassword == null || RepeatedNewPassword.Length == 0)
                    {
                        errors.Add(_translationService.GetTranslation("Solroto.Views.ChangePasswordView.Validation.EmptyPassword"));
                        return errors;
                    }

                    if (!RepeatedNewPassword.IsEqualTo(NewPassword))
                    {
                        errors.Add(_translationService.GetTranslation("Solroto.Views.ChangePasswordView.Validation.PasswordsDontMatch"));
                    }
                    break;

                default:
                    break;
            }

            return errors;
        }


        /// <summary>
        /// Only switches back to the input view; entered passwords, ErrorMessage and
        /// CanPerformAction keep their values.
        /// </summary>
        private void Retry()
        {
            _log?.Info("[CMD] Retrying...");
            SelectedChangePasswordSubView = CHANGE_PASSWORD_VIEW;
        }

        /// <summary>
        /// Resets first so the dialog is clean the next time it is shown, then asks for it to be
        /// hidden.
        /// </summary>
        private void Cancel()
        {
            _log?.Info("[CMD] Cancelling...");

            ResetView();
            _messageHub.Publish(new HidePasswordChangeView());
        }


        /// <summary>
        /// Order matters: metadata check, then validation, then the container is built
        /// synchronously on the calling thread before any task starts. Only then does the task
        /// chain disable the buttons, call the backend and map its result code onto a sub-view.
        /// </summary>
        private void ChangePassword()
        {
            if (_solrotoMeta == null)
            {
                return;
            }

            // Validation must be enabled before ValidateAll, otherwise every field would pass as
            // empty and the backend would be called with missing passwords.
            _validateFields = true;
            ValidateAll();

            if (HasErrors)
            {
                return;
            }

            var builder = new SolrotoContainerBuilder();
            var director = new SolrotoContainerBuildDirector();

            var solrotoContainer = director.Build(
                _solrotoMeta.ContainerMeta,
                _solrotoMeta.MountMeta,
                _solrotoMeta.BackendMeta,
                builder,
                _dateTimeProvider,
                _log);

            // First step: disables both actions and shows the progress view through the
            // dispatcher.
            Task.Factory.StartNew(() =>
                {
                    CanCancel = false;
                    CanPerformAction = false;
                    _dispatcherService.Invoke(() => { SelectedChangePasswordSubView = CHANGING_PASSWORD_VIEW; });
                }
            )
            .ContinueWith((Task p) =>
                {
                    // Cleared so later validation passes report nothing until the next change
                    // attempt.
                    _validateFields = false;

                    // The backend returns an int result code that the next continuation
                    // interprets; it receives the current fields, not copies taken at validation
                    // time.
                    return solrotoContainer.Backend.ChangePassword(_oldPassword, _newPassword);
                }
            )
            .ContinueWith((Task<int> p) =>
                {
                    CanCancel = true;

                    // Code 0 is success. Code 3 shows the InvalidPassword text, and any other
                    // non-zero code shows UnknownError. Both failure paths re-enable the action
                    // and switch to the error view.
                    if (p.Result != 0)
                    {
                        CanPerformAction = true;

                        if (p.Result == 3)
                        {
                            ErrorMessage = _translationService.GetTranslation("Solroto.Views.ChangePasswordView.Validation.InvalidPassword");
                            _dispatcherService.Invoke(() => { SelectedChangePasswordSubView = ERROR_VIEW; });
                        }
                        else
                        {
                            ErrorMessage = _translationService.GetTranslation("Solroto.Views.ChangePasswordView.Validation.UnknownError");
                            _dispatcherService.Invoke(() => { SelectedChangePasswordSubView = ERROR_VIEW; });
                        }
                    }
                    else
                    {
                        // On success the action stays disabled and the cancel button's caption
                        // becomes the Close translation.
                        CanPerformAction = false;
                        CloseDialogText = _translationService.GetTranslation("Solroto.Views.ChangePasswordView.Buttons.Close");
                        _dispatcherService.Invoke(() => { SelectedChangePasswordSubView = PASSWORD_CHANGED_VIEW; });
                    }
                });
        }

        private void ShowPasswordChangeView(ShowPasswordChangeView obj)
        {
            _solrotoMeta = obj.SolrotoMeta;
            ResetView();
        }

        /// <summary>
        /// Order: raise OnClearInput and turn the gate off, then clear stored errors and
        /// revalidate. With the gate off, every property ends with no errors before the input view
        /// is selected.
        /// </summary>
        private void ResetView()
        {
            OnClearInput();
            _validateFields = false;
            CanCancel = true;
            CanPerformAction = true;
            CloseDialogText = _translationService.GetTranslation("Solroto.Views.ChangePasswordView.Buttons.Cancel");
            ErrorMessage = string.Empty;

            PropErrors.Clear();
            ValidateAll();

            SelectedChangePasswordSubView = CHANGE_PASSWORD_VIEW;
        }

        /// <summary>
        /// Called by the view for each password box; a PasswordType outside the three handled cases
        /// is ignored.
        /// </summary>
        public void PasswordChanged(SecureString securePassword, PasswordType passwordType)
        {
            switch (passwordType)
            {
                case PasswordType.OldPassword:
                    _oldPassword = securePassword;
                    break;

                case PasswordType.NewPassword:
                    _newPassword = securePassword;
                    break;

                case PasswordType.ReTypedPassword:
                    _repeatedNewPassword = securePassword;
                    break;
            }
        }
    }
}
