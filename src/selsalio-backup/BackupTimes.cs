/*
 * When a job runs; at start Autostart jobs run but Manuell jobs do not.
 */
namespace lg_backup
{
    public enum BackupTimes
    {
        Autostart,
        Daily,
        Weekly,
        Manuell
    }
}
