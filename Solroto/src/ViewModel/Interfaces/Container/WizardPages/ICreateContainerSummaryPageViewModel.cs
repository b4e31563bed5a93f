using System.Windows.Input;
using Solroto.Controls;
using Solroto.Controls.Wizard.ViewModel.Interfaces;

namespace Solroto.ViewModel.Interfaces.Container.WizardPages
{
    /// <summary>
    /// Interface for the <see cref="CreateContainerSummaryPageViewModel"/>
    /// </summary>
    public interface ICreateContainerSummaryPageViewModel : IAbWizardStepBaseViewModel
    {
        /// <summary>
        /// Command that should be invoked when the user wants to change the safe name
        /// </summary>
        ICommand EditNameCommand { get; set; }

        /// <summary>
        /// Command that should be invoked when the user wants to change the drive letter
        /// </summary>
        ICommand EditDriveLetterCommand { get; set; }

        /// <summary>
        /// Command that should be invoked when the user wants to change the safe size
        /// </summary>
        ICommand EditSizeCommand { get; set; }

        /// <summary>
        /// Command that should be invoked when the user wants to change the safe icon
        /// </summary>
        ICommand EditSafeIconCommand { get; set; }

        /// <summary>
        /// New Name of the safe
        /// </summary>
        string SafeName { get; set; }

        /// <summary>
        /// Size of the safe
        /// </summary>
        string SafeSize { get; set; }

        /// <summary>
        /// Using drive letter
        /// </summary>
        string DriveLetter { get; set; }

        /// <summary>
        /// Safe icon
        /// </summary>
        SafeControl SafeIcon { get; set; }
    }
}
