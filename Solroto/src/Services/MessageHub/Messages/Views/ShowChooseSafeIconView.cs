using Solroto.Core.Models.Meta;

namespace Solroto.Services.MessageHub.Messages.Views
{
    /// <summary>
    /// Message asking for the icon chooser of a container. Origin names the sender, which the
    /// chooser's answers carry back.
    /// </summary>
    public class ShowChooseSafeIconView
    {
        public SolrotoMeta SolrotoMeta { get; }

        public string Origin { get; }

        public ShowChooseSafeIconView(SolrotoMeta solrotoMeta, string origin)
        {
            SolrotoMeta = solrotoMeta;
            Origin = origin;
        }
    }
}
