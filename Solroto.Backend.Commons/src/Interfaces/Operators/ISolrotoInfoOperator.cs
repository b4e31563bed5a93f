/*
 * Adds, updates, deletes and tests entries either by whole SolrotoInfo objects or by string key
 * and value pairs.
 */
using Solroto.Core.Commons.Models;

namespace Solroto.Backend.Commons.Interfaces.Operators
{
    public interface ISolrotoInfoOperator
    {
        string Source { get; }
        void Add(SolrotoInfo solrotoInfo);

        void Add(string key, string value);

        int Update(SolrotoInfo solrotoInfo);

        int Update(string key, string value);

        int Delete(SolrotoInfo solrotoInfo);

        int Delete(string key);

        bool Exists(SolrotoInfo solrotoInfo);

        bool Exists(string key);
    }
}
