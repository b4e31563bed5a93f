/*
 * Holds the backend, mount service and container metadata together as read-only properties, set
 * once by the constructor and exposed through ISolrotoContainer.
 */
using Solroto.Backend.Commons.Interfaces;
using Solroto.Container.Commons.Interfaces;
using Solroto.Container.Commons.Models;
using Solroto.Mount.Commons.Interfaces;

namespace Solroto.Container
{
    public class SolrotoContainer : ISolrotoContainer
    {
        public IBackend Backend { get; }
        public ContainerMeta ContainerMeta { get; }
        public IMountService MountService  { get; }

        /// <summary>
        /// Arguments are stored as given, with no null checks.
        /// </summary>
        public SolrotoContainer(IBackend backend, IMountService mountService, ContainerMeta containerMeta)
        {
            Backend = backend;
            ContainerMeta = containerMeta;
            MountService = mountService;
        }
    }
}
