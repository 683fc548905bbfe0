/*
 * Loads the JSON configuration from a folder under the user's application data at construction and
 * keeps a single Config instance. The rest of the program reads and changes that instance through
 * GetConfig, and SaveConfigFile writes it back as indented JSON.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;

namespace lg_backup
{
    internal class ConfigurationManager
    {
        // Datenfelder der Klasse
        private Config _config;

        // Die Config Datei war beim Start nicht lesbar
        private bool _configUnreadable;

        // Speicherort der Config Datei
        private string _configDirectory => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\selsalio-backup\";

        // Configdatei
        private string _configFile => _configDirectory + @"config.json";

        public ConfigurationManager()
        {
            ReadConfigFile();
        }

        public void SaveConfigFile()
        {
            string configJson = JsonConvert.SerializeObject(_config, Formatting.Indented);

            // Eine nicht lesbare Config Datei wird als config.json.bak aufgehoben statt überschrieben
            if (_configUnreadable && File.Exists(_configFile))
                File.Move(_configFile, _configFile + ".bak", overwrite: true);
            File.WriteAllText(_configFile, configJson);
        }

        /// <summary>
        /// Einlesen der Config Datei
        /// </summary>
        private void ReadConfigFile()
        {
            if (!Directory.Exists(_configDirectory))
                Directory.CreateDirectory(_configDirectory);

            // A missing file is created empty. An empty file deserializes to null and falls
            // through to a fresh Config below.
            if (!File.Exists(_configFile))
                File.Create(_configFile).Dispose();

            try
            {
                string configJson = File.ReadAllText(_configFile);
                _config = JsonConvert.DeserializeObject<Config>(configJson);
            }
            catch (Exception ex) 
            {
                Console.WriteLine(ex.Message);
                // Malformed JSON leaves _config null, so an empty Config replaces it, and this
                // flag makes the next save keep the old file.
                _configUnreadable = true;
            }

            if (_config == null)
            {
                Console.WriteLine("Leere Konfiguration geladen");
                _config = new Config();
            }
        }

        public Config GetConfig() => _config;
    }
}
