using Solroto.Container;

namespace Solroto.Services.Interfaces.Solroto
{
    /// <summary>
    /// Factory seam that hands out new SolrotoContainer instances.
    /// </summary>
    public interface IContainerService
    {
        SolrotoContainer CreateContainer();
    }
}
