/*
 * Code-behind for a UserControl whose constructor just loads its markup-defined layout through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Solroto.View.Views.Container
{
    /// <summary>
    /// Interaktionslogik für ImportContainerView.xaml
    /// </summary>
    public partial class ImportContainerView : UserControl
    {
        public ImportContainerView()
        {
            InitializeComponent();
        }
    }
}
