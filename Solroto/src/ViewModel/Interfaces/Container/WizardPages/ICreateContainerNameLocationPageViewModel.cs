using Solroto.Controls.Wizard.ViewModel.Interfaces;
using System.Collections.Generic;

namespace Solroto.ViewModel.Interfaces.Container.WizardPages
{
    /// <summary>
    /// Interface for the CreateContainerNameLocationPageViewModel
    /// </summary>
    public interface ICreateContainerNameLocationPageViewModel : IAbWizardStepBaseViewModel
    {
        /// <summary>
        /// The selected DriveLetter
        /// </summary>
        public string SelectedDriveLetter { get; set; }


        /// <summary>
        /// Generates a List of currently available DriveLetters
        /// </summary>
        public List<string> AvailableDriveLetters { get; }
    }
}
