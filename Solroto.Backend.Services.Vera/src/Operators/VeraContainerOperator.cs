/*
 * Runs container operations on the single VeraCrypt file named by Source by passing that path to a
 * VeraCryptWrapper built with the logger. The Create overloads chain down to the four-argument
 * form, which fills in zero size, fixed size and no progress callback as defaults. ChangePassword
 * returns the wrapper's result as it is.
 */
using Solroto.Backend.Commons.Interfaces.Operators;
using Solroto.Core.Commons.Models.Progress;
using System;
using System.Security;
using VeraCrypt.Interop;
using AbLog.Commons.Interfaces;

namespace Solroto.Backend.Services.Vera.Operators
{
    public class VeraContainerOperator : ISolrotoContainerOperator
    {
        public string Source { get; }
        private VeraCryptWrapper _veraCrypt;

        private IAbLog _logger;
        public VeraContainerOperator(string source, IAbLog logger)
        {
            Source = source;
            _logger = logger;
            // One wrapper is built per operator in the constructor, so every call on this instance
            // shares it and its logger.
            _veraCrypt = new VeraCryptWrapper(_logger);
        }

        public void Create(SecureString password)
        {
            // Passes size 0 and dynamicSize false, so what an empty size means is decided by the
            // wrapper.
            Create(0, false, password);
        }

        public void Create(ulong sizeInBytes, bool dynamicSize, SecureString password)
        {
            // Forwards null as the progress callback.
            Create(sizeInBytes, dynamicSize, password, null);
        }

        public void Delete()
        {
            throw new NotImplementedException();
        }

        public bool Exists()
        {
            throw new NotImplementedException();
        }

        public void GetMetrics(out long totalSizeInBytes)
        {
            throw new NotImplementedException();
        }

        public void RecalculateMetrics(out long totalSizeInBytes)
        {
            throw new NotImplementedException();
        }

        public void SetSize(long sizeInBytes)
        {
            throw new NotImplementedException();
        }

        public void Create(ulong sizeInBytes, bool dynamicSize, SecureString password, ProgressUpdate progressUpdate)
        {
            _veraCrypt.CreateContainer(Source, password, sizeInBytes, dynamicSize, progressUpdate);
        }

        public int ChangePassword(SecureString oldPassword, SecureString newPassword)
        {
            // The int result is passed straight through from the wrapper and is not interpreted
            // here.
            return _veraCrypt.ChangePassword(Source, oldPassword, newPassword);
        }
    }
}
