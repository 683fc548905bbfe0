using System.Text.Json.Serialization;

namespace lg_backup
{
    /// <summary>
    /// All setters are private; after construction only ToggleEnabled and SetLastRun change state.
    /// </summary>
    public class BackupJob
    {
        /// <summary>
        /// Der vollständige Name des Jobs
        /// </summary>
        public string name { get; private set; }

        /// <summary>
        /// Gibt an, ob der Job ausgeführt werden soll
        /// </summary>
        public bool enabled { get; private set; }

        /// <summary>
        /// Die Beschreibung des Jobs -> Optional
        /// </summary>
        public string description { get; private set; }

        /// <summary>
        /// Die Quelle der zu sichernden Datei bzw. des Ordners
        /// </summary>
        public string source { get; private set; }
        
        /// <summary>
        /// Das Zielverzeichnis für die Sicherung
        /// </summary>
        public string destination { get; private set; }

        /// <summary>
        /// Die durchzuführenden Sicherungszeitpunkte
        /// </summary>
        public BackupTimes cron { get; private set; }

        /// <summary>
        /// Die zu sichernde Entität
        /// </summary>
        public BackupEntityType backupEntityType { get; private set; }

        /// <summary>
        /// Der Zeitpukt der letzten Ausführung
        /// </summary>
        public DateTime lastRun { get; private set; }

        [JsonIgnore]
        public string lastRunString
        {
            get
            {
                // Display text for the job grid, in local short date and time format.
                return lastRun.ToShortDateString() + " " + lastRun.ToShortTimeString();
            }
        }

        [JsonIgnore]
        public string enabledString
        {
            get
            {
                return enabled ? "Aktiv" : "Deaktiviert";
            }
        }

        /// <summary>
        /// lastRun is taken as given; DateTime.MinValue makes a Daily or Weekly job due at the next
        /// start.
        /// </summary>
        public BackupJob(string name, bool enabled, string description, string source, string destination, BackupTimes cron, BackupEntityType backupEntityType, DateTime lastRun)
        {
            this.name = name;
            this.description = description;
            this.source = source;
            this.destination = destination;
            this.cron = cron;
            this.backupEntityType = backupEntityType;
            this.lastRun = lastRun;
            this.enabled = enabled;
        }

        public void ToggleEnabled()
        {
            // This changes only memory; the flipped state is saved when the window closes.
            this.enabled = !enabled;

            string enableDisabled = enabled ? "Aktiviert" : "Deaktiviert";

            Console.WriteLine("Job " + name + " " + enableDisabled);
        }

        public void SetLastRun()
        {
            // Local time, matching the local-date comparison in the schedule check.
            lastRun = DateTime.Now;
        }
    }
}
