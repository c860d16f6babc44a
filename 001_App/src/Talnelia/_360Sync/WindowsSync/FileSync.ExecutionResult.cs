namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync
    {
        /// <summary>
        /// The outcome of a file sync run, sent to the cloud syncer.
        /// </summary>
        public class ExecutionResult
        {
        }
    }
}
