/*
 * Holds one stored record: an Id plus mount, backend and container metadata. It is marked
 * serializable so it can be persisted, for example as JSON by the repository.
 */
using System;
using Solroto.Backend.Commons.Models;
using Solroto.Container.Commons.Models;
using Solroto.Mount.Commons.Models;

namespace Solroto.Core.Models.Meta;

[Serializable]
public class SolrotoMeta
{
    public Guid Id { get; set; }
    public MountMeta MountMeta { get; set; }
    public BackendMeta BackendMeta { get; set; }
    public ContainerMeta ContainerMeta { get; set; }

    /// <summary>
    /// Keeps the same Id and clones each part through that part's own Clone. A null part throws
    /// NullReferenceException.
    /// </summary>
    public SolrotoMeta Clone()
    {
        return new SolrotoMeta
        {
            Id = Id,
            MountMeta = MountMeta.Clone(),
            BackendMeta = BackendMeta.Clone(),
            ContainerMeta = ContainerMeta.Clone()
        };
    }
}
