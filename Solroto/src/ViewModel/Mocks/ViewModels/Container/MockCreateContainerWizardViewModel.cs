namespace Solroto.ViewModel.Mocks.ViewModels.Container
{
    using System.Windows.Input;
    using AbCommons.Commands;
    using Solroto.ViewModel.Interfaces.Container;

    /// <summary>
    /// This is a simple mock object. Implements <see cref="ICreateContainerWizardViewModel"/>
    /// to provide an object for testing and design view(s).
    /// </summary>
    public class MockCreateContainerWizardViewModel : ICreateContainerWizardViewModel
    {
        /// <inheritdoc />
        public MockCreateContainerWizardViewModel()
        {
            // Both commands route to the mock's own empty methods, so pressing Finish or Cancel in
            // the designer does nothing and raises no error.
            this.FinishCommand = new RelayCommand(this.Finish);
            this.CancelCommand = new RelayCommand(this.Cancel);
        }

        /// <inheritdoc />
        public ICommand FinishCommand { get; set; }

        /// <inheritdoc />
        public ICommand CancelCommand { get; set; }

        /// <inheritdoc />
        public void CancelWizard()
        {
        }

        /// <inheritdoc />
        public void CreateContainer()
        {
        }

        /// <inheritdoc />
        public void CreateContainer(object transitionContext)
        {
        }

        /// <summary>
        /// The command parameter is ignored.
        /// </summary>
        private void Cancel(object obj)
        {
            CancelWizard();
        }

        /// <summary>
        /// Calls the parameterless overload, never the one that takes a transition context.
        /// </summary>
        private void Finish(object obj)
        {
            this.CreateContainer();
        }
    }
}
