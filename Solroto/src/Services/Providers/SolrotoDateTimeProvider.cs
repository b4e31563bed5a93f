/*
 * Supplies the current local and UTC time by passing straight through to DateTime.
 */
using System;
using Solroto.Core.Commons.Providers.Interfaces;

namespace Solroto.Services.Providers
{
    public class SolrotoDateTimeProvider : IDateTimeProvider
    {
        public DateTime Now() => DateTime.Now;

        public DateTime UtcNow() => DateTime.UtcNow;
    }
}
