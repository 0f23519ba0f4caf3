// Stand-in for the Plugin.Settings package (not served here): a key-value store that keeps
// its values in one plain file under the user's local application-data folder, one
// "key=value" line each, so a second start of the app reads what the first one stored.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);
        bool GetValueOrDefault(string key, bool defaultValue);
        /// <summary>
        /// Returns nothing in this stub, unlike Plugin.Settings, whose AddOrUpdateValue returns a
        /// bool for whether the value was stored and also takes an optional file name.
        /// </summary>
        void AddOrUpdateValue(string key, string value);
        void AddOrUpdateValue(string key, bool value);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        static readonly Lazy<ISettings> settings = new Lazy<ISettings>(() => new SettingsArchivo());

        public static ISettings Current => settings.Value;
    }

    class SettingsArchivo : ISettings
    {
        readonly string archivo = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
            "PelsaNix", "settings.txt");
        readonly Dictionary<string, string> valores = new Dictionary<string, string>();

        public SettingsArchivo()
        {
            if (File.Exists(archivo))
            {
                foreach (var linea in File.ReadAllLines(archivo).Where(l => l.Contains("=")))
                {
                    int i = linea.IndexOf('=');
                    valores[linea.Substring(0, i)] = linea.Substring(i + 1);
                }
            }
        }

        public string GetValueOrDefault(string key, string defaultValue)
        {
            lock (valores)
                return valores.TryGetValue(key, out var valor) ? valor : defaultValue;
        }

        public bool GetValueOrDefault(string key, bool defaultValue) =>
            bool.Parse(GetValueOrDefault(key, defaultValue.ToString()));

        public void AddOrUpdateValue(string key, string value)
        {
            lock (valores)
            {
                valores[key] = value ?? string.Empty;
                Directory.CreateDirectory(Path.GetDirectoryName(archivo));
                File.WriteAllLines(archivo, valores.Select(v => v.Key + "=" + v.Value));
            }
        }

        public void AddOrUpdateValue(string key, bool value) => AddOrUpdateValue(key, value.ToString());
    }
}
