/*
 * Code-behind for the create-container control; the constructor only loads the XAML, which holds
 * the layout and bindings.
 */
using System.Windows.Controls;

namespace Solroto.View.Views.Container
{
    /// <summary>
    /// Interaction logic for CreateContainerView.xaml
    /// </summary>
    public partial class CreateContainerView : UserControl
    {
        #region ctor

        public CreateContainerView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
