using System.Collections.ObjectModel;

namespace lg_backup
{
    internal class Config
    {
        public ObservableCollection<BackupJob> backupJobs = new ObservableCollection<BackupJob>();

        public Config() { }
    }
}
