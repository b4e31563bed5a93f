using Solroto.Controls.Wizard.ViewModel.Interfaces;
using System;
using System.Security;

namespace Solroto.ViewModel.Interfaces.Container.WizardPages
{
    /// <summary>
    /// Interface for the CreateContainerPasswordPageViewModel
    /// </summary>
    public interface ICreateContainerPasswordPageViewModel : IAbWizardStepBaseViewModel
    {
        /// <summary>
        /// Updates the new container's <see cref="SecureString"/> password property when the ProtectedPasswordBox.PasswordChanged event arrives.
        /// </summary>
        /// <param name="securePassword">The <see cref="SecureString"/> password</param>
        public void PasswordChanged(SecureString securePassword);


        /// <summary>
        /// Updates the new container's <see cref="SecureString"/> repeated password property when the ProtectedPasswordBox.PasswordChanged event arrives.
        /// </summary>
        /// <param name="securePassword">The <see cref="SecureString"/> repeated password</param>
        public void ReTypePasswordChanged(SecureString securePassword);


        /// <summary>
        /// Triggers when this and <see cref="ShowCreateContainerWizardPages.CreateContainerSummaryPageView"/> view's
        /// should be cleared out.
        /// </summary>
        public event Action OnClearPassword;
    }
}
