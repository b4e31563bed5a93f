namespace Solroto.ViewModel.Mocks.ViewModels.Container
{
    using System;
    using System.Collections.Generic;
    using System.Security;
    using System.Windows;
    using System.Windows.Input;
    using Solroto.Core.Models.Meta;
    using Solroto.ViewModel.ViewModels.Container;

    /// <summary>
    /// This is a simple mock object. Implements <see cref="IImportContainerViewModel"/>
    /// to provide an object for testing and design view(s).
    /// </summary>
    public class MockImportContainerViewModel : IImportContainerViewModel
    {
        /// <inheritdoc />
        public int SelectedIndex
        {
            // Always index 0, whatever was assigned.
            get
            {
                return 0;
            }

            // Assignments are discarded so the selection never moves.
            set
            {
            }
        }

        /// <inheritdoc />
        public ICommand CancelImportCommand { get; set; }

        /// <inheritdoc />
        public string SelectedDriveLetter { get; set; }

        /// <inheritdoc />
        public IList<string> AvailableDriveLetters { get; set; }

        /// <inheritdoc />
        public Visibility MetaInformationGridVisibility { get; set; }

        /// <inheritdoc />
        public string SafePath { get; set; }

        /// <inheritdoc />
        public ICommand ChooseSafePathCommand { get; set; }

        /// <inheritdoc />
        public ICommand ImportContainerCommand { get; set; }

        /// <inheritdoc />
        public ICommand CancelImportProcessCommand { get; set; }

        /// <inheritdoc />
        public string SafeName { get; set; }

        /// <inheritdoc />
        public event Action OnClearPassword;

        /// <inheritdoc />
        public void PasswordChanged(SecureString mountPassword)
        {
        }
    }
}
