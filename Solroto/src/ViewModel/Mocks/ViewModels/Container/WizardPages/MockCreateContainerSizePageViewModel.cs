/*
 * Provides the size wizard step with a single preset value for design views and tests. Only Size
 * is filled in, as a string. SizeUnitEntries, SelectedUnit, SelectedSafe, BlurEffect and
 * ChooseSafeIconCommand stay null unless assigned from outside. Both navigation hooks return
 * completed tasks, so the wizard moves past this step immediately.
 */
namespace Solroto.ViewModel.Mocks.ViewModels.Container.WizardPages
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using System.Windows.Media.Effects;
    using Solroto.Controls;
    using Solroto.Controls.Wizard.Controllers;
    using Solroto.Controls.Wizard.Models;
    using Solroto.Controls.Wizard.ViewModel.Interfaces;
    using Solroto.ViewModel.Interfaces.Container.WizardPages;

    /// <inheritdoc />
    public class MockCreateContainerSizePageViewModel : IAbWizardStepBaseViewModel,
        ICreateContainerSizePageViewModel
    {
        /// <inheritdoc />
        public TransitionController TransitionController { get; set; }

        /// <inheritdoc />
        public List<string> SizeUnitEntries { get; set; }

        /// <inheritdoc />
        public string SelectedUnit { get; set; }

        /// <inheritdoc />
        public string Size { get; set; }

        /// <inheritdoc />
        public ICommand ChooseSafeIconCommand { get; set; }

        /// <inheritdoc />
        public SafeControl SelectedSafe { get; set; }

        /// <inheritdoc />
        public Effect BlurEffect { get; set; }

        /// <inheritdoc />
        public MockCreateContainerSizePageViewModel()
        {
            // Stored as text with no unit attached, because SelectedUnit is left null.
            Size = "123456";
        }

        /// <inheritdoc />
        public Task OnNavigatingAway(TransitionContext transitionContext)
        {
            // No parsing or range check on Size happens when leaving the step.
            return Task.FromResult<object>(null);
        }

        /// <inheritdoc />
        public Task OnNavigatedTo(TransitionContext transitionContext)
        {
            // Entering the step does not fill in the unit list.
            return Task.FromResult<object>(null);
        }
    }
}
