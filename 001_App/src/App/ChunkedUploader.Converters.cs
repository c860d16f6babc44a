using System;
using System.IO;
using Newtonsoft.Json.Linq;

namespace App
{
    internal sealed partial class ChunkedUploader : TransferHandlerBase
    {
        /// <summary>
        /// Turns the JSON entries of a listing into the two record shapes the mapping helpers
        /// accept; the delegates are made once and kept in the static fields.
        /// </summary>
        internal sealed class Converters
        {
            public static readonly Converters Instance = new Converters();

            public static Func<JObject, FileMetadata3> SummaryConverter;

            public static Func<JObject, FolderItem3> ItemFactory;

            public static Func<FolderItem3, bool> IsFailurePredicate;

            internal FolderRecord2 ToPage(JObject json) => json.ToObject<FolderRecord2>();

            internal FolderItem3 ToItem(JObject json) => json.ToObject<FolderItem3>();

            internal FolderItem3 ToRecord(JObject json) => ToItem(json);

            internal FileMetadata3 ToSummary(JObject json) => json.ToObject<FileMetadata3>();

            /// <summary>
            /// Keeps the folder entries of a listing (the ProjectHub kind, as ParseConnection does).
            /// </summary>
            internal bool IsErrorItem(FolderItem3 item) => item.Type == alleBex.Trimble.Dto.ConnectionType.ProjectHub;

            /// <summary>
            /// Keeps the file entries of a listing: every kind but the folder one.
            /// </summary>
            internal bool IsWarningItem(FolderItem3 item) => !IsErrorItem(item);
        }

        /// <summary>
        /// Writes the text of a downloaded document to the destination file, replacing it; no text
        /// gives an empty file.
        /// </summary>
        private static void SaveContent(string destination, string content) => File.WriteAllText(destination, content ?? string.Empty);
    }
}
