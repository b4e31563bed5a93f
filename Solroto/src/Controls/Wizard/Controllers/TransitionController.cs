using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Easy.MessageHub;
using Solroto.Controls.Wizard.Models;
using Solroto.Controls.Wizard.ViewModel.Interfaces;
using Solroto.Services.MessageHub.Messages.Views.WizardViews;

namespace Solroto.Controls.Wizard.Controllers
{
    /// <summary>
    /// Moves a wizard between its pages: the page left is told first, then the page reached, both
    /// with the one context of the run. A page refuses a move forward through
    /// <see cref="CancelTransition" />.
    /// </summary>
    public class TransitionController : INotifyPropertyChanged
    {
        private List<IAbWizardStepBaseViewModel> _steps = new();
        private string _cancelReason;
        private string _errorMessage;

        public TransitionController(IMessageHub messageHub)
        {
            messageHub.Subscribe<ClearCreateContainerWizardViews>(_ => Reset());
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public TransitionContext TransitionContext { get; private set; } = new();

        public int CurrentIndex { get; private set; }

        public string ErrorMessage
        {
            get => _errorMessage;
            private set
            {
                _errorMessage = value;
                OnPropertyChanged();
            }
        }

        public void SetSteps(IEnumerable<IAbWizardStepBaseViewModel> steps)
        {
            _steps = steps.ToList();
            foreach (var step in _steps)
                step.TransitionController = this;
        }

        /// <summary>
        /// Called by the page being left when its input does not allow going on.
        /// </summary>
        public void CancelTransition(string reason)
        {
            _cancelReason = reason ?? string.Empty;
        }

        /// <summary>
        /// Moves to the page at the index; false when the page left refused a move forward.
        /// </summary>
        public async Task<bool> MoveTo(int index)
        {
            if (index == CurrentIndex || index < 0 || index >= _steps.Count)
                return index == CurrentIndex;

            _cancelReason = null;
            await _steps[CurrentIndex].OnNavigatingAway(TransitionContext);
            if (_cancelReason != null && index > CurrentIndex)
            {
                ErrorMessage = _cancelReason;
                return false;
            }

            CurrentIndex = index;
            ErrorMessage = null;
            await _steps[index].OnNavigatedTo(TransitionContext);
            return true;
        }

        /// <summary>
        /// Starts a new run: a fresh context on the first page.
        /// </summary>
        public void Reset()
        {
            TransitionContext = new TransitionContext();
            CurrentIndex = 0;
            ErrorMessage = null;
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
