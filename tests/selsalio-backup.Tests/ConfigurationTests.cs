/*
 * Checks the settings store and the helper formatting. Jobs and S3 settings saved through one
 * ConfigurationManager must come back in full from a new one. A missing or unparsable config.json
 * must give an empty job list. Each config test first points the config folder to a fresh
 * temporary directory through TestConfig, so the file starts absent and tests do not see each
 * other's files. The other tests cover ToggleEnabled, the layout of S3 target keys and the
 * byte-size texts.
 */
using System.Globalization;

namespace lg_backup.Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void SavedJobsComeBackWithEveryField()
        {
            TestConfig.RedirectConfigFolder();
            var lastRun = new DateTime(2026, 3, 4, 5, 6, 0);
            var configurationManager = new ConfigurationManager();
            configurationManager.GetConfig().backupJobs.Add(new BackupJob("Mein Job", true, "Beschreibung", @"C:\Daten\", "Ziel", BackupTimes.Weekly, BackupEntityType.lexware, lastRun));
            configurationManager.GetConfig().s3BucketName = "bucket";
            configurationManager.SaveConfigFile();

            Config config = new ConfigurationManager().GetConfig();

            BackupJob job = Assert.Single(config.backupJobs);
            // One tuple compares every field at once, including both enums, the time and the
            // source path with its trailing backslash.
            Assert.Equal(("Mein Job", true, "Beschreibung", @"C:\Daten\", "Ziel", BackupTimes.Weekly, BackupEntityType.lexware, lastRun),
                (job.name, job.enabled, job.description, job.source, job.destination, job.cron, job.backupEntityType, job.lastRun));
            Assert.Equal("bucket", config.s3BucketName);
        }

        [Fact]
        public void MissingConfigGivesEmptyJobList()
        {
            TestConfig.RedirectConfigFolder();

            Assert.Empty(new ConfigurationManager().GetConfig().backupJobs);
        }

        [Fact]
        public void UnreadableConfigGivesEmptyJobListAndIsKeptOnSave()
        {
            string configFile = TestConfig.RedirectConfigFolder();
            // Unparsable JSON must not throw; on save the old content is kept as config.json.bak.
            File.WriteAllText(configFile, "{ kein json");
            var configurationManager = new ConfigurationManager();

            Assert.Empty(configurationManager.GetConfig().backupJobs);
            configurationManager.SaveConfigFile();
            Assert.Equal("{ kein json", File.ReadAllText(configFile + ".bak"));
        }

        [Fact]
        public void ToggleEnabledSwitchesTheJob()
        {
            var job = new BackupJob("Job", false, "", "quelle.txt", "", BackupTimes.Daily, BackupEntityType.office, DateTime.MinValue);

            job.ToggleEnabled();
            Assert.True(job.enabled);
            // enabledString follows enabled, so toggling changes the text shown for the job.
            Assert.Equal("Aktiv", job.enabledString);

            job.ToggleEnabled();
            Assert.False(job.enabled);
        }

        [Fact]
        public void TargetKeyHoldsTypeNameAndTime()
        {
            string key = Utility.GenerateBackupTargetKey(BackupEntityType.email, "Mein Job");

            // email becomes the folder e-mail, and the space in the job name becomes a hyphen.
            // Only the digit pattern of the timestamp is checked, not the actual clock time.
            Assert.Matches(@"^e-mail/Mein-Job/\d{4}-\d{2}-\d{2}_\d{2}-\d{2}_Mein-Job\.zip$", key);
        }

        [Fact]
        public void ByteSizesAreShownInTheirUnit()
        {
            // The invariant culture fixes the decimal point, so 1536 bytes reads "1.5 KB" and not
            // "1,5 KB".
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

            Assert.Equal("0 Bytes", Utility.ConvertByteToString(0));
            // The unit changes at 1024, not 1000: 1023 stays in bytes, 1024 is "1 KB", and 1536 /
            // 1024 = 1.5.
            Assert.Equal("1023 Bytes", Utility.ConvertByteToString(1023));
            Assert.Equal("1 KB", Utility.ConvertByteToString(1024));
            Assert.Equal("1.5 KB", Utility.ConvertByteToString(1536));
            Assert.Equal("1 MB", Utility.ConvertByteToString(1024 * 1024));
            Assert.Equal("1 GB", Utility.ConvertByteToString(1024L * 1024 * 1024));
        }
    }
}
