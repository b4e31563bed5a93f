using System;
using Solroto.Core.Models.Meta;

namespace Solroto.Services.MessageHub.Messages.Containers
{
    /// <summary>
    /// Published once a container has been mounted. It carries the full meta of that container.
    /// </summary>
    public class ContainerGotMounted
    {
        private SolrotoMeta _solrotoMeta;

        /// <summary>
        /// Gets the container id.
        /// </summary>
        /// <value>
        /// The container id.
        /// </value>
        public Guid ContainerId
        {
            get
            {
                // Returned as a Guid here, while StartWatcher exposes the same id as a string.
                // Compare ids with that difference in mind.
                return _solrotoMeta.Id;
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
        /// Initializes a new instance of the <see cref="ContainerGotMounted"/> class.
        /// </summary>
        /// <param name="solrotoMeta">The solroto meta.</param>
        public ContainerGotMounted(SolrotoMeta solrotoMeta)
        {
            this._solrotoMeta = solrotoMeta;
        }
    }
}
