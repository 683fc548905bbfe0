/*
 * Main window. At construction it wires up console logging, the configuration, the S3 connector
 * and the theme, and binds the job grid to the configuration's shared job collection. Once loaded,
 * it starts the backup manager and the update check. The job buttons act on the grid's selected
 * job and change the shared collection only in memory; the configuration goes to disk when the
 * window closes.
 */
using AutoUpdaterDotNET;
using ControlzEx.Theming;
using lg_backup.Frontend;
using MahApps.Metro.Controls;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace lg_backup
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MetroWindow
    {
        public MainWindow()
        {
            InitializeComponent();

            // Set first, so messages from reading the configuration already reach the output box.
            Console.SetOut(new TextBoxWriter(OutputTextBox));

            Utility.ConfigurationManager = new ConfigurationManager();
            Utility.s3_Connector = new Connectors.S3_Connector();

            ThemeManager.Current.ChangeTheme(this, "Dark.Green");

            // WPF refuses an ItemsSource while Items still holds entries, so the items are cleared
            // first.
            dgv_backupJobs.Items.Clear();
            dgv_backupJobs.ItemsSource = Utility.ConfigurationManager.GetConfig().backupJobs;
        }

        #region private Methods
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // This is the only save call shown, so added, deleted or toggled jobs and new last-run
            // times reach disk only here.
            Utility.ConfigurationManager.SaveConfigFile();
        }
        private void btn_AddBackupJob_Click(object sender, RoutedEventArgs e)
        {
            ui_BackupJob backupJobUI = new ui_BackupJob();

            if (backupJobUI.ShowDialog() == true)
            {
                // Neuen Job zur Config hinzufügen
                Utility.ConfigurationManager.GetConfig().backupJobs.Add(backupJobUI.job);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Created after load, so the scheduled backups start once the main window and its
            // progress labels exist.
            Utility.BackupManager = new BackupManager();

            // This reads the first line of version.log, or uses 0.0.0 if the file is missing; a
            // line that Version cannot parse throws below.
            string installedVersion = File.Exists("version.log") ? File.ReadAllLines("version.log")[0] : "0.0.0";

            // Versionsnummer linke untere Ecke setzen
            AutoUpdater.InstalledVersion = new Version(installedVersion);

            // Subscribed before Start, so the update feed is read with the custom format handled
            // below.
            AutoUpdater.ParseUpdateInfoEvent += AutoUpdater_ParseUpdateInfoEvent;
            AutoUpdater.Start("https://cdn.example/Software/Backup/Backup_Info.json");

            lbl_version.Content = "Version: " + installedVersion;
        }

        private void AutoUpdater_ParseUpdateInfoEvent(ParseUpdateInfoEventArgs args)
        {
            // The feed is a JSON object with version and url and an optional changelog; a missing
            // changelog becomes an empty string.
            dynamic json = JsonConvert.DeserializeObject(args.RemoteData);
            args.UpdateInfo = new UpdateInfoEventArgs
            {
                CurrentVersion = json.version,
                ChangelogURL = json.ContainsKey("changelog") ? json.changelog : string.Empty,
                DownloadURL = json.url
            };
        }

        private void btn_toggleEnabled_Click(object sender, RoutedEventArgs e)
        {
            if(dgv_backupJobs.SelectedItem != null)
            {
                BackupJob selectedJob = (BackupJob)dgv_backupJobs.SelectedItem;
                selectedJob.ToggleEnabled();

                // BackupJob raises no change notifications, so the source is reset to make the
                // grid reread the status column.
                dgv_backupJobs.ItemsSource = null;
                dgv_backupJobs.ItemsSource = Utility.ConfigurationManager.GetConfig().backupJobs;
            }
        }
        private void dgv_backupJobs_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if(dgv_backupJobs.SelectedItem != null)
            {
                BackupJob selectedJob = (BackupJob)dgv_backupJobs.SelectedItem;

                btn_toggleEnabled.IsEnabled = true;
                btn_deleteJob.IsEnabled = true;
                btn_runNow.IsEnabled = true;

                if (selectedJob.enabled)
                {
                    btn_toggleEnabled.Content = "Deaktivieren";
                }
                else
                {
                    btn_toggleEnabled.Content = "Aktivieren";
                }
            }
            else
            {
                btn_toggleEnabled.IsEnabled = false;
                btn_deleteJob.IsEnabled = false;
                btn_runNow.IsEnabled = false;
            }
        }

        private void btn_deleteJob_Click(object sender, RoutedEventArgs e)
        {
            if (dgv_backupJobs.SelectedItem != null)
            {
                BackupJob selectedJob = (BackupJob)dgv_backupJobs.SelectedItem;
                Utility.ConfigurationManager.GetConfig().backupJobs.Remove(selectedJob);
            }
        }

        private void btn_runNow_Click(object sender, RoutedEventArgs e)
        {
            if (dgv_backupJobs.SelectedItem != null)
            {
                BackupJob selectedJob = (BackupJob)dgv_backupJobs.SelectedItem;
                // Not awaited: the handler returns at once while the backup runs, and the bool
                // result is dropped.
                Utility.BackupManager.RunBackup(selectedJob);
            }
        }

        private async void dgv_backupJobs_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if(dgv_backupJobs.SelectedItem != null)
            {
                BackupJob selectedJob = (BackupJob)dgv_backupJobs.SelectedItem;

                var key = Utility.GenerateBackupTargetKey(selectedJob.backupEntityType, selectedJob.name);
                // Only the folder prefix is needed, so the timestamped file segment is dropped.
                // Example: type office and job "Month End" give
                // office/Month-End/<stamp>_Month-End.zip, and the loop keeps office/Month-End/,
                // the prefix under which RunBackup uploads every run of that job.
                var parts = key.Split("/");
                var dirKey = string.Empty;

                for(int i = 0; i < parts.Length - 1; i ++)
                {
                    dirKey += parts[i] + "/";
                }

                var files = await Utility.s3_Connector.ListDirectory(dirKey);

                var dialog = new DisplayBackupFiles(files);
                dialog.ShowDialog();
            }
        }
        private void OutputTextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Keeps the newest log line in view.
            OutputTextBox.ScrollToEnd();
        }
        #endregion private Methods
    }
}
