using System;
using System.Reflection;
using AbLog.Commons.Interfaces;
using Solroto.Model;
using Solroto.Services.Base;
using Solroto.Services.Interfaces.Settings;

namespace Solroto.Services.Settings
{
    /// <summary>
    /// Reads the program's settings (App.Settings, handed in at start) by property name, whatever
    /// the case of the key.
    /// </summary>
    public class SettingsService : SolrotoBaseService, ISettingsService
    {
        private readonly AppSettings _settings;

        public SettingsService(IAbLog logger, AppSettings settings) : base(logger)
        {
            _settings = settings;
        }

        public object this[string key] => Get(key);

        /// <summary>
        /// The value of the setting, or null when no setting has that name.
        /// </summary>
        public object Get(string key)
        {
            var property = typeof(AppSettings).GetProperty(key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (property == null)
                _log?.Warn($"Unknown setting '{key}'.");

            return property?.GetValue(_settings);
        }
    }
}
