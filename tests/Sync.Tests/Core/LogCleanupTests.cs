using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Talnelia._360Sync.Platform;
using Xunit;

// Tests here change the process's current folder and shared settings: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Sync.Tests.Core
{
    /// <summary>
    /// The cleanup of published configurations and logs that a run does at its start, in a folder
    /// of its own per test.
    /// </summary>
    public class LogCleanupTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "core-cleanup-" + Guid.NewGuid().ToString("N"));
        private readonly string previousFolder = Environment.CurrentDirectory;

        public LogCleanupTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "Published", "Tower A"));
            Directory.CreateDirectory(Path.Combine(folder, "Logs", "Archive"));
            Environment.CurrentDirectory = folder;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = previousFolder;
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// A file written the given number of days ago; here a file's creation time follows its
        /// write time.
        /// </summary>
        private string File(string path, int daysOld)
        {
            string fullPath = Path.Combine(folder, path);
            System.IO.File.WriteAllText(fullPath, path);
            System.IO.File.SetLastWriteTimeUtc(fullPath, DateTime.UtcNow.AddDays(-daysOld));
            System.IO.File.SetCreationTimeUtc(fullPath, DateTime.UtcNow.AddDays(-daysOld));
            return fullPath;
        }

        private static string DeleteStaleFiles(int daysToKeep, bool listOnly) =>
            (string)typeof(Program).GetMethod("DeleteStaleFiles", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { daysToKeep, listOnly, null });

        [Fact]
        public void OnlyFilesPastTheirAgeAreRemoved()
        {
            string oldConfig = File(Path.Combine("Published", "Tower A", "config.json"), 10);
            string newConfig = File(Path.Combine("Published", "recent.json"), 1);
            string oldLog = File(Path.Combine("Logs", "sync.log"), 9);
            string newLog = File(Path.Combine("Logs", "today.log"), 0);
            // Logs is cleaned at its top level only.
            string archivedLog = File(Path.Combine("Logs", "Archive", "old.log"), 30);

            string deleted = DeleteStaleFiles(7, false);

            Assert.Equal(new[] { oldConfig, oldLog }.OrderBy(p => p), deleted.Split(new[] { Environment.NewLine }, StringSplitOptions.None).OrderBy(p => p));
            Assert.False(System.IO.File.Exists(oldConfig));
            Assert.False(System.IO.File.Exists(oldLog));
            Assert.True(new[] { newConfig, newLog, archivedLog }.All(System.IO.File.Exists));
        }

        [Fact]
        public void ListingOnlyKeepsTheStaleFiles()
        {
            string oldLog = File(Path.Combine("Logs", "sync.log"), 9);

            Assert.Equal(oldLog, DeleteStaleFiles(7, true));
            Assert.True(System.IO.File.Exists(oldLog));
            Assert.Equal("", DeleteStaleFiles(30, false));
        }
    }
}
