/*
 * Carries a task id, a name and a progress value for a backup report.
 */
namespace Service.GoogleBuffTransfer.Model
{
    public class BackupProgressEventArgs
    {
        public string TaskId { get; set; }
        public double progress { get; set; }
        public string Name { get; set; }
    }
}
