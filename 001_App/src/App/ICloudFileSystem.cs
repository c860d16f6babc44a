/*
 * Declares what file synchronization needs from a remote item store: connecting, renaming paths,
 * syncing entries, looking up or creating items, checking permissions, recording revisions and
 * building version records, keyed by numeric item, file and revision ids.
 */
using System;
using static Talnelia._360Sync.WindowsSync.FileSync;

namespace App
{
	internal interface ICloudFileSystem
	{
		void Connect();

		void RenamePaths(Func<string, string> renamer);

		bool TrySyncItem(bool force, FileEntry4 source, FileEntry4 target);

		/// <summary>
		/// A caller that omits revisionId passes 0L.
		/// </summary>
		FolderItem GetRfiItem(long itemId, long revisionId = 0L);

		FolderItem GetOrCreateRfiItem(long parentId, string name);

		bool HasItem(long fileId);

		bool IsItemReadOnly(long itemId);

		bool CanAttachFile(long itemId, string fileName);

		bool CanDeleteFile(long fileId, string fileName);

		void UpdateItemRevision(string path, long itemId, long fileId, long revisionId);

		FolderItem GetItemDetails(long itemId);

		FileVersion2 BuildFileEntry(string path, long itemId, FileEntry4 entry, FileSyncInfo syncInfo);

		FileVersion2 GetItemRecord(long fileId);

		void Disconnect();
	}
}
