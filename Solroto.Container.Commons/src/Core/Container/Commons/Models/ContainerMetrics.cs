namespace Solroto.Core.Container.Commons.Models
{
    /// <summary>
    /// Size figures for a container in bytes; nothing here enforces that used plus free equals the
    /// total or that any value is non-negative.
    /// </summary>
    public class ContainerMetrics
    {
        /// <summary>
        /// Gesamtgröße des Containers (in Bytes).
        /// </summary>
        public long TotalSizeInBytes { get; set; }

        /// <summary>
        /// Freier Speicherplatz (in Bytes).
        /// </summary>
        public long FreeSpaceInBytes { get; set; }

        /// <summary>
        /// Genutzter Speicherplatz (in Bytes).
        /// </summary>
        public long UsedSpaceInBytes { get; set; }
    }
}
