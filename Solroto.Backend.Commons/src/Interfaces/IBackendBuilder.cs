/*
 * Describes a builder that is given the operators, a source object and a password before Construct
 * runs, and then hands out the finished IBackend from GetBackend.
 */
using System.Security;
using Solroto.Backend.Commons.Interfaces.Operators;

namespace Solroto.Backend.Commons.Interfaces
{
    public interface IBackendBuilder
    {
        void AddContainerOperator(ISolrotoContainerOperator containerOperator);
        void AddInfoOperator(ISolrotoInfoOperator infoOperator);
        void AddBackendSource(object source);
        void SetPassword(SecureString password);
        void Construct();
        IBackend GetBackend();
    }
}
