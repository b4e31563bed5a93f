/*
 * Provides the summary wizard step with fixed sample values so its layout can be previewed. The
 * constructor sets the size, name and drive letter. The four edit commands and SafeIcon stay null,
 * so controls bound to them get no command or icon. The navigation hooks return completed tasks,
 * so showing or leaving the summary never waits.
 */
namespace Solroto.ViewModel.Mocks.ViewModels.Container.WizardPages
{
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Solroto.Controls;
    using Solroto.Controls.Wizard.Controllers;
    using Solroto.Controls.Wizard.Models;
    using Solroto.Controls.Wizard.ViewModel.Interfaces;
    using Solroto.ViewModel.Interfaces.Container.WizardPages;

    /// <inheritdoc />
    public class MockCreateContainerSummaryPageViewModel : IAbWizardStepBaseViewModel,
        ICreateContainerSummaryPageViewModel
    {
        /// <inheritdoc />
        public TransitionController TransitionController { get; set; }

        /// <inheritdoc />
        public string SafeSize { get; set; }

        /// <inheritdoc />
        public string SafeName { get; set; }

        /// <inheritdoc />
        public string DriveLetter { get; set; }

        /// <inheritdoc />
        public ICommand EditNameCommand { get; set; }

        /// <inheritdoc />
        public ICommand EditDriveLetterCommand { get; set; }

        /// <inheritdoc />
        public ICommand EditSizeCommand { get; set; }

        /// <inheritdoc />
        public ICommand EditSafeIconCommand { get; set; }

        /// <inheritdoc />
        public SafeControl SafeIcon { get; set; }

        /// <inheritdoc />
        public MockCreateContainerSummaryPageViewModel()
        {
            // Already formatted for display; nothing converts it from a number.
            this.SafeSize = "125 MB";
            this.SafeName = "Fancy Testsafe";
            // Unlike the name-and-location mock, which uses bare letters, this value includes the
            // colon and backslash.
            this.DriveLetter = @"G:\";
        }

        /// <inheritdoc />
        public Task OnNavigatingAway(TransitionContext transitionContext)
        {
            // Leaving the summary does not create a container.
            return Task.FromResult<object>(null);
        }

        /// <inheritdoc />
        public Task OnNavigatedTo(TransitionContext transitionContext)
        {
            // The values shown are fixed and are not gathered from the other wizard steps.
            return Task.FromResult<object>(null);
        }
    }
}
