/*
 * Code-behind that connects two PasswordBoxes with a password-page view model. Each change in
 * either box passes its SecurePassword to the view model taken from DataContext. The first time a
 * DataContext is assigned, the view subscribes to the view model's OnClearPassword event, so the
 * view model can empty both boxes.
 */
using Solroto.ViewModel.Interfaces.Container.WizardPages;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Solroto.View.Views.Container.WizardPages
{
    /// <summary>
    /// Interaction logic for CreateContainerPasswordPageView.xaml
    /// </summary>
    public partial class CreateContainerPasswordPageView : UserControl
    {
        /// <summary>
        /// Keeps the view model that OnClearPassword was attached to when the DataContext was first
        /// set.
        /// </summary>
        private ICreateContainerPasswordPageViewModel _createContainerPasswordPageViewModel;

        public CreateContainerPasswordPageView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The view model receives the SecurePassword on every keystroke, not a plain string.
        /// </summary>
        private void EnterPasswordTextBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            PasswordBox passwordBox = sender as PasswordBox;
            (this.DataContext as ICreateContainerPasswordPageViewModel).PasswordChanged(passwordBox.SecurePassword);
        }

        /// <summary>
        /// This mirrors the first handler but reports the confirmation box through
        /// ReTypePasswordChanged.
        /// </summary>
        private void ReTypePasswordTextBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            PasswordBox passwordBox = sender as PasswordBox;
            (this.DataContext as ICreateContainerPasswordPageViewModel).ReTypePasswordChanged(passwordBox.SecurePassword);
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The handler is subscribed only on a change from null to a value, so setting the same
            // page's DataContext again does not add a second subscription.
            if (e.NewValue != null && e.OldValue == null && e.Property.Name.Equals("DataContext"))
            {
                _createContainerPasswordPageViewModel = (this.DataContext as ICreateContainerPasswordPageViewModel);
                _createContainerPasswordPageViewModel.OnClearPassword += OnClearPassword;
            }
        }

        /// <summary>
        /// This runs when the view model raises OnClearPassword and empties both boxes.
        /// </summary>
        private void OnClearPassword()
        {
            EnterPasswordTextBox.Clear();
            ReTypePasswordTextBox.Clear();
        }
    }
}
