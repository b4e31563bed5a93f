using Solroto.Core.Models.Meta;

namespace Solroto.Services.MessageHub.Messages.Containers
{
    /// <summary>
    /// Message asking for a file watcher to start for a container. The whole meta is carried so the
    /// receiver has what it needs to set up the watcher.
    /// </summary>
    public class StartWatcher
    {
        private SolrotoMeta _solrotoMeta;

        /// <summary>
        /// Gets the container id.
        /// </summary>
        /// <value>
        /// The container id.
        /// </value>
        public string ContainerId
        {
            get
            {
                // Derived on every read from the meta's Id, so it always matches SolrotoMeta. It
                // throws if the message was built with a null meta.
                return _solrotoMeta.Id.ToString();
            }
        }

        /// <summary>
        /// Gets the solroto meta.
        /// </summary>
        /// <value>
        /// The solroto meta.
        /// </value>
        public SolrotoMeta SolrotoMeta
        {
            get
            {
                return _solrotoMeta;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StartWatcher"/> class.
        /// </summary>
        /// <param name="solrotoMeta">The solroto meta.</param>
        public StartWatcher(SolrotoMeta solrotoMeta)
        {
            this._solrotoMeta = solrotoMeta;
        }
    }
}
