namespace Solroto.ViewModel.Interfaces.Container
{
    /// <summary>
    /// Interface for the CreateContainerWizardViewModel
    /// </summary>
    public interface ICreateContainerWizardViewModel
    {
        /// <summary>
        /// Cancels the wizard that creates a new container.
        /// </summary>
        public void CancelWizard();
    }
}
