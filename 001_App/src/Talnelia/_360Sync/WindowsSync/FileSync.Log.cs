/*
 * Records a sync run as a JSON file by building one in-memory FileSyncLog and rewriting the whole
 * file as it changes. The run-level writer creates the log and the file path, then hands out one
 * writer per mapping, and each mapping writer hands out folder writers. Every child writer changes
 * the shared log objects directly and then calls back into the run writer's OnUpdate, which
 * decides whether to rewrite the file now. Folder writers must be completed in reverse order of
 * creation, because open folders are kept on a stack. Disposing the run writer marks the log
 * complete and always writes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Talnelia._360Sync.Platform;
using WelvaVia.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Talnelia._360Sync.WindowsSync
{
    /// <summary>
    /// Owns the run's FileSyncLog; all mapping and folder writers created from it feed changes back
    /// through OnUpdate.
    /// </summary>
    public class FileSyncLogWriter : IDisposable
    {
        private readonly FileSyncLog _log;
        private readonly string _logPath;
        private readonly Random _random;
        /// <summary>
        /// Time of the last file write, shifted by a random few seconds after throttled writes;
        /// OnUpdate compares against it.
        /// </summary>
        private DateTime _lastWrote;
        private readonly Logger _logger;

        /// <summary>
        /// Builds the empty log and writes it once, so the file exists from the start; any failure
        /// here is only logged.
        /// </summary>
        public FileSyncLogWriter(string configFileName, bool isPublishModel, bool isIssueManagement, Logger log)
        {
            _logger = log ?? new Logger();
            _logger.Write($"Starting FileSyncLog... {configFileName}");
            _random = new Random();
            try
            {
                _log = new FileSyncLog
                {
                    Mappings = new List<FileSyncMappingLog>(),
                    IsComplete = false,
                    IsPublishModel = isPublishModel,
                    IsIssueManagement = isIssueManagement,
                    StartTime = DateTime.UtcNow,
                };

                // The folder is relative to the working directory, e.g. "sync.config" gives
                // logs\sync.
                var folder = string.Concat("logs\\", Path.GetFileNameWithoutExtension(configFileName));
                _logger.Write($"Log folder: {folder}");

                if (!Directory.Exists(folder))
                {
                    _logger.Write($"Directory doesn't exists: {folder}");
                    Directory.CreateDirectory(folder);
                    _logger.Write("Directory created.");
                }

                // Program.ExecutionId in the name gives each run its own file in the shared
                // per-config folder.
                _logPath = string.Concat(folder, "\\log file ", Program.ExecutionId, ".json");
                _lastWrote = DateTime.UtcNow;
                WriteLog();
            }
            catch (Exception ex)
            {
                _logger.Write($"Error starting FileSyncLog: {ex}");
            }
        }

        /// <summary>
        /// Sets IsComplete and EndTime and writes without the OnUpdate throttle, so the final state
        /// always reaches the file.
        /// </summary>
        public void Dispose()
        {
            _logger.Write("Finishing FileSyncLog...");
            _log.IsComplete = true;
            _log.EndTime = DateTime.UtcNow;
            WriteLog();
            _logger.Write("Finished FileSyncLog.");
        }

        /// <summary>
        /// The new entry starts with no terminal status, which holds back early writes in OnUpdate
        /// until a mapping writer marks it.
        /// </summary>
        public FileSyncMappingLogWriter LogMapping(string id, string name)
        {
            _logger.Write($"Start mapping log: {name}");
            var mappingLog = new FileSyncMappingLog();
            mappingLog.Id = id;
            mappingLog.Name = name;
            mappingLog.RootFolders = new List<FileSyncFolderLog>();
            mappingLog.TerminalStatus = null;
            _log.Mappings.Add(mappingLog);
            _logger.Write("End mapping log.");
            OnUpdate();
            // The returned writer shares the mapping object and this OnUpdate, so its changes
            // appear in the next write.
            return new FileSyncMappingLogWriter(mappingLog, OnUpdate, _logger);
        }

        /// <summary>
        /// Throttles writes: within the window it writes only when every mapping is Completed,
        /// including when the list is empty.
        /// </summary>
        private void OnUpdate()
        {
            if (DateTime.UtcNow.AddSeconds(-30) < _lastWrote)
            {
                // A null list or any mapping not yet Completed (null status included) skips this
                // write.
                if (_log.Mappings?.Any(x => x.TerminalStatus != FileSyncMappingTerminalStatus.Completed) != false)
                    return;
            }

            WriteLog();
            // Random.Next(-5, 5) returns -5 to 4, so the next throttled write comes 25 to 34
            // seconds later; e.g. -3 means 27 seconds.
            _lastWrote = DateTime.UtcNow.AddSeconds(_random.Next(-5, 5));
        }

        private void WriteLog()
        {
            _logger.Write("Start writing log...");

            // Only root folders' NumFiles are summed, so nested folders count only through their
            // roots' values.
            _log.TotalFiles = _log.Mappings == null ? 0 : _log.Mappings.SelectMany(x => x.RootFolders ?? Enumerable.Empty<FileSyncFolderLog>()).Sum(x => x.NumFiles);

            _logger.Write($"Writing sync log to file: {_logPath}");

            // Each write replaces the whole file with the full snake_case, indented record. As at
            // the start, a failed write is only logged, so the run goes on without its log file.
            try
            {
                File.WriteAllText(
                    _logPath,
                    JsonConvert.SerializeObject(
                        _log,
                        new JsonSerializerSettings
                        {
                            ContractResolver = new DefaultContractResolver
                            {
                                NamingStrategy = new SnakeCaseNamingStrategy(),
                            },
                            Formatting = Formatting.Indented,
                        }));
            }
            catch (Exception ex)
            {
                _logger.Write($"Error writing FileSyncLog: {ex}");
            }

            _logger.Write("End writing log.");
        }
    }

    /// <summary>
    /// Writes into one mapping's entry; its Dispose marks the mapping Completed.
    /// </summary>
    public class FileSyncMappingLogWriter : IDisposable
    {
        private readonly FileSyncMappingLog _mappingLog;
        /// <summary>
        /// Folders opened by LogFolder and not yet completed; the top is the parent of the next
        /// folder.
        /// </summary>
        private readonly Stack<FileSyncFolderLog> _parents;
        private readonly Action _onUpdate;
        private Logger _logger;

        public FileSyncMappingLogWriter(FileSyncMappingLog mappingLog, Action onUpdate, Logger log)
        {
            _logger = log ?? new Logger();
            _logger.Write("Starting FileSyncMappingLog...");
            _mappingLog = mappingLog;
            _onUpdate = onUpdate;
            _parents = new Stack<FileSyncFolderLog>();
        }

        public void MarkTerminalStatus(FileSyncMappingTerminalStatus status)
        {
            _logger.Write("MarkTerminalStatus...");
            var terminalStatus = _mappingLog.TerminalStatus;
            // Only an unset, Completed or NotCompleted status is replaced; any other status, once
            // set, stays.
            if (!terminalStatus.HasValue || terminalStatus == FileSyncMappingTerminalStatus.Completed || terminalStatus == FileSyncMappingTerminalStatus.NotCompleted)
            {
                _mappingLog.TerminalStatus = status;
            }
            _onUpdate();
            _logger.Write("End of MarkTerminalStatus.");
        }

        /// <summary>
        /// Once true the flag never goes back to false; a false argument only matters while it is
        /// still false.
        /// </summary>
        public void IgnoreOnResync(bool ignoreOnResync)
        {
            if (!_mappingLog.IgnoreOnResync)
            {
                _mappingLog.IgnoreOnResync = ignoreOnResync;
            }
            _onUpdate();
        }

        public void MarkTerminalBimStatus(FileSyncMappingTerminalStatus status, bool isSuccess, string message)
        {
            _logger.Write("MarkTerminalBimStatus...");
            var terminalStatus = _mappingLog.TerminalStatus;
            if (!terminalStatus.HasValue || terminalStatus == FileSyncMappingTerminalStatus.Completed || terminalStatus == FileSyncMappingTerminalStatus.NotCompleted)
            {
                _mappingLog.TerminalStatus = status;
            }
            // Unlike the status, these two fields are overwritten on every call.
            _mappingLog.PublishModelSuccess = isSuccess;
            _mappingLog.PublishModelMessage = message;
            _onUpdate();
            _logger.Write("End of MarkTerminalBimStatus...");
        }

        public void IssueManagementCount(int count)
        {
            _mappingLog.IssueManagementCount = count;
            _onUpdate();
        }

        /// <summary>
        /// Completed goes through MarkTerminalStatus, so a stronger status already set is kept.
        /// </summary>
        public void Dispose()
        {
            _logger.Write("Starting FileSyncMappingLog...");
            MarkTerminalStatus(FileSyncMappingTerminalStatus.Completed);
            _onUpdate();
            _logger.Write("Finished FileSyncMappingLog.");
        }

        /// <summary>
        /// Nests the new folder under the innermost open folder, or adds it as a root folder when
        /// none is open.
        /// </summary>
        public FileSyncFolderLogWriter LogFolder(string name)
        {
            _logger.Write($"Starting LogFolder {name}");
            var folderLog = new FileSyncFolderLog();
            folderLog.Name = name;
            folderLog.Files = new List<FileSyncFileLog>();
            folderLog.SubFolders = new List<FileSyncFolderLog>();

            if (_parents.Count == 0)
            {
                if (_mappingLog.RootFolders == null)
                {
                    _mappingLog.RootFolders = new List<FileSyncFolderLog>();
                }
                _mappingLog.RootFolders.Add(folderLog);
            }
            else
            {
                _parents.Peek().SubFolders.Add(folderLog);
            }

            // The folder stays open until its writer calls CompleteFolder.
            _parents.Push(folderLog);
            _onUpdate();
            // CompleteFolder is passed so the folder writer can close it; closing pops the stack
            // top, so folders must close innermost first.
            return new FileSyncFolderLogWriter(folderLog, CompleteFolder, _onUpdate);
        }

        /// <summary>
        /// Pops whatever folder is on top, not a given one; calling it with an empty stack throws
        /// InvalidOperationException.
        /// </summary>
        void CompleteFolder()
        {
            var folderLog = _parents.Pop();
            _onUpdate();
        }
    }
}
