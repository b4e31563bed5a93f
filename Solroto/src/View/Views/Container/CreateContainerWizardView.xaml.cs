/*
 * Code-behind for the container creation wizard control; the constructor only loads the XAML, so
 * its behaviour comes from the markup and its bound data context.
 */
using System.Windows.Controls;
using Solroto.ViewModel.Interfaces.Container;
using Easy.MessageHub;
using Solroto.Services.MessageHub.Messages.Containers;

namespace Solroto.View.Views.Container
{
    /// <summary>
    /// Interaction logic for CreateContainerWizardView.xaml
    /// </summary>
    public partial class CreateContainerWizardView : UserControl
    {
        #region ctor

        public CreateContainerWizardView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
