/*
 * Code-behind for the main application window; the constructor only loads the XAML, so its content
 * and bindings come from the markup.
 */
using System.Windows;
using System.Windows.Controls;
using Solroto.Services.Interfaces;
using Solroto.Services.MessageHub.Messages.Containers;
using Solroto.ViewModel.Interfaces;

namespace Solroto.View.Windows
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
