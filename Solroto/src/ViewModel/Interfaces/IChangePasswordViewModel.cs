using Solroto.ViewModel.Enums;
using System;
using System.Security;

namespace Solroto.ViewModel.Interfaces
{
    /// <summary>
    /// Interface for the ChangePasswordViewModel
    /// </summary>
    public interface IChangePasswordViewModel
    {
        /// <summary>
        /// Updates the container's <see cref="SecureString"/> password property when the ProtectedPasswordBox.PasswordChanged event arrives for the given <see cref="PasswordType"/>.
        /// </summary>
        /// <param name="securePassword">The <see cref="SecureString"/> password</param>
        /// <param name="passwordType">The <see cref="PasswordType"/> that changed</param>
        public void PasswordChanged(SecureString securePassword, PasswordType passwordType);


        /// <summary>
        /// Triggers when this old, new and repeated <see cref="PasswordType"/>'s
        /// should be cleared out
        /// </summary>
        public event Action OnClearInput;
    }
}
