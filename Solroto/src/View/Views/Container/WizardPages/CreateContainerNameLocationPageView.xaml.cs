/*
 * Code-behind for the name and location page of the create wizard, holding nothing beyond the
 * InitializeComponent call.
 */
using System.Windows;
using System.Windows.Controls;

namespace Solroto.View.Views.Container.WizardPages
{
    /// <summary>
    /// Interaction logic for CreateContainerNameLocationPageView.xaml
    /// </summary>
    public partial class CreateContainerNameLocationPageView : UserControl
    {
        public CreateContainerNameLocationPageView()
        {
            InitializeComponent();
        }
    }
}
