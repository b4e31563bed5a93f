/*
 * Base for the entries stored in the activity log. Each entry is tied to a ContainerId and has a
 * TimeStamp. ToString combines that time with a description that each subclass translates.
 */
using Solroto.Services.Interfaces.Translation;
using System;

namespace Solroto.Model.Logs
{
    public abstract class BaseLogEvent
    {
        #region Protected Constructors

        protected BaseLogEvent() { }

        #endregion Protected Constructors

        #region Public Properties

        public string ContainerId { get; set; }

        public int Id { get; set; }

        public DateTime TimeStamp { get; set; }

        #endregion Public Properties

        #region Public Methods

        public string ToString(ITranslationService translationService)
        {
            var description = GetTranslation(translationService);
            // Date and time both follow the current culture's formats, and the description is
            // separated by a single space.
            return $"{TimeStamp.ToShortDateString()} {TimeStamp.ToLongTimeString()} {description}";
        }

        #endregion Public Methods

        #region Protected Methods

        protected abstract string GetTranslation(ITranslationService translationService);

        #endregion Protected Methods
    }
}
