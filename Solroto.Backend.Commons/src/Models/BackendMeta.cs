/*
 * Holds a backend's service id and source. It is serializable and can be copied.
 */
using System;

namespace Solroto.Backend.Commons.Models
{
    [Serializable]
    public class BackendMeta
    {
        public Guid ServiceId { get; set; }
        public string Source { get; set; }

        public BackendMeta()
        {
            
        }

        public BackendMeta Clone()
        {
            // A shallow copy is enough because Guid is a value type and string is immutable, so
            // the copy does not share anything that can be changed with the original.
            return new BackendMeta
            {
                ServiceId = this.ServiceId,
                Source = this.Source
            };
        }
    }
}
