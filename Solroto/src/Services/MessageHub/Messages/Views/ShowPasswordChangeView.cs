using Solroto.Core.Models.Meta;

namespace Solroto.Services.MessageHub.Messages.Views
{
    /// <summary>
    /// Message asking for the change-password view of a container.
    /// </summary>
    public class ShowPasswordChangeView
    {
        public SolrotoMeta SolrotoMeta { get; set; }
    }
}
