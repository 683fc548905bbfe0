/*
 * Static holder for the shared backup manager, configuration and S3 connector instances that
 * MainWindow assigns. It also has helpers for S3 key names and readable file sizes.
 */
using Amazon.S3.Model;
using lg_backup.Connectors;
using System.Windows;

namespace lg_backup
{
    internal class Utility
    {
        // Oberer Backup Manager
        public static BackupManager BackupManager { get; set; }

        // Verweis auf die globale Instanz des Config Managers
        public static ConfigurationManager ConfigurationManager { get; set; }

        // Verweis auf die aktuelle Instanz des S3 Verbindung
        public static S3_Connector s3_Connector { get; set; }

        public static string TranslateBackupTypeToString(BackupEntityType type)
        {
            switch (type)
            {
                case BackupEntityType.email:
                    return "e-mail";
                case BackupEntityType.lexware:
                    return "lexware";
                case BackupEntityType.office:
                    return "office";
                default:
                    // Any other type yields null, which string concatenation in the key builders
                    // turns into an empty first segment.
                    return null;
            }
        }

        public static string GenerateBackupTargetKey(BackupEntityType type, string jobName)
        {
            return TranslateBackupTypeToString(type) + "/" + jobName.Replace(" ", "-") + "/" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm") + "_" + jobName.Replace(" ", "-") + ".zip";
        }

        public static string ConvertByteToString(long size)
        {
            string[] types = { "Bytes", "KB", "MB", "GB", "TB", "PB", "EB" };                        

            if (size == 0)
            {
                return "0 Bytes";
            }

            // power is the largest exponent of 1024 that does not exceed size. Example: 1536 gives
            // power 1 and 1.5, printed as "1.5 KB", while 1023 stays "1023 Bytes". Positive long
            // values reach at most power 6, the EB entry.
            int power = (int)Math.Floor(Math.Log(size, 1024));
            double convertedValue = size / Math.Pow(1024, power);

            return $"{convertedValue:0.#} {types[power]}";
        }
    }
}
