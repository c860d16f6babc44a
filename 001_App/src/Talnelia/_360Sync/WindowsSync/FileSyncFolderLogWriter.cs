/*
 * Builds a tree of folder logs during a sync. Each writer owns one FileSyncFolderLog. LogFile
 * appends a file entry and returns a file writer that shares this folder's progress callback and
 * can delete its own entry. LogFolder appends a child folder and returns a child writer. Disposing
 * a folder writer marks it Completed, unless a status was already set, and then calls its
 * completion callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Talnelia._360Sync.WindowsSync
{
    public class FileSyncFolderLogWriter : IDisposable
    {
        private readonly FileSyncFolderLog _folderLog;
        private readonly Action _notifyItemComplete;
        private readonly Action _notifyProgressUpdate;

        public FileSyncFolderLogWriter(FileSyncFolderLog folderLog, Action onComplete, Action onUpdate)
        {
            _folderLog = folderLog;
            _notifyItemComplete = onComplete;
            _notifyProgressUpdate = onUpdate;
        }

        public void UpdateFolder(Action<FileSyncFolderLog> updater)
        {
            updater(_folderLog);
            _notifyProgressUpdate();
        }

        public IEnumerable<FileSyncFolderLog> GetSubFolders()
        {
            // SubFolders can be null until LogFolder adds the first child. In that case an empty
            // sequence is returned instead.
            return _folderLog.SubFolders ?? Enumerable.Empty<FileSyncFolderLog>();
        }

        public void MarkTerminalStatus(FileSyncFolderTerminalStatus status)
        {
            // The first status wins. The Completed status from Dispose does not replace an earlier
            // status, but progress is still reported.
            if (_folderLog.TerminalStatus == null)
                _folderLog.TerminalStatus = status;
            _notifyProgressUpdate();
        }

        public void IgnoreOnResync(bool ignoreOnResync)
        {
            // Once the flag is true it stays true, so passing false never clears it.
            if (!_folderLog.IgnoreOnResync)
                _folderLog.IgnoreOnResync = ignoreOnResync;

            _notifyProgressUpdate();
        }

        public void Dispose()
        {
            MarkTerminalStatus(FileSyncFolderTerminalStatus.Completed);
            _notifyItemComplete();
        }

        public FileSyncFileLogWriter LogFile(string name, long dataSynced = 0, string originalName = null)
        {
            var fileLog = new FileSyncFileLog
            {
                Name = name,
                DataSynced = dataSynced,
                OriginalName = originalName
            };
            // Unlike SubFolders in LogFolder, Files gets no null check here, so the folder log
            // must already hold a list.
            _folderLog.Files.Add(fileLog);

            // When Remove is called on the returned writer, it deletes this exact entry from this
            // folder's Files.
            return new FileSyncFileLogWriter(fileLog, _notifyProgressUpdate, () =>
            {
                var wasRemoved =_folderLog.Files.Remove(fileLog);
            });            
        }

        public FileSyncFolderLogWriter LogFolder(string name)
        {
            var folderLog = new FileSyncFolderLog
            {
                Name = name,
                Files = new List<FileSyncFileLog>(),
                SubFolders = new List<FileSyncFolderLog>()
            };
            if(_folderLog.SubFolders == null)
            {
                _folderLog.SubFolders = new List<FileSyncFolderLog>();
            }
            _folderLog.SubFolders.Add(folderLog);
            _notifyProgressUpdate();

            // The child's completion callback only reports progress, so disposing a subfolder
            // never runs this folder's own completion callback.
            return new FileSyncFolderLogWriter(folderLog, () => _notifyProgressUpdate(), _notifyProgressUpdate);
        }
    }
}
