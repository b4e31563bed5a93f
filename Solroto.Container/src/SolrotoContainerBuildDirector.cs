/*
 * Runs the container builder's steps in a fixed order from separate metadata for the container,
 * mount and backend, sharing one time provider and logger.
 */
using AbLog.Commons.Interfaces;
using Solroto.Backend;
using Solroto.Backend.Commons.Models;
using Solroto.Container.Builders;
using Solroto.Container.Commons.Models;
using Solroto.Core.Commons.Providers.Interfaces;
using Solroto.Mount.Commons.Models;
using Solroto.Mount.Factories;

namespace Solroto.Container
{
    public class SolrotoContainerBuildDirector
    {
        public SolrotoContainerBuildDirector()
        {
            
        }
        public SolrotoContainer Build(
            ContainerMeta containerMeta, 
            MountMeta mountMeta, 
            BackendMeta backendMeta, 
            SolrotoContainerBuilder builder,
            IDateTimeProvider dateTimeProvider,
            IAbLog logger)
        {
            // Create goes first so the logger is stored before the setters use it; the returned
            // builder becomes a SolrotoContainer through its implicit conversion.
            return builder
                .Create(containerMeta: containerMeta, logger: logger)
                .SetBackend(backendMeta: backendMeta, containerMeta: containerMeta, dateTimeProvider: dateTimeProvider)
                .SetMountService(mountMeta: mountMeta, containerMeta: containerMeta, dateTimeProvider: dateTimeProvider);
        }
    }
}
