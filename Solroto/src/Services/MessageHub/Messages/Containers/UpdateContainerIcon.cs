using Solroto.Core.Models.Meta;

namespace Solroto.Services.MessageHub.Messages.Containers
{
    /// <summary>
    /// Message asking for a container's icon to be refreshed. Origin names the sender, so a handler
    /// can ignore updates that it raised itself.
    /// </summary>
    public class UpdateContainerIcon
    {
        /// <summary>
        /// Gets the solroto meta.
        /// </summary>
        /// <value>
        /// The solroto meta.
        /// </value>
        public SolrotoMeta SolrotoMeta { get; }

        /// <summary>
        /// Gets the origin of the update.
        /// </summary>
        /// <value>
        /// The origin.
        /// </value>
        public string Origin { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateContainerIcon"/> class.
        /// </summary>
        /// <param name="solrotoMeta">The solroto meta.</param>
        /// <param name="origin">The origin.</param>
        public UpdateContainerIcon(SolrotoMeta solrotoMeta, string origin)
        {
            SolrotoMeta = solrotoMeta;
            Origin = origin;
        }
    }
}
