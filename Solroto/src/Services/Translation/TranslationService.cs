using System;
using System.Collections.Generic;
using System.Text.Json;
using AbLanguage.Model;
using AbLog.Commons.Interfaces;
using Solroto.Services.Base;
using Solroto.Services.Interfaces.Translation;

namespace Solroto.Services.Translation
{
    /// <summary>
    /// Reads the texts from the translation file shipped in the program (English, its one language).
    /// </summary>
    public class TranslationService : SolrotoBaseService, ITranslationService
    {
        private const string TranslationResource = "Solroto.Resources.Translations.en.json";
        private readonly Dictionary<string, string> _translations;

        public TranslationService(IAbLog logger) : base(logger)
        {
            using var stream = typeof(TranslationService).Assembly.GetManifestResourceStream(TranslationResource);
            _translations = JsonSerializer.Deserialize<Dictionary<string, string>>(stream);
        }

        /// <summary>
        /// There is one language, so the language never changes.
        /// </summary>
        public event Action<LanguageMeta> LanguageChanged
        {
            add { }
            remove { }
        }

        /// <summary>
        /// The text of the key; the key itself when the file has no text for it.
        /// </summary>
        public string GetTranslation(string key)
        {
            if (_translations.TryGetValue(key, out var text))
                return text;

            _log?.Warn($"No translation for '{key}'.");
            return key;
        }
    }
}
