/*
 * A serializable settings record: it names the mount service by Guid and holds the mount name, the
 * mount point and an auto-mount flag.
 */
using System;

namespace Solroto.Mount.Commons.Models
{
    [Serializable]
    public class MountMeta
    {
        #region Props...
        public Guid ServiceId { get; set; }

        public string MountName { get; set; }

        public string MountPoint { get; set; }

        public bool AutoMount { get; set; }
        #endregion

        /// <summary>
        /// Copies all four properties into a new instance, and the strings are shared because they
        /// are immutable; any property added later must also be copied here.
        /// </summary>
        public MountMeta Clone()
        {
            return new MountMeta
            {
                ServiceId = this.ServiceId,
                MountName = this.MountName,
                MountPoint = this.MountPoint,
                AutoMount = this.AutoMount
            };
        }
    }
}
