namespace Solroto.Container.Commons.Models
{
    /// <summary>
    /// Size of a single item, kept as a long so items above 2 GB fit.
    /// </summary>
    public class ItemMetrics
    {
        /// <summary>
        /// Die Größe des Items in Bytes.
        /// </summary>
        public long Length { get; set; }
    }
}
