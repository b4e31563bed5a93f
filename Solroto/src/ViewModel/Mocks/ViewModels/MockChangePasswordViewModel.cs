namespace Solroto.ViewModel.Mocks.ViewModels
{
    using System;
    using System.Security;
    using System.Windows.Input;
    using Interfaces;

    /// <summary>
    /// A simple and really dumb class. Implements <see cref="IChangePasswordViewModel"/>
    /// to provide an simple mock.
    /// </summary>
    public class MockChangePasswordViewModel : IChangePasswordViewModel
    {
        /// <inheritdoc />
        public ICommand ChangePasswordCommand { get; set; }

        /// <inheritdoc />
        public ICommand CancelCommand { get; set; }

        /// <inheritdoc />
        public bool IsDefaultActive { get; set; }

        /// <inheritdoc />
        public bool IsCancelActive { get; set; }

        /// <inheritdoc />
        public string SelectedChangePasswordSubView { get; set; }

        /// <inheritdoc />
        public ICommand RetryCommand { get; set; }

        /// <inheritdoc />
        public string ErrorMessage { get; set; }

        /// <inheritdoc />
        public bool CanCancel { get; set; }

        /// <inheritdoc />
        public bool CanPerformAction { get; set; }

        /// <inheritdoc />
        public event Action OnClearInput;

        /// <inheritdoc />
        public void PasswordChanged(SecureString securePassword, PasswordType passwordType)
        {
        }
    }
}
