using AbLanguage.Model;
using System;

namespace Solroto.Services.Interfaces.Translation
{
    /// <summary>
    /// Interface for the TranslationService
    /// </summary>
    public interface ITranslationService
    {
        /// <summary>
        /// Gets a translation for the given key
        /// </summary>
        /// <param name="key">The key to search a translation for</param>
        /// <returns>The translation for the given key</returns>
        public string GetTranslation(string key);


        /// <summary>
        /// Event that triggers when the language was successfully changes
        /// </summary>
        public event Action<LanguageMeta> LanguageChanged;
    }
}
