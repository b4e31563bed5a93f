using Solroto.Core.Models.Meta;

namespace Solroto.Services.MessageHub.Messages.Views
{
    /// <summary>
    /// Message asking for the edit view of a container. The second argument is taken but not used.
    /// </summary>
    public class ShowEditContainerView
    {
        public SolrotoMeta SolrotoMeta { get; }

        public ShowEditContainerView(SolrotoMeta solrotoMeta, object unused)
        {
            SolrotoMeta = solrotoMeta;
        }
    }
}
