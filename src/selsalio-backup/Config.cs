/*
 * Serialized whole as config.json. The job list is an ObservableCollection, so the grid bound to
 * it updates on add and remove.
 */
using System.Collections.ObjectModel;

namespace lg_backup
{
    internal class Config
    {
        public ObservableCollection<BackupJob> backupJobs = new ObservableCollection<BackupJob>();

        // Verbindung zum S3 Speicher
        public string s3ServiceUrl;
        public string s3BucketName;
        public string s3AccessKey;
        public string s3SecretKey;

        public Config() { }
    }
}
