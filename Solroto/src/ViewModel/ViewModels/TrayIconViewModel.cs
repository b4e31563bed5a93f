/*
 * Backs a tray icon with the application's name and two commands: one publishes a ShowApplication
 * message on the message hub for its subscribers, the other shuts the WPF application down on the
 * dispatcher thread.
 */
using Easy.MessageHub;

using AbCommons.Commands;
using MinoDor;

using AbLog.Commons.Interfaces;
using Solroto.Core.Commons.Storage.Interfaces;
using Solroto.Core.Models.Meta;
using Solroto.ViewModel.Base;
using Solroto.Services.MessageHub.Messages.Views;

using System.Windows;
using System.Windows.Input;

namespace Solroto.ViewModel.ViewModels
{
    public class TrayIconViewModel : SolrotoBaseViewModel
    {
        public ICommand ShowApplicationCommand { get; }
        public ICommand ExitApplicationCommand { get; }
        public string ApplicationName { get; }

        public TrayIconViewModel(IAbLog logger, IMessageHub messageHub, IRepository<SolrotoMeta> repository) : base(logger, messageHub)
        {
            // Read once at construction, so later changes to AppInformation are not picked up.
            ApplicationName = AbstractApplication.AppInformation.AppName;

            ShowApplicationCommand = new RelayCommand(o => 
            {
                messageHub.Publish(new ShowApplication());
            });

            ExitApplicationCommand = new RelayCommand(o =>
            {
                // Invoke runs Shutdown on the UI thread and blocks until it returns.
                Application.Current.Dispatcher.Invoke(() => Application.Current.Shutdown());
            });
        }
    }
}
