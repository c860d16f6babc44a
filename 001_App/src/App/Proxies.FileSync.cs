using System.IO;
using Talnelia._360Sync.WindowsSync;

namespace App
{
    /// <summary>Source of a synced folder.</summary>
    internal sealed class ItemRef2
    {
        internal static IIntegrationSource Invoke(FileSync.FolderInfo folder) => folder.Source;
        internal static IIntegrationSource GetHandler(FileSync.FolderInfo folder) => folder.Source;
    }

    /// <summary>The sync index kept for a folder of a mapping.</summary>
    internal sealed class SyncIndexLoader
    {
        internal static SyncIndex Call(FileSync owner, string folder, string name, bool refresh, bool isTarget) => owner.LoadSyncIndex(Path.Combine(folder, name));
    }
}
