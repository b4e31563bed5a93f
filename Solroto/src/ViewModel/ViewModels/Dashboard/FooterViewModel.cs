using System.Windows.Input;
using AbCommons.Commands;
using AbLog.Commons.Interfaces;
using Easy.MessageHub;
using Solroto.Services.MessageHub.Messages.Containers;
using Solroto.ViewModel.Base;
using Solroto.ViewModel.Interfaces.Dashboard;

namespace Solroto.ViewModel.ViewModels.Dashboard
{
    /// <summary>
    /// The dashboard footer. Adding a safe always starts the wizard at the name page.
    /// </summary>
    public class FooterViewModel : SolrotoBaseViewModel, IFooterViewModel
    {
        public FooterViewModel(IAbLog logger, IMessageHub messageHub) : base(logger, messageHub)
        {
            AddSafeCommand = new RelayCommand(_ =>
            {
                _log?.Info("[CMD] Adding safe...");
                // The value Publish returns is discarded, so the command does not wait on it.
                _ = Publish(new ShowCreateContainerWizard(ShowCreateContainerWizardPages.CreateContainerNameLocationPageView));
            });
            ImportSafeCommand = new RelayCommand(_ =>
            {
                _log?.Info("[CMD] Importing safe...");
                _ = Publish(new ShowImportContainerWizard());
            });
        }

        public ICommand AddSafeCommand { get; set; }

        public ICommand ImportSafeCommand { get; set; }
    }
}
