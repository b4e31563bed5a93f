using System.Collections.Generic;
using System.Linq;
using AbLog.Commons.Interfaces;

namespace Solroto.Helper
{
    public static class DriveHelper
    {
        /// <summary>
        /// Keeps the current letter when it is still available, else takes the last available one
        /// (the letters far from the system drives); null when none is available.
        /// </summary>
        public static string GetHDDDriveLetter(IList<string> availableDriveLetters, string currentDriveLetter, IAbLog log)
        {
            if (availableDriveLetters == null || availableDriveLetters.Count == 0)
            {
                log?.Warn("No drive letter is available.");
                return null;
            }

            if (currentDriveLetter != null && availableDriveLetters.Contains(currentDriveLetter))
                return currentDriveLetter;

            var letter = availableDriveLetters.Last();
            log?.Info($"Drive letter '{currentDriveLetter}' is not available, taking '{letter}'.");
            return letter;
        }
    }
}
