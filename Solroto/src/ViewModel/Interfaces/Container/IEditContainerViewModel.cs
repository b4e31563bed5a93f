using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;

namespace Solroto.ViewModel.Interfaces.Container
{
    /// <summary>
    /// Interface for the <see cref="EditContainerViewModel"/>
    /// </summary>
    public interface IEditContainerViewModel
    {
        /// <summary>
        /// Name of the safe
        /// </summary>
        string DisplayName { get; set; }

        /// <summary>
        /// Path of the safe
        /// </summary>
        string Path { get; set; }

        /// <summary>
        /// Selected drive letter
        /// </summary>
        string SelectedDriveLetter { get; set; }
        
        /// <summary>
        /// Flag if the edit grid is hittest visible
        /// </summary>
        bool GridHitTestVisible { get; set; }

        /// <summary>
        /// Visibility of the change password grid
        /// </summary>
        Visibility ChangePasswordViewVisibility { get; set; }

        /// <summary>
        /// Visibility of the choose safe icon grid
        /// </summary>
        Visibility ChooseSafeIconViewVisibility { get; set; }

        /// <summary>
        /// Blur effect when the change password view ones visible
        /// </summary>
        Effect BlurEffect { get; set; }

        /// <summary>
        /// List of all safe icons
        /// </summary>
        List<UserControl> SafeIcons { get; set; }

        /// <summary>
        /// Selected safe icon
        /// </summary>
        UserControl SelectedSafe { get; set; }

        /// <summary>
        /// Command that should be invoked when a user should be able to select a safe icon
        /// </summary>
        ICommand ChooseSafeIconCommand { get; set; }

        /// <summary>
        /// Command that should be invoked when the editing process is canceled
        /// </summary>
        ICommand CancelEditCommand { get; set; }

        /// <summary>
        /// Command that should be invoked when the password of the safe should be changed
        /// </summary>
        ICommand ChangePasswordCommand { get; set; }
    }
}
