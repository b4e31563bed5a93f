/*
 * Mutable, serializable description of a container's naming, kind, color, icon and byte sizes; the
 * color is written to and read from JSON through a custom converter.
 */
using Solroto.Container.Commons.Enums;
using Solroto.Helper.Converters;
using System;
using System.Windows.Media;
using System.Text.Json.Serialization;

namespace Solroto.Container.Commons.Models
{
    [Serializable]
    public class ContainerMeta
    {
        public string DisplayName { get; set; }
        public ContainerType Type { get; set; }
        public string Name { get; set; }
        [JsonConverter(typeof(ColorJsonConverter))]
        public Color Color { get; set; }
        public string Icon { get; set; }
        public long TotalSize { get; set; }
        public long UsedSize { get; set; }
        public long FreeSize { get; set; }
        public bool HasDynamicSize { get; set; }

        /// <summary>
        /// Builds a new instance with each property copied one by one; strings are immutable and
        /// Color is a struct, so editing the copy never alters the original.
        /// </summary>
        public ContainerMeta Clone() => new ContainerMeta()
        {
            DisplayName = this.DisplayName,
            Type = this.Type,
            Name = this.Name,
            Color = this.Color,
            Icon = this.Icon,
            TotalSize = this.TotalSize,
            UsedSize = this.UsedSize,
            FreeSize = this.FreeSize,
            HasDynamicSize = this.HasDynamicSize
        };
    }
}
