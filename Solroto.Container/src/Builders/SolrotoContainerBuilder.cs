/*
 * Assembles a SolrotoContainer through chained calls that each store one part and return the same
 * builder. Create keeps the container metadata and logger, SetBackend builds a backend through a
 * factory from BackendFactoryDirector, and SetMountService gets a mount service from
 * MountServiceFactory. Create must run first, since both setters pass the stored logger to their
 * factories.
 */
using AbLog.Commons.Interfaces;
using Solroto.Backend;
using Solroto.Backend.Commons.Interfaces;
using Solroto.Backend.Commons.Models;
using Solroto.Container.Commons.Models;
using Solroto.Core.Commons.Providers.Interfaces;
using Solroto.Mount.Commons.Interfaces;
using Solroto.Mount.Commons.Models;
using Solroto.Mount.Factories;

namespace Solroto.Container.Builders
{
    public class SolrotoContainerBuilder
    {
        private IBackend _backend;
        private IMountService _mountService;
        private ContainerMeta _containerMeta;
        private IAbLog _logger;

        public SolrotoContainerBuilder Create(ContainerMeta containerMeta, IAbLog logger)
        {
            _containerMeta = containerMeta;
            _logger = logger;
            
            return this;
        }
        
        public SolrotoContainerBuilder SetBackend(BackendMeta backendMeta, ContainerMeta containerMeta, IDateTimeProvider dateTimeProvider )
        {
            // This containerMeta goes only to the backend factory; the container keeps the one
            // stored by Create.
            var backendFactory = BackendFactoryDirector.GetBackendFactory(
                backendMeta: backendMeta,
                containerMeta: containerMeta,
                dateTimeProvider: dateTimeProvider,
                logger: _logger);
            var backendBuilderDirector = new BackendBuildDirector(backendFactory);
            // Construct fills in the factory's builder from the metadata, so it must run before
            // GetBackend reads the finished backend from that same builder.
            backendBuilderDirector.Construct(backendMeta);
            _backend= backendFactory.BackendBuilder.GetBackend();
            return this;
        }

        public SolrotoContainerBuilder SetMountService(MountMeta mountMeta, ContainerMeta containerMeta, IDateTimeProvider dateTimeProvider)
        {
            _mountService = MountServiceFactory.GetMountServiceInstance(
                mountMeta: mountMeta, 
                dateTimeProvider: dateTimeProvider,
                logger: _logger);
            return this;
        }

        /// <summary>
        /// Copies the stored references into a new container; a part whose setter was never called
        /// is passed as null.
        /// </summary>
        public static implicit operator SolrotoContainer(SolrotoContainerBuilder builder)
        {
            return new SolrotoContainer(
                backend: builder._backend,
                mountService: builder._mountService,
                containerMeta: builder._containerMeta);
        }
    }
}
