/*
 * Passes the password box's secure contents to the mount view model and handles the model's
 * requests to clear or focus that box. The model is captured, and both events subscribed, on the
 * first non-null DataContext. Those requests are queued on the application dispatcher so they run
 * on the UI thread. The box also takes keyboard focus whenever it becomes visible.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Solroto.ViewModel.Interfaces;

namespace Solroto.View.Views
{
    /// <summary>
    /// Interaction logic for MountView.xaml
    /// </summary>
    public partial class MountView : UserControl
    {
        private IMountViewModel _mountViewModel;
        public MountView()
        {
            InitializeComponent();
        }

        private void EnterPasswordTextBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var passwordBox = sender as PasswordBox;

            _mountViewModel.PasswordChanged(passwordBox.SecurePassword);
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only the change from null to an object subscribes, so each handler is attached once.
            if (e.NewValue != null && e.OldValue == null && e.Property.Name.Equals("DataContext"))
            {
                _mountViewModel = (DataContext as IMountViewModel);
                _mountViewModel.OnClearPassword += _mountViewModel_OnClearPassword;
                _mountViewModel.OnFocusPasswordBox += _mountViewModel_OnFocusPasswordBox;
            }
        }

        private void _mountViewModel_OnClearPassword()
        {
            Application.Current.Dispatcher.BeginInvoke((System.Action)(() =>
            {
                this.EnterPasswordTextBox.Clear();
            }));
        }
        private void _mountViewModel_OnFocusPasswordBox()
        {
            Application.Current.Dispatcher.BeginInvoke((System.Action)(() =>
            {
                Keyboard.Focus(EnterPasswordTextBox);
            }));
        }

        private void EnterPasswordTextBox_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // NewValue holds the new IsVisible value; focusing only on true leaves focus alone
            // when the box is hidden.
            if ((bool)e.NewValue)
            {
                Keyboard.Focus(EnterPasswordTextBox);
            }
        }
    }
}
