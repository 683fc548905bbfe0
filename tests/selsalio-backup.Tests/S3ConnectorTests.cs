/*
 * Runs S3_Connector against a local S3 server. A zipped temporary folder is uploaded under a
 * generated key, and it must then be the only object listed under that key's folder, with the same
 * size. Listing a bucket that does not exist must give an empty list rather than an exception.
 * Before each test, StartWithBucket writes the server settings into a redirected config.json and
 * rebuilds the shared ConfigurationManager and connector.
 */
using System.IO.Compression;

namespace lg_backup.Tests
{
    // Braucht den lokalen S3 Server aus stubs/s3/start.sh
    public class S3ConnectorTests
    {
        private static void StartWithBucket(string bucketName)
        {
            File.WriteAllText(TestConfig.RedirectConfigFolder(),
                "{ \"s3ServiceUrl\": \"http://127.0.0.1:4568\", \"s3BucketName\": \"" + bucketName + "\", \"s3AccessKey\": \"S3RVER\", \"s3SecretKey\": \"S3RVER\" }");

            // Wie im Konstruktor von MainWindow
            Utility.ConfigurationManager = new ConfigurationManager();
            Utility.s3_Connector = new Connectors.S3_Connector();
        }

        [Fact]
        public async Task UploadedBackupIsListedUnderItsJob()
        {
            StartWithBucket("selsalio-backup");
            string folder = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(folder, "daten.txt"), "Inhalt der Sicherung");
            string zip = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");
            ZipFile.CreateFromDirectory(folder, zip);

            // A new GUID in the job name gives a folder that no earlier run used, so Assert.Single
            // sees only this upload.
            string key = Utility.GenerateBackupTargetKey(BackupEntityType.office, "Job " + Guid.NewGuid());
            await Utility.s3_Connector.UploadFile(zip, key);
            var files = await Utility.s3_Connector.ListDirectory(key.Substring(0, key.LastIndexOf('/') + 1));

            var file = Assert.Single(files);
            Assert.Equal(key, file.Key);
            Assert.Equal(new FileInfo(zip).Length, file.Size);
        }

        [Fact]
        public async Task ListingAMissingBucketGivesEmptyList()
        {
            StartWithBucket("gibt-es-nicht");

            Assert.Empty(await Utility.s3_Connector.ListDirectory("office/"));
        }
    }
}
