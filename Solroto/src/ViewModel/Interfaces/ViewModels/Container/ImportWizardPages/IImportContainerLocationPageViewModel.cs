using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace Solroto.ViewModel.Interfaces.ViewModels.Container.ImportWizardPages
{
    /// <summary>
    /// Interface for the <see cref="ImportContainerLocationPageViewModel"/>
    /// </summary>
    public interface IImportContainerLocationPageViewModel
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
        /// Command that should be invoked when the user wants to choose a safe
        /// </summary>
        ICommand ChooseSafePathCommand { get; set; }
    }
}
