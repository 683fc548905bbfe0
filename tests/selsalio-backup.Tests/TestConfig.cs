// Die Tests teilen sich die Umgebungsvariable und Utility, daher nacheinander
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace lg_backup.Tests
{
    internal static class TestConfig
    {
        /// <summary>
        /// Lenkt den Ordner von config.json in ein neues temporäres Verzeichnis um und liefert den Pfad der Datei
        /// </summary>
        public static string RedirectConfigFolder()
        {
            // On Unix, .NET takes ApplicationData from XDG_CONFIG_HOME, so each call gives an
            // empty config folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateTempSubdirectory().FullName + "/");
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\selsalio-backup\config.json";
        }
    }
}
