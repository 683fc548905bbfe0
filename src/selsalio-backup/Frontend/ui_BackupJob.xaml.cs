using MahApps.Metro.Controls;
using System.Windows;

namespace lg_backup.Frontend
{
    /// <summary>
    /// Dialog zum Anlegen eines neuen Backup Jobs
    /// </summary>
    public partial class ui_BackupJob : MetroWindow
    {
        // Der angelegte Job, gesetzt nach "Speichern"
        public BackupJob job { get; private set; }

        public ui_BackupJob()
        {
            InitializeComponent();

            // Both combo boxes get index 0, so SelectedItem is never null and the casts on save
            // cannot fail.
            cmb_cron.ItemsSource = Enum.GetValues<BackupTimes>();
            cmb_backupEntityType.ItemsSource = Enum.GetValues<BackupEntityType>();
            cmb_cron.SelectedIndex = 0;
            cmb_backupEntityType.SelectedIndex = 0;
        }

        private void btn_save_Click(object sender, RoutedEventArgs e)
        {
            // Only name and source are required; description and destination may stay empty.
            if (string.IsNullOrWhiteSpace(tb_name.Text) || string.IsNullOrWhiteSpace(tb_source.Text))
            {
                MessageBox.Show("Bitte Name und Quelle angeben.", "Backup Job");
                return;
            }

            // Noch nie ausgeführt, damit tägliche und wöchentliche Jobs beim nächsten Start fällig sind
            job = new BackupJob(tb_name.Text, cb_enabled.IsChecked == true, tb_description.Text, tb_source.Text, tb_destination.Text,
                (BackupTimes)cmb_cron.SelectedItem, (BackupEntityType)cmb_backupEntityType.SelectedItem, DateTime.MinValue);

            // Closes the dialog so that ShowDialog returns true; job is set only on this path and
            // stays null after cancel.
            DialogResult = true;
        }

        private void btn_cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
