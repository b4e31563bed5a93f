// Stand-in for the outside library AbCommons: where the program keeps its files.
using System;
using System.IO;
using AbCommons.Models;

namespace AbCommons.Helper
{
    public static class ApplicationPathHelper
    {
        /// <summary>
        /// The program's folder under the user's local application data, named after the program.
        /// </summary>
        public static string GetApplicationLocalAppDataPath(AppInformation appInformation) =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), appInformation.AppName);
    }
}
