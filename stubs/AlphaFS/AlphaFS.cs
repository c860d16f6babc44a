// Stand-in for AlphaFS (Alphaleonis.Win32.Filesystem), whose Win32 calls fail under Mono: each
// member hands the work on to System.IO.
using System;

namespace Alphaleonis.Win32.Filesystem
{
    public enum CopyMoveProgressCallbackReason { }
    public enum CopyMoveProgressResult { }

    [Flags]
    public enum CopyOptions { None = 0, FailIfExists = 1 }

    public static class Directory
    {
        public static bool Exists(string path) => System.IO.Directory.Exists(path);
        public static System.IO.DirectoryInfo CreateDirectory(string path) => System.IO.Directory.CreateDirectory(path);
    }

    public static class File
    {
        /// <summary>Like Win32 CopyFileEx: an existing destination is replaced unless FailIfExists is given.</summary>
        public static void Copy(string sourceFileName, string destinationFileName, CopyOptions copyOptions) =>
            System.IO.File.Copy(sourceFileName, destinationFileName, !copyOptions.HasFlag(CopyOptions.FailIfExists));
    }

    public abstract class FileSystemInfo
    {
        internal readonly System.IO.FileSystemInfo Info;
        internal FileSystemInfo(System.IO.FileSystemInfo info) { Info = info; }

        public DateTime LastWriteTime => Info.LastWriteTime;
        public DateTime LastWriteTimeUtc => Info.LastWriteTimeUtc;
        public string Extension => Info.Extension;
        public bool Exists => Info.Exists;
    }

    public class FileInfo : FileSystemInfo
    {
        public FileInfo(string fileName) : base(new System.IO.FileInfo(fileName)) { }

        public long Length => ((System.IO.FileInfo)Info).Length;
    }

    public static class Path
    {
        public static string Combine(params string[] paths) => System.IO.Path.Combine(paths);
        public static string GetDirectoryName(string path) => System.IO.Path.GetDirectoryName(path);
        public static string GetFileName(string path) => System.IO.Path.GetFileName(path);
    }
}
