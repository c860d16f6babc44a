/*
 * Gives the sync code one entry point that returns a string id for an item, with the creation path
 * chosen by the handler's connection type.
 */
namespace App
{
    using System.Net.Http;
    using System.Web;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    using HtmlAgilityPack;

    using Talnelia;
    using WelvaVia.Logging;
    using Talnelia._360Sync;
    using static Talnelia._360Sync.WindowsSync.FileSync;
    using Microsoft.Win32;
    using System.Transactions;
    using System.Windows.Forms;
    using System.Runtime.ExceptionServices;
    using WelvaVia;

    internal abstract partial class AttachmentHandlerBase : PathNormalizerBase, IIntegrationSource
    {
        public string ReadPage(string destination, string itemId, FileSyncInfo syncInfo, FileEntry4 entry, bool force = false)
        {
            // The connection type is cast to int and compared in turn with three configured
            // values, and the first match picks the path.
            var connectionType = (int)HandlerConnectionTypeReader.Invoke(this);
            


            // Only the third branch uses destination; it passes BuildEntry's id through
            // ServiceHolder077 before returning it.
            if (connectionType == FeatureFlags.Get(14308))
                return FileMetadata2IdReader.Apply(ResolveItem(itemId, syncInfo, entry));
            else if (connectionType == FeatureFlags.Get(14312))
                return FileMetadata2IdReader.Apply(ResolveItemWithDefaults(itemId, entry, syncInfo));
            else if (connectionType == FeatureFlags.Get(14316))
                return ServiceHolder077.Apply(FileMetadata2IdReader.Apply(BuildEntry(CurrentForgeSheetsReader.Invoke(this), destination, itemId, entry)));
            else
            {
                // Any other type goes through BuildDefaultEntry on the current folder, and its
                // version number, not an id, is formatted as the result.
                var score = VersionNumberReader.Apply(BuildDefaultEntry(CurrentForgeFolderReader.Invoke(this), destination, itemId, entry));
                return NumberFormatter.Invoke(ref score);
            }
        }
    }
}
