// Stand-in for the outside library AbCommons: settings kept as JSON in one file.
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace AbCommons.Models
{
    public abstract class BaseSettings
    {
        public BaseSettings()
        {
        }

        public BaseSettings(string path)
        {
            FilePath = path;
        }

        [JsonIgnore]
        public string FilePath { get; set; }

        /// <summary>
        /// Reads the settings from the file, or gives new ones with their defaults when the file is
        /// missing; either way they save back to that file.
        /// </summary>
        public static T Load<T>(string filePath) where T : BaseSettings, new()
        {
            var settings = File.Exists(filePath) ? JsonSerializer.Deserialize<T>(File.ReadAllText(filePath)) : new T();
            settings.FilePath = filePath;
            return settings;
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(this, GetType(), new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
