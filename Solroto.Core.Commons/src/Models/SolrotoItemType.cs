namespace Solroto.Core.Commons.Models;

/// <summary>
///     Defines the type of item in Solroto hierarchy
/// </summary>
public enum SolrotoItemType : byte
{
    /// <summary>
    /// The enum is stored as a byte, so values must stay within 0 to 255.
    /// </summary>
    Root = 0,
    Directory = 1,
    File = 2
}
