/*
 * Contract exposing a container's metadata alongside a backend and a mount service, all as
 * read-only properties.
 */
using Solroto.Backend.Commons.Interfaces;
using Solroto.Container.Commons.Models;
using Solroto.Mount.Commons.Interfaces;

namespace Solroto.Container.Commons.Interfaces
{
    public interface ISolrotoContainer
    {
        ContainerMeta ContainerMeta { get; }

        IBackend Backend { get; }
        IMountService MountService { get; }
    }
}
