using System.Windows.Controls;

namespace Solroto.View.Views
{
    /// <summary>
    /// Interaction logic for SettingsView.xaml
    /// </summary>
    public partial class SettingsView : UserControl
    {
        /// <summary>
        /// Settings view; behaviour comes from XAML bindings.
        /// </summary>
        public SettingsView()
        {
            InitializeComponent();
        }
    }
}
