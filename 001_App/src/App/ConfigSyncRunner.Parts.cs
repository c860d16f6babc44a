using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace App
{
    // The parts ConfigSyncRunner.cs calls that no first-commit file has: one lock file per tracked
    // process (named by its id) in the working folder.
    internal static partial class ConfigSyncRunner
    {
        /// <summary>
        /// Writes the process's lock file (into the working folder when no folder is given); another
        /// process is waited for and its exit code returned. Without an id nothing is tracked: 0.
        /// </summary>
        private static int TrackProcess(int? processId, int? timeout, string folder)
        {
            if (processId == null)
                return 0;
            string lockFolder = string.IsNullOrEmpty(folder) ? workingFolder : folder;
            Directory.CreateDirectory(lockFolder);
            File.WriteAllText(Path.Combine(lockFolder, processId + LockFileExtension), string.Empty);
            if (processId == currentProcessId)
                return 0;
            using (Process process = Process.GetProcessById(processId.Value))
            {
                process.WaitForExit(timeout ?? -1);
                return process.ExitCode;
            }
        }

        /// <summary>
        /// The ids of the lock files in the working folder (this process's own only with
        /// includeCurrent, only running processes with runningOnly); null while there is no folder.
        /// </summary>
        private static IList<int> GetProcessIds(bool includeCurrent, bool runningOnly)
        {
            if (!Directory.Exists(workingFolder))
                return null;
            return Directory.GetFiles(workingFolder, "*" + LockFileExtension)
                .Select(file => int.Parse(Path.GetFileNameWithoutExtension(file)))
                .Where(id => (includeCurrent || id != currentProcessId) && (!runningOnly || Process.GetProcesses().Any(process => process.Id == id)))
                .ToList();
        }

        /// <summary>
        /// Whether the destination folder holds the file (by name), written no earlier than it.
        /// </summary>
        private static bool IsUpToDate(string sourcePath, string destinationFolder)
        {
            string target = Path.Combine(destinationFolder, Path.GetFileName(sourcePath));
            return File.Exists(target) && File.GetLastWriteTimeUtc(target) >= File.GetLastWriteTimeUtc(sourcePath);
        }

        /// <summary>
        /// No vault sync program is named anywhere in the code, so nothing is started and the id
        /// stays unset (the case RunSync's comment allows for).
        /// </summary>
        private static class VaultSyncLauncher
        {
            internal static void Run(ref int? processId)
            {
            }
        }

        /// <summary>
        /// Hands a staged file on: copies it into the working folder under its own name.
        /// </summary>
        private static class FileUploader
        {
            internal static void Invoke(FileStream staged)
            {
                using (FileStream target = File.Create(Path.Combine(workingFolder, Path.GetFileName(staged.Name))))
                    staged.CopyTo(target);
            }
        }
    }
}
