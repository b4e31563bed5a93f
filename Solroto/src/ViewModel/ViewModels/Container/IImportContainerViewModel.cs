using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace Solroto.ViewModel.ViewModels.Container
{
    /// <summary>
    /// View model contract for importing an existing safe. It repeats the members of
    /// IImportContainerLocationPageViewModel and adds SafeName and the import and cancel commands.
    /// CancelImportCommand cancels the dialog, while CancelImportProcessCommand cancels an import
    /// that is already running.
    /// </summary>
    public interface IImportContainerViewModel
    {
        /// <summary>
        /// Selected drive letter
        /// </summary>
        string SelectedDriveLetter { get; set; }

        /// <summary>
        /// List of all available drive letters
        /// </summary>
        IList<string> AvailableDriveLetters { get; set; }

        /// <summary>
        /// Visibility of the grid that is used to show some metainformation and allow the user to change the name
        /// </summary>
        Visibility MetaInformationGridVisibility { get; set; }

        /// <summary>
        /// Safe path
        /// </summary>
        string SafePath { get; set; }

        /// <summary>
        /// Safe name
        /// </summary>
        string SafeName { get; set; }

        /// <summary>
        /// Command that should be invoked when the user wants to choose a safe
        /// </summary>
        ICommand ChooseSafePathCommand { get; set; }

        /// <summary>
        /// Command for importing the new container
        /// </summary>
        ICommand ImportContainerCommand { get; set; }

        /// <summary>
        /// Command for canceling
        /// </summary>
        ICommand CancelImportCommand { get; set; }

        /// <summary>
        /// Command for canceling the import process
        /// </summary>
        ICommand CancelImportProcessCommand { get; set; }
    }
}
