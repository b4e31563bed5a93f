/*
 * Provides a do-nothing password wizard step for design views and tests. Both password-changed
 * handlers discard their input, so SecurePassword and the two string properties change only
 * through direct assignment. Both navigation hooks return completed tasks, which lets a wizard
 * pass this step without waiting. OnClearPassword starts with an empty lambda, so raising it with
 * no subscriber does not throw.
 */
namespace Solroto.ViewModel.Mocks.ViewModels.Container.WizardPages
{
    using System;
    using System.Security;
    using System.Threading.Tasks;
    using Solroto.Backend.Commons;
    using Solroto.Controls.Wizard.Controllers;
    using Solroto.Controls.Wizard.Models;
    using Solroto.Controls.Wizard.ViewModel.Interfaces;
    using Solroto.ViewModel.Interfaces.Container.WizardPages;
    using Easy.MessageHub;

    /// <inheritdoc />
    public class MockCreateContainerPasswordPageViewModel : IAbWizardStepBaseViewModel,
        ICreateContainerPasswordPageViewModel
    {
        /// <inheritdoc />
        public TransitionController TransitionController { get; set; }

        /// <inheritdoc />
        public SecureString SecurePassword { get; set; }

        /// <inheritdoc />
        public string DummyPasswordProp { get; set; }

        /// <inheritdoc />
        public string ReTypeDummyPasswordProp { get; set; }

        /// <inheritdoc />
        public Task OnNavigatingAway(TransitionContext transitionContext)
        {
            // Leaving the step performs no checks on the entered passwords.
            return Task.FromResult<object>(null);
        }

        /// <inheritdoc />
        public Task OnNavigatedTo(TransitionContext transitionContext)
        {
            // Arriving on the step does not reset or load any password state.
            return Task.FromResult<object>(null);
        }

        /// <inheritdoc />
        public event Action OnClearPassword = () => { };

        /// <inheritdoc />
        public void PasswordChanged(SecureString securePassword)
        {
        }

        /// <inheritdoc />
        public void ReTypePasswordChanged(SecureString securePassword)
        {
        }
    }
}
