using System.Windows.Input;

namespace Solroto.ViewModel.Interfaces.Dashboard
{
    /// <summary>
    /// Interface for the <see cref="FooterViewModel"/>.
    /// </summary>
    public interface IFooterViewModel
    {
        /// <summary>
        /// Command to add a new safe
        /// </summary>
        ICommand AddSafeCommand { get; set; }

        /// <summary>
        /// Command to import a safe
        /// </summary>
        ICommand ImportSafeCommand { get; set; }
    }
}
