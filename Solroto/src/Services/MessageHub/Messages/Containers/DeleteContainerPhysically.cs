using Solroto.Core.Models.Meta;

namespace Solroto.Services.MessageHub.Messages.Containers
{
    /// <summary>
    /// Message asking for the container's files to be removed from disk. It is distinct from
    /// deleting only its activity log.
    /// </summary>
    public class DeleteContainerPhysically
    {
        /// <summary>
        /// Gets the solroto meta.
        /// </summary>
        /// <value>
        /// The solroto meta.
        /// </value>
        public SolrotoMeta SolrotoMeta { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteContainerPhysically"/> class.
        /// </summary>
        /// <param name="solrotoMeta">The solroto meta.</param>
        public DeleteContainerPhysically(SolrotoMeta solrotoMeta)
        {
            SolrotoMeta = solrotoMeta;
        }
    }
}
