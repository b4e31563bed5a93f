/*
 * Content of a delete-container message box that shows a translated confirmation text. When the
 * user answers Yes with the checkbox ticked, it publishes DeleteContainerPhysically for the
 * container. The view is its own DataContext, and DeleteMessage is a plain property without change
 * notification, so the constructor fills it before the bindings read it. The hub and meta are kept
 * for Validate, which handles the button result.
 */
using AbGui.Controls.Dialogs.AbMessageBox.Interfaces;
using Solroto.Core.Models.Meta;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Easy.MessageHub;
using Solroto.Services.MessageHub.Messages.Containers;
using Solroto.Services.Interfaces.Translation;

namespace Solroto.View.Views.MessageBox
{
    /// <summary>
    /// Interaction logic for DeleteContainerMessageboxView.xaml
    /// </summary>
    public partial class DeleteContainerMessageboxView : UserControl, IAbMessageBoxValidationAtButtonClick
    {   
        private readonly IMessageHub _messageHub;
        private readonly SolrotoMeta _solrotoMeta;

        public string DeleteMessage { get; set; }

        #region ctor

        public DeleteContainerMessageboxView(ITranslationService translationService, IMessageHub messageHub, SolrotoMeta solrotoMeta)
        {
            DataContext = this;
            // The translation is a format string whose {0} receives the container's display name;
            // for example, "Delete {0}?" with the name "Work" gives "Delete Work?".
            DeleteMessage = string.Format(translationService.GetTranslation("Solroto.MessageBox.DeleteContainer.Message"), solrotoMeta.ContainerMeta.DisplayName);

            InitializeComponent();
            _messageHub = messageHub;
            _solrotoMeta = solrotoMeta;
        }
        #endregion

        #region IAbMessageBoxValidationAtButtonClick
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns true for every result. Only Yes with the checkbox ticked publishes the delete
        /// message, and a null IsChecked counts as not ticked.
        /// </summary>
        public bool Validate(MessageBoxResult result)
        {
            switch (result)
            {
                case MessageBoxResult.Yes:
                    if (DeleteSafePhysicallyChkBx.IsChecked.HasValue)
                    {
                        if (DeleteSafePhysicallyChkBx.IsChecked.Value)
                        {
                            _messageHub.Publish(new DeleteContainerPhysically(_solrotoMeta));
                        }
                    }
                    break;
                case MessageBoxResult.None:
                    break;
                case MessageBoxResult.OK:
                    break;
                case MessageBoxResult.Cancel:
                    break;
                case MessageBoxResult.No:
                    break;
                default:
                    break;
            }
            return true;
        }
        #endregion
    }
}
