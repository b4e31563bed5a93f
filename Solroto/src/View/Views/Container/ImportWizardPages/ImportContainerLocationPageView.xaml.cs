/*
 * Code-behind for the location page of the import wizard; the constructor does nothing but load
 * the XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Solroto.View.Views.Container.ImportWizardPages
{
    /// <summary>
    /// Interaktionslogik für ImportContainerLocationPageView.xaml
    /// </summary>
    public partial class ImportContainerLocationPageView : UserControl
    {
        public ImportContainerLocationPageView()
        {
            InitializeComponent();
        }
    }
}
