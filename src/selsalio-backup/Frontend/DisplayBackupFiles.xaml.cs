/*
 * Shows S3 objects in a grid, one row per object with its key, its size as readable text and its
 * last modification time.
 */
using Amazon.S3.Model;
using MahApps.Metro.Controls;

namespace lg_backup.Frontend
{
    /// <summary>
    /// Zeigt die Sicherungen eines Backup Jobs im S3 Speicher
    /// </summary>
    public partial class DisplayBackupFiles : MetroWindow
    {
        public DisplayBackupFiles(List<S3Object> files)
        {
            InitializeComponent();

            // A missing Size is shown as "0 Bytes".
            dgv_backupFiles.ItemsSource = files.Select(file => new
            {
                key = file.Key,
                size = Utility.ConvertByteToString(file.Size ?? 0),
                lastModified = file.LastModified
            }).ToList();
        }
    }
}
