using System.Threading.Tasks;
using Solroto.Controls.Wizard.Controllers;
using Solroto.Controls.Wizard.Models;

namespace Solroto.Controls.Wizard.ViewModel.Interfaces
{
    /// <summary>
    /// A page of a wizard: told when the wizard arrives and when it leaves, with the run's context.
    /// </summary>
    public interface IAbWizardStepBaseViewModel
    {
        TransitionController TransitionController { get; set; }

        Task OnNavigatedTo(TransitionContext transitionContext);

        Task OnNavigatingAway(TransitionContext transitionContext);
    }
}
