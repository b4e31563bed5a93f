/*
 * Meets the info-operator contract for VeraCrypt backends without storing any metadata. Every Add,
 * Delete, Exists and Update overload throws NotSupportedException, so callers cannot keep
 * key/value info through this operator.
 */
using Solroto.Backend.Commons.Interfaces.Operators;
using Solroto.Core.Commons.Models;
using System;

namespace Solroto.Backend.Services.Vera.Operators
{
    public class VeraInfoOperator : ISolrotoInfoOperator
    {
        public string Source => throw new NotImplementedException();

        public void Add(SolrotoInfo solrotoInfo)
        {
            // Throwing instead of returning 0 or false keeps callers from mistaking a missing
            // store for an empty one.
            throw new NotSupportedException();          
        }

        public void Add(string key, string value)
        {
            throw new NotSupportedException();
        }

        public int Delete(SolrotoInfo solrotoInfo)
        {
            // No count is ever returned, because the exception takes the place of the int result.
            throw new NotSupportedException();
        }

        public int Delete(string key)
        {
            throw new NotSupportedException();
        }

        public bool Exists(SolrotoInfo solrotoInfo)
        {
            throw new NotSupportedException();
        }

        public bool Exists(string key)
        {
            throw new NotSupportedException();
        }

        public int Update(SolrotoInfo solrotoInfo)
        {
            throw new NotSupportedException();
        }

        public int Update(string key, string value)
        {
            throw new NotSupportedException();
        }
    }
}
