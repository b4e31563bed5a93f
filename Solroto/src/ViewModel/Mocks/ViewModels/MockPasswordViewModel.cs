namespace Solroto.ViewModel.Mocks.ViewModels
{
    using System;
    using System.Security;
    using System.Windows.Input;
    using Solroto.ViewModel.Interfaces;

    /// <summary>
    /// This is a really simple mock object. Implements <see cref="IMountViewModel"/>
    /// to provide an object for testing and design view(s).
    /// </summary>
    public class MockPasswordViewModel : IMountViewModel
    {
        /// <inheritdoc />
        public ICommand PerformMountCommand { get; set; }

        /// <inheritdoc />
        public ICommand CancelCommand { get; set; }

        /// <inheritdoc />
        public string SafePath { get; set; }

        /// <inheritdoc />
        public string SafeSize { get; set; }

        /// <inheritdoc />
        public bool IsDefaultActive { get; set; }

        /// <inheritdoc />
        public bool IsCancelActive { get; set; }

        /// <inheritdoc />
        public SecureString SecurePassword { get; set; }

        /// <inheritdoc />
        public void PasswordChanged(SecureString securePassword)
        {
        }

        /// <inheritdoc />
        public event Action OnClearPassword = () => { };

        public event Action OnFocusPasswordBox = () => { };
    }
}
