/*
 * Supplies the name-and-location wizard step with sample data for design views and tests. The
 * constructor fills in a name, a safe path, three drive letters and a selected letter. It also
 * wires ChooseSafePathCommand to ChooseSafePath, which does nothing. Both navigation hooks return
 * already completed tasks, so a wizard awaiting them moves on at once. The properties raise no
 * change notifications, so later assignments reach a bound view only if it rereads them.
 */
namespace Solroto.ViewModel.Mocks.ViewModels.Container.WizardPages
{
    using System.Collections.Generic;
    using System.Security;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;
    using AbCommons.Commands;
    using AbLog.Commons.Interfaces;
    using Solroto.Backend.Commons;
    using Solroto.Controls.Wizard.Controllers;
    using Solroto.Controls.Wizard.Models;
    using Solroto.Controls.Wizard.ViewModel.Interfaces;
    using Solroto.Core.Models.Meta;
    using Solroto.Mount.Commons;
    using Solroto.ViewModel.Interfaces.Container.WizardPages;
    using Easy.MessageHub;

    /// <inheritdoc />
    public class MockCreateContainerNameLocationPageViewModel : IAbWizardStepBaseViewModel,
        ICreateContainerNameLocationPageViewModel
    {
        /// <summary>
        /// Backing field for SelectedDriveLetter; it holds a bare letter such as "D", without a
        /// colon.
        /// </summary>
        private string _selectedDriveLetter;
        /// <summary>
        /// Backing field for SafePath; it is stored as given, without validation.
        /// </summary>
        private string _safePath;

        /// <inheritdoc />
        public string SafeName { get; set; }

        /// <inheritdoc />
        public MockCreateContainerNameLocationPageViewModel()
        {
            this.SafeName = "TestContainer";

            this.SafePath = @"C:\Users\Testpath\fancy.safe";
            // A fresh list per instance, so one mock's edits do not show up in another.
            this.AvailableDriveLetters = new List<string>() {"C", "D", "E"};
            // "D" is one of the entries above, so a bound selector finds a matching item.
            this.SelectedDriveLetter = "D";
            // The command parameter is ignored; executing the command only calls ChooseSafePath.
            this.ChooseSafePathCommand = new RelayCommand(x =>
            {
                this.ChooseSafePath();
            });
        }

        /// <inheritdoc />
        public Task OnNavigatedTo(TransitionContext transitionContext)
        {
            // A completed Task<object> stands in for a plain Task, so awaiting it never blocks.
            return Task.FromResult<object>(null);
        }

        /// <inheritdoc />
        public Task OnNavigatingAway(TransitionContext transitionContext)
        {
            return Task.FromResult<object>(null);
        }

        /// <inheritdoc />
        public TransitionController TransitionController { get; set; }

        /// <inheritdoc />
        public List<string> AvailableDriveLetters { get; set; }

        /// <inheritdoc />
        public string SelectedDriveLetter
        {
            get
            {
                return _selectedDriveLetter;
            }
            set
            {
                // Plain assignment with no notification, so a bound view does not refresh.
                _selectedDriveLetter = value;
            }
        }

        /// <inheritdoc />
        public string SafePath
        {
            get
            {
                return _safePath;
            }
            set
            {
                // Any string, including null or an empty one, is accepted as is.
                _safePath = value;
            }
        }

        /// <inheritdoc />
        public ICommand ChooseSafePathCommand { get; set; }

        /// <inheritdoc />
        public void ChooseSafePath()
        {

        }
    }
}
