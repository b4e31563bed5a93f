using System;
using System.Security;

namespace Solroto.ViewModel.Interfaces
{
    /// <summary>
    /// Interface for MountView
    /// </summary>
    public interface IMountViewModel
    {
        /// <summary>
        /// Updates the <see cref="SecureString"/> <see cref="Password"/> property when the ProtectedPasswordBox.PasswordChanged event arrives.
        /// </summary>
        /// <param name="securePassword">The <see cref="SecureString"/> password of the ProtectedPasswordBox.PasswordChanged event argument</param>
        public void PasswordChanged(SecureString securePassword);


        /// <summary>
        /// Triggers when the <see cref="Password"/> property should be cleared out
        /// </summary>
        public event Action OnClearPassword;


        /// <summary>
        /// Triggers to focus automatically on the <see cref="PasswordBox"/> after clearing
        /// </summary>
        public event Action OnFocusPasswordBox;
    }
}
