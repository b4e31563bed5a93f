using Solroto.Core.Models.Meta;
using Solroto.Services.Encryption.Models;

namespace Solroto.Services.MessageHub.Messages.Views
{
    /// <summary>
    /// Message asking for a container to be created from the wizard's meta and password data, with
    /// the progress view shown.
    /// </summary>
    public class ShowCreateContainerView
    {
        public SolrotoMeta SolrotoMeta { get; }

        public PasswordData PasswordData { get; }

        public ShowCreateContainerView(SolrotoMeta solrotoMeta, PasswordData passwordData)
        {
            SolrotoMeta = solrotoMeta;
            PasswordData = passwordData;
        }
    }
}
