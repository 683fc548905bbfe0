/*
 * Runs backup jobs. Each run zips the job's source folder or single file in the user's temp
 * directory on a worker thread, uploads the archive to S3 under a key built from the entity type,
 * the job name and a timestamp, then sets the job's last run and deletes the archive. Progress
 * text reaches the main window through the dispatcher. Console output lands in the log pane that
 * MainWindow installs. Constructing the manager starts a scheduled pass, which checks each enabled
 * job's schedule and last run and runs the due jobs one after another.
 */
using lg_backup.Connectors;
using System.IO;
using System.Windows;

namespace lg_backup
{
    internal class BackupManager
    {
        public BackupManager()
        {
            // The pass is started without being awaited, so the constructor returns at its first
            // pending await and the remaining jobs keep running in the background.
            RunAutostartBackups();
        }

        private async void RunAutostartBackups()
        {
            // Über eine Kopie der Liste, da Jobs während der Sicherung hinzugefügt oder gelöscht werden können
            foreach(BackupJob job in Utility.ConfigurationManager.GetConfig().backupJobs.ToList())
            {
                if (job.enabled)
                {
                    bool isValidRun = false;

                    switch(job.cron)
                    {
                        case BackupTimes.Autostart:
                            isValidRun = true;
                            break;
                        case BackupTimes.Daily:
                            // This compares calendar dates, not elapsed hours. A job last run late
                            // yesterday is due again right after midnight, and a lastRun of
                            // DateTime.MinValue gives a huge difference, so that job is due.
                            if((DateTime.Now.Date - job.lastRun.Date).Days >= 1)
                                isValidRun = true;
                            break;
                        case BackupTimes.Weekly:
                            if ((DateTime.Now.Date - job.lastRun.Date).Days >= 7)
                                isValidRun = true;
                            break;
                        // Manual jobs never run in this pass; they run only when RunBackup is
                        // called directly, as the run-now button does.
                        case BackupTimes.Manuell:
                            isValidRun = false;
                            break;
                        default:
                            isValidRun = false;
                            break;
                    }

                    if (isValidRun)
                       await RunBackup(job);
                }
            }
        }

        public async Task<bool> RunBackup(BackupJob job)
        {
            var zipName = job.name.Replace(" ", "-") + ".zip";
            string destination = Path.GetTempPath() + @"selsalio-backup\" + zipName;
            try
            {
                // Wenn das ZIP archiv schon vorhanden ist soll dieses gelöscht werden bevor ein neues erstellt wird
                if (File.Exists(destination))
                    File.Delete(destination);

                // CreateFromDirectory fails if the archive file already exists, which is why it is
                // deleted above, and it does not create missing parent folders.
                if (!Directory.Exists(Path.GetDirectoryName(destination)))
                        Directory.CreateDirectory(Path.GetDirectoryName(destination));

                // Create a .zip file from the directory             
                await Task.Run(() =>
                {
                    // Task.Run keeps the blocking zip work off the UI thread. Control updates are
                    // posted back with BeginInvoke, which queues them without waiting.
                    Application.Current.Dispatcher.BeginInvoke(() =>
                    {
                        if(Application.Current.MainWindow is MainWindow window)
                        {
                            window.lbl_jobName.Content = "Führe aus: " + job.name;
                            window.progress_backup.Maximum = 1;
                            window.progress_backup.Value = 0;
                        }
                    });

                    // A trailing slash or backslash marks the source as a folder, which is zipped
                    // directly; the archive holds the folder's contents, not the folder itself.
                    if(job.source.EndsWith("/") || job.source.EndsWith(@"\"))
                    {
                        Application.Current.Dispatcher.BeginInvoke(() =>
                        {
                            if (Application.Current.MainWindow is MainWindow window)
                            {
                                window.lbl_progress.Content = "Erstelle ZIP Archiv ... ";
                            }
                        });
                        System.IO.Compression.ZipFile.CreateFromDirectory(job.source, destination);
                    }
                    else
                    {
                        Application.Current.Dispatcher.BeginInvoke(() =>
                        {
                            if (Application.Current.MainWindow is MainWindow window)
                            {
                                window.lbl_progress.Content = "Erstelle temporäres Verzeichnis ... ";
                            }
                        });
                        // A single file has to sit in a folder for CreateFromDirectory, so it is
                        // copied into a job-named subfolder next to the archive path, and the
                        // archive is not written into the folder being zipped. Example:
                        // C:\Work\book.xlsx ends up as book.xlsx at the archive root.
                        string tempDir = Path.GetDirectoryName(destination) + @"\" + job.name.Replace(" ", "-") + @"\";

                        if (!Directory.Exists(tempDir))
                            Directory.CreateDirectory(tempDir);

                        File.Copy(job.source, tempDir + Path.GetFileName(job.source), overwrite: true);

                        Application.Current.Dispatcher.BeginInvoke(() =>
                        {
                            if (Application.Current.MainWindow is MainWindow window)
                            {
                                window.lbl_progress.Content = "Erstelle ZIP Archiv ... ";
                            }
                        });
                        System.IO.Compression.ZipFile.CreateFromDirectory(tempDir, destination);

                        if (Directory.Exists(tempDir))
                            Directory.Delete(tempDir, true);
                    }
                });

                Console.WriteLine($"Folder '{job.source}' was successfully zipped to '{destination}'.");

                // Hochladen des Zip Archives in den S3 Speicher
                string keyName = Utility.TranslateBackupTypeToString(job.backupEntityType) + "/" + job.name.Replace(" ", "-") + "/" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm") + "_" + zipName;
                // The key takes the form type/name-with-hyphens/yyyy-MM-dd_HH-mm_zipname, the same
                // layout that Utility.GenerateBackupTargetKey builds.
                await Utility.s3_Connector.UploadFile(destination, keyName);

                // This line is reached only after zipping and uploading succeed, so a failed run
                // leaves lastRun unchanged and the job stays due.
                job.SetLastRun();
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred: " + ex.Message);
                return false;
            }

            // Löschen des ZIP Archives
            if (File.Exists(destination))
                File.Delete(destination);

            return true;
        }
    }
}
