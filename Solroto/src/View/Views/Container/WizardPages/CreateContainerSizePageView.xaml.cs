/*
 * Code-behind for the size page of the create wizard; its constructor only calls
 * InitializeComponent to build the XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Solroto.View.Views.Container.WizardPages
{
    /// <summary>
    /// Interaction logic for CreateContainerSizePageView.xaml
    /// </summary>
    public partial class CreateContainerSizePageView : UserControl
    {
        public CreateContainerSizePageView()
        {
            InitializeComponent();
        }
    }
}
