/*
 * Collects the password twice from the view, which hands each box's SecureString in through
 * PasswordChanged and ReTypePasswordChanged. When the wizard leaves the page, both are checked,
 * and the first is encrypted under the Id of the meta that the name page put into the context. A
 * ClearCreateContainerWizardViews message drops both strings and raises OnClearPassword so the
 * view can empty its boxes.
 */
using System;
using System.Security;
using System.Threading.Tasks;
using AbLog.Commons.Interfaces;
using Solroto.Controls.Wizard.Controllers;
using Solroto.Controls.Wizard.Models;
using Solroto.Core.Models.Meta;
using Solroto.Extensions.System.Security;
using Solroto.Services.Interfaces.Encryption;
using Solroto.Services.Interfaces.Translation;
using Solroto.Services.MessageHub.Messages.Views.WizardViews;
using Solroto.ViewModel.Base;
using Solroto.ViewModel.Interfaces.Container.WizardPages;
using Easy.MessageHub;

namespace Solroto.ViewModel.ViewModels.Container.WizardPages
{
    /// <summary>
    /// Second wizard page: the password, typed twice. Leaving it puts the encrypted "PasswordData"
    /// of the context's meta into the context.
    /// </summary>
    public class CreateContainerPasswordPageViewModel : SolrotoBaseViewModel, ICreateContainerPasswordPageViewModel
    {
        private readonly IPasswordMemoryProtectionService _passwordMemoryProtectionService;
        private readonly ITranslationService _translationService;

        /// <summary>
        /// These are kept as the references the view handed in. They bypass SetProperty, so no
        /// validation or change notification runs for them.
        /// </summary>
        private SecureString _password;
        private SecureString _reTypedPassword;

        public CreateContainerPasswordPageViewModel(IAbLog logger, IMessageHub messageHub,
            IPasswordMemoryProtectionService passwordMemoryProtectionService, ITranslationService translationService) : base(logger, messageHub)
        {
            _passwordMemoryProtectionService = passwordMemoryProtectionService;
            _translationService = translationService;

            Subscribe<ClearCreateContainerWizardViews>(_ => ResetView());
        }

        public event Action OnClearPassword;

        public TransitionController TransitionController { get; set; }

        public void PasswordChanged(SecureString securePassword)
        {
            _password = securePassword;
        }

        public void ReTypePasswordChanged(SecureString securePassword)
        {
            _reTypedPassword = securePassword;
        }

        public Task OnNavigatedTo(TransitionContext transitionContext)
        {
            return Task.CompletedTask;
        }

        public Task OnNavigatingAway(TransitionContext transitionContext)
        {
            // Null and zero length are both refused, for either box, before the two are compared.
            if (_password == null || _password.Length == 0 || _reTypedPassword == null || _reTypedPassword.Length == 0)
            {
                TransitionController?.CancelTransition(_translationService.GetTranslation("Solroto.Views.CreateContainerWizard.Validation.EmptyPassword"));
                return Task.CompletedTask;
            }

            if (!_password.IsEqualTo(_reTypedPassword))
            {
                TransitionController?.CancelTransition(_translationService.GetTranslation("Solroto.Views.CreateContainerWizard.Validation.PasswordsDontMatch"));
                return Task.CompletedTask;
            }

            // The cast assumes the name page was left first and stored its meta under this key.
            var solrotoMeta = (SolrotoMeta)transitionContext.SharedContext["SolrotoMeta"];
            // The Id ties the encrypted data to this meta, and it is the Id of whichever meta the
            // context holds at this moment.
            transitionContext.SharedContext["PasswordData"] = _passwordMemoryProtectionService.GenerateEncryptedPasswordData(solrotoMeta.Id, _password);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Forgets both passwords and lets the view empty its boxes.
        /// </summary>
        private void ResetView()
        {
            _password = null;
            _reTypedPassword = null;
            // Raised after the fields are cleared; with no handler attached, only the fields are
            // cleared.
            OnClearPassword?.Invoke();
        }
    }
}
