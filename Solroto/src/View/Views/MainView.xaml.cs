using System.Windows.Controls;

namespace Solroto.View.Views
{
    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : UserControl
    {
        /// <summary>
        /// Main content view; behaviour comes from XAML bindings.
        /// </summary>
        public MainView()
        {
            InitializeComponent();
        }
    }
}
