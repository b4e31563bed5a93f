namespace Solroto.Backend.Commons.Interfaces.Queries
{
    /// <summary>
    /// A query whose handler answers with a TResult.
    /// </summary>
    public interface IQuery<TResult>
    {
    }
}
