using Solroto.Model.Enums;
using Solroto.Services.Interfaces.Translation;

namespace Solroto.Model.Logs
{
    public class FileEvent : BaseLogEvent
    {
        #region Public Properties

        public FileEventType Type { get; set; }

        public string OldPath { get; set; }

        public string NewPath { get; set; }

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// Each type has its text with the path; a rename names the old and the new path.
        /// </summary>
        protected override string GetTranslation(ITranslationService translationService)
        {
            switch (Type)
            {
                case FileEventType.Created:
                    return string.Format(translationService.GetTranslation("Solroto.Enum.FileEventType.Created"), OldPath);

                case FileEventType.Deleted:
                    return string.Format(translationService.GetTranslation("Solroto.Enum.FileEventType.Deleted"), OldPath);

                case FileEventType.Changed:
                    return string.Format(translationService.GetTranslation("Solroto.Enum.FileEventType.Changed"), OldPath);

                case FileEventType.Renamed:
                    return string.Format(translationService.GetTranslation("Solroto.Enum.FileEventType.Renamed"), OldPath, NewPath);
            }

            return Type.ToString();
        }

        #endregion Protected Methods
    }
}
