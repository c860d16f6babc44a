/*
 * Tracks the outcome of syncing one file in a FileSyncFileLog and calls the update callback after
 * every change. Disposing the writer marks the file Completed unless Remove was called first or a
 * status was already set.
 */
using System;

namespace Talnelia._360Sync.WindowsSync
{
    public class FileSyncFileLogWriter : IDisposable
    {
        private readonly FileSyncFileLog _fileLog;
        private readonly Action _notifyProgressUpdate;
        private readonly Action _removeFromParent = null;

        private bool _isDeleted;

        public FileSyncFileLogWriter(FileSyncFileLog fileLog, Action onUpdate, Action removeFromParent = null)
        {
            _fileLog = fileLog;
            _notifyProgressUpdate = onUpdate;
            _removeFromParent = removeFromParent;
        }

        public void MarkTerminalStatus(FileSyncFileTerminalStatus status)
        {
            // The first status wins. A later call, including the Completed status set by Dispose,
            // leaves an earlier status as it is but still reports progress.
            if (_fileLog.TerminalStatus == null)
                _fileLog.TerminalStatus = status;
            _notifyProgressUpdate();
        }

        public void Remove()
        {
            // This flag keeps Dispose from marking a file Completed after it has been taken out of
            // its folder.
            _isDeleted = true;
            _removeFromParent?.Invoke();

            _notifyProgressUpdate();
        }

        public void IgnoreOnResync(bool ignoreOnResync)
        {
            if (!_fileLog.IgnoreOnResync)
                _fileLog.IgnoreOnResync = ignoreOnResync;

            _notifyProgressUpdate();
        }

        public void Dispose()
        {
            if (_isDeleted == false)
            {
                MarkTerminalStatus(FileSyncFileTerminalStatus.Completed);
            }
                        
            _notifyProgressUpdate();
        }
    }
}
