using Solroto.Controls;
using System.Collections.Generic;
using System.Windows.Input;

namespace Solroto.ViewModel.Interfaces
{
    /// <summary>
    /// Viewmodel of the choose safe icon dialog
    /// </summary>
    public interface IChooseSafeIconViewModel
    {
        /// <summary>
        /// Command that should be invoked when the user cancels the operation
        /// </summary>
        ICommand CancelCommand { get; set; }

        /// <summary>
        /// Command that should be invoked when the user wants to save
        /// </summary>
        ICommand SaveCommand { get; set; }

        /// <summary>
        /// Collection of all safe icons
        /// </summary>
        List<SafeControl> SafeIcons { get; set; }

        /// <summary>
        /// Selected safe
        /// </summary>
        SafeControl SelectedSafe { get; set; }
    }
}
