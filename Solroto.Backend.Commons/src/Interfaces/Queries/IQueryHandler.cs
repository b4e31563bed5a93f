/*
 * Handles a query and returns its typed result.
 */
namespace Solroto.Backend.Commons.Interfaces.Queries
{
    /// <summary>
    /// The constraint ties each query type to its result type, and TResult is covariant.
    /// </summary>
    public interface IQueryHandler<TQuery, out TResult>
        where TQuery : IQuery<TResult>
    {
        TResult Query(TQuery query);
    }
}
