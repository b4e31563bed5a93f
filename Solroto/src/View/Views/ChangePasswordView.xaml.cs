/*
 * Forwards the three password boxes' secure contents to the change-password view model, and clears
 * all three boxes when the view model raises OnClearInput. The view model is captured, and the
 * event subscribed, on the first non-null DataContext. Each password change is routed to a
 * PasswordType by the name of the box that sent it.
 */
using Solroto.ViewModel.Interfaces;
using Solroto.ViewModel.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Solroto.View.Views
{
    /// <summary>
    /// Interaction logic for ChangePasswordView.xaml
    /// </summary>
    public partial class ChangePasswordView : UserControl
    {
        private IChangePasswordViewModel _changePasswordViewModel;
        public ChangePasswordView()
        {
            InitializeComponent();
        }

        private void EnterPasswordTextBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var passwordBox = sender as PasswordBox;
            // The case labels must equal the x:Name of each box in the XAML; a box with any other
            // name falls to the default branch and is ignored.
            switch (passwordBox.Name)
            {
                case "EnterOldPasswordTextBox":
                    _changePasswordViewModel.PasswordChanged(passwordBox.SecurePassword, PasswordType.OldPassword);
                    break;
                case "EnterNewPasswordTextBox":
                    _changePasswordViewModel.PasswordChanged(passwordBox.SecurePassword, PasswordType.NewPassword);
                    break;
                case "RepeatNewPasswordTextBox":
                    _changePasswordViewModel.PasswordChanged(passwordBox.SecurePassword, PasswordType.ReTypedPassword);
                    break;
                default:
                    break;
            }
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only the change from null to an object subscribes, so the clear handler is attached
            // once.
            if (e.NewValue != null && e.OldValue == null && e.Property.Name.Equals("DataContext"))
            {
                _changePasswordViewModel = (DataContext as ChangePasswordViewModel);
                _changePasswordViewModel.OnClearInput += ChangePasswordViewModel_OnClearInput;
            }
        }

        private void ChangePasswordViewModel_OnClearInput()
        {
            // BeginInvoke queues the clearing on the UI thread, so the view model may raise the
            // event from any thread.
            Application.Current.Dispatcher.BeginInvoke((System.Action)(() =>
            {
                this.EnterOldPasswordTextBox.Clear();
                this.EnterNewPasswordTextBox.Clear();
                this.RepeatNewPasswordTextBox.Clear();
            }));
        }
    }
}
