using System.Windows.Controls;

namespace Solroto.View.Views.Dashboard
{
    /// <summary>
    /// Interaction logic for FooterView.xaml
    /// </summary>
    public partial class FooterView : UserControl
    {
        /// <summary>
        /// Dashboard footer; behaviour comes from XAML bindings.
        /// </summary>
        public FooterView()
        {
            InitializeComponent();
        }
    }
}
