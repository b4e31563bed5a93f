/*
 * Code-behind for the edit-container control; the constructor loads the XAML layout, and the class
 * also declares two PasswordChanged handlers for its password boxes.
 */
using System.Windows;
using System.Windows.Controls;
using Solroto.Services.MessageHub.Messages.Containers;

namespace Solroto.View.Views.Container
{
    /// <summary>
    /// Interaction logic for EditContainerView.xaml
    /// </summary>
    public partial class EditContainerView : UserControl
    {
        #region ctor

        public EditContainerView()
        {
            InitializeComponent();
        }
        #endregion

        private void EnterPasswordTextBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
        }

        private void ReTypePasswordTextBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
        }
    }
}
