/*
 * Wires the parts of a backend builder obtained from the factory: the factory's container and info
 * operators and the metadata's source are added first, then the builder's Construct is called.
 */
using Solroto.Backend.Commons.Interfaces;
using Solroto.Backend.Commons.Models;

namespace Solroto.Backend;

public class BackendBuildDirector
{
    private readonly IBackendFactory _backendFactory;

    public BackendBuildDirector(IBackendFactory backendFactory)
    {
        _backendFactory = backendFactory;
    }

    public void Construct(BackendMeta backendMeta)
    {
        var builder = _backendFactory.BackendBuilder;
        builder.AddContainerOperator(_backendFactory.ContainerOperator);
        builder.AddInfoOperator(_backendFactory.InfoOperator);
        builder.AddBackendSource(backendMeta.Source);
        // Runs only after the three Add calls above have given the builder its parts.
        builder.Construct();
    }
}
