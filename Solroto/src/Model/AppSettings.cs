/*
 * Holds the application's user settings on top of BaseSettings. The defaults come from property
 * initializers and from the parameterless constructor, and a typed Load returns AppSettings
 * instead of the base type.
 */
using AbCommons.Models;

namespace Solroto.Model
{
    public class AppSettings : BaseSettings
    {
        #region Public Constructors

        /// <summary>
        /// Property initializers still run here, but ShowExplorer and CloseToTray are not set to
        /// true in this constructor.
        /// </summary>
        public AppSettings(string path) : base(path)
        {
        }

        public AppSettings()
        {
            ShowExplorer = true;
            CloseToTray = true;
        }

        #endregion Public Constructors

        #region Public Properties

        public bool CloseToTray { get; set; }

        public string DefaultSafePath { get; set; }

        public bool EnableActivityLogs { get; set; } = true;

        public bool IsEnableUnmountAfterMinutes { get; set; } = false;

        public string LastLogExportDirectory { get; set; }

        public bool ShowExplorer { get; set; }

        public int UnmountAfterMinutes { get; set; } = 30;

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Hides the base Load with new and forwards to the generic loader, so callers get an
        /// AppSettings without casting.
        /// </summary>
        public static new AppSettings Load(string filePath)
        {
            return BaseSettings.Load<AppSettings>(filePath);
        }

        #endregion Public Methods
    }
}
