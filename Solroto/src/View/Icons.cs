namespace Solroto.View
{
    /// <summary>
    /// Class to have all UI Icons as a resource string in one place
    /// </summary>
    public static class Icons
    {
        /// <summary>
        /// Copyright icon as string
        /// </summary>
        public const string Copyright = "©";
    }
}
