namespace Solroto.Core.Commons.Models;

/// <summary>
///     A model representing a metadata key and value.
/// </summary>
public class SolrotoInfo
{
    /// <summary>
    ///     The key identifying this metadata property.
    /// </summary>
    public string Key { get; set; }

    /// <summary>
    ///     The value for this metadata property.
    /// </summary>
    public string Value { get; set; }
}
