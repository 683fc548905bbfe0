/*
 * Kind of data a job backs up; it picks the first folder of the S3 key.
 */
namespace lg_backup
{
    public enum BackupEntityType
    {
        email,
        lexware,
        office
    }
}
