using System.Windows.Controls;

namespace Solroto.View.Views
{
    /// <summary>
    /// Interaction logic for ChooseSafeIconView.xaml
    /// </summary>
    public partial class ChooseSafeIconView : UserControl
    {
        /// <summary>
        /// Icon picker view; behaviour comes from XAML bindings.
        /// </summary>
        public ChooseSafeIconView()
        {
            InitializeComponent();
        }
    }
}
