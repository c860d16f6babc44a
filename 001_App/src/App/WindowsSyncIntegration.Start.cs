using System.IO;

namespace App
{
    internal sealed partial class WindowsSyncIntegration
    {
        /// <summary>
        /// A local path needs no download: it is there when the file or folder exists.
        /// </summary>
        private bool SourceHasBeenDownloaded(string path)
        {
            return File.Exists(path) || Directory.Exists(path);
        }

        /// <summary>
        /// Starts a folder's sync: clears the download of the last one and records which side this
        /// endpoint is.
        /// </summary>
        private void ResetState(bool isSource)
        {
            DownloadFile_ToCleanup = null;
            IsSource = isSource;
        }
    }
}
