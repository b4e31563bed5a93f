using System.Windows.Controls;

namespace Solroto.View.Views
{
    /// <summary>
    /// Interaction logic for DashboardView.xaml
    /// </summary>
    public partial class DashboardView : UserControl
    {
        /// <summary>
        /// Dashboard view; behaviour comes from XAML bindings.
        /// </summary>
        public DashboardView()
        {
            InitializeComponent();
        }
    }
}
