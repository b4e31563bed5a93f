/*
 * Code-behind for the summary page of the create wizard; its constructor only calls
 * InitializeComponent to build the XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Solroto.View.Views.Container.WizardPages
{
    /// <summary>
    /// Interaction logic for CreateContainerSummaryPageView.xaml
    /// </summary>
    public partial class CreateContainerSummaryPageView : UserControl
    {
        public CreateContainerSummaryPageView()
        {
            InitializeComponent();
        }
    }
}
