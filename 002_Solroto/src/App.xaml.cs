using MinoDor;
using Solroto.Model;

namespace Solroto
{
    public partial class App : AbstractApplication
    {
        /// <summary>
        /// The program's settings, loaded at start.
        /// </summary>
        public static AppSettings Settings { get; set; }
    }
}
