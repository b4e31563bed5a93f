using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media.Effects;
using Solroto.Controls;
using Solroto.Controls.Wizard.ViewModel.Interfaces;

namespace Solroto.ViewModel.Interfaces.Container.WizardPages
{
    /// <summary>
    /// Interface for the <see cref="CreateContainerSizePageViewModel"/>
    /// </summary>
    public interface ICreateContainerSizePageViewModel : IAbWizardStepBaseViewModel
    {
        /// <summary>
        /// Collection of all size units
        /// </summary>
        List<string> SizeUnitEntries { get; set; }

        /// <summary>
        /// Selected size unit
        /// </summary>
        string SelectedUnit { get; set; }

        /// <summary>
        /// Total size of the safe
        /// </summary>
        string Size { get; set; }

        /// <summary>
        /// Command when the user chooses a safe icon
        /// </summary>
        ICommand ChooseSafeIconCommand { get; set; }
        
        /// <summary>
        /// Selected safe icon
        /// </summary>
        SafeControl SelectedSafe { get; set; }

        /// <summary>
        /// Used to show a blur effect in the create container page when the user choses a safe icon
        /// </summary>
        Effect BlurEffect { get; set; }
    }
}
