namespace lg_backup.Tests
{
    public class BackupManagerTests
    {
        // RunBackup löscht als Erstes ein altes ZIP Archiv des Jobs, daran ist ein gestarteter Lauf zu erkennen
        private static string CreateOldZip(string jobName)
        {
            // Must match the path RunBackup uses: temp folder, "selsalio-backup", job name with
            // spaces turned into dashes.
            string zip = Path.GetTempPath() + @"selsalio-backup\" + jobName.Replace(" ", "-") + ".zip";
            Directory.CreateDirectory(Path.GetDirectoryName(zip));
            File.WriteAllText(zip, "alt");
            return zip;
        }

        [Fact]
        public void StartRunsAutostartJobsButNotManualOnesAndTheListStaysEditable()
        {
            // A fresh config folder and a new ConfigurationManager make the job list start empty.
            TestConfig.RedirectConfigFolder();
            Utility.ConfigurationManager = new ConfigurationManager();
            var jobs = Utility.ConfigurationManager.GetConfig().backupJobs;
            jobs.Add(new BackupJob("Manuell Job", true, "", "quelle.txt", "", BackupTimes.Manuell, BackupEntityType.office, DateTime.MinValue));
            jobs.Add(new BackupJob("Autostart Job", true, "", "quelle.txt", "", BackupTimes.Autostart, BackupEntityType.office, DateTime.MinValue));
            string manualZip = CreateOldZip("Manuell Job");
            string autostartZip = CreateOldZip("Autostart Job");

            // Wie in Window_Loaded von MainWindow; der Benutzer legt einen Job an, während die Sicherung noch läuft
            Utility.BackupManager = new BackupManager();
            // The autostart run may still be using the list, and adding a job here must not throw.
            jobs.Add(new BackupJob("Neuer Job", true, "", "quelle.txt", "", BackupTimes.Daily, BackupEntityType.office, DateTime.MinValue));

            // Manual jobs are not started, so their old ZIP survives.
            Assert.True(File.Exists(manualZip));
            // Checked right after the constructor returns, so the autostart run must have deleted
            // the old ZIP by then.
            Assert.False(File.Exists(autostartZip));
        }
    }
}
