using System;
using System.Security;
using Solroto.Backend.Commons.Models;
using Solroto.Container.Commons.Interfaces;
using Solroto.Core.Models.Meta;

namespace Solroto.Services.MessageHub.Messages.Views
{
    /// <summary>
    /// Message asking for a container to be mounted, with the password when one is known; the
    /// callback gets the meta once the mount has succeeded.
    /// </summary>
    public class ShowMountView
    {
        public Guid Id { get; set; }

        public SolrotoMeta SolrotoMeta { get; set; }

        public ISolrotoContainer SolrotoContainer { get; set; }

        public SecureString SolrotoPassword { get; set; }

        public BackendMeta BackendMeta { get; set; }

        public Action<SolrotoMeta> OnMountingFinishedCallback { get; set; }
    }
}
