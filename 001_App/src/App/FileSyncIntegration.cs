/*
 * Connects file sync to a remote item service through a ServiceClient2 connection and answers the
 * IIntegrationSource contract, with name handling inherited from PathNormalizerBase. TryConnect
 * has to run first: it stores the connection, and every method that talks to the service reads it
 * back through FileSyncIntegrationConnectionReader. Listed remote items become FileEntry4 values
 * through ToFileEntry. UploadFile2 records a local path as the cleanup path, sends that file with
 * UpdateItem and returns the same path, and Cleanup later removes it. Many boolean and size
 * answers come from FeatureFlags lookups and do not depend on the arguments.
 */
using System;
using System.Linq;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync;
using WelvaVia.Logging;

namespace App
{
	internal sealed class FileSyncIntegration : PathNormalizerBase, IIntegrationSource
	{
		/// <summary>
		/// Set by TryConnect, and null when no connection with the requested name is found.
		/// </summary>
		private ServiceClient2 connection;

		private Logger logger;

		/// <summary>
		/// Local file that UploadFile2 sends and returns, and that Cleanup hands to
		/// FileSync.RemoveFile.
		/// </summary>
		private string downloadFileToCleanup;

		private string[] additionalFilesToCleanup;

		internal ServiceClient2 Connection
		{
			get
			{
				return connection;
			}
			set
			{
				connection = value;
			}
		}

		public string IntegrationName => RequirementConverter.Call((IntegrationExtensions.Requirements)FeatureFlags.Get(12408));
		public Type ConnectionType2 => TypeResolver2.Call(Cf2848TypeHandle.GetTypeHandle());
		public IntegrationExtensions.Requirements Requirements => (IntegrationExtensions.Requirements)FeatureFlags.Get(12412);

		public string[] RequiredFiles => Array.Empty<string>();
		public bool IsConnected => FeatureFlags.Get(12416) != 0;

		public Logger Log
		{
			get { return logger; }
			set { logger = value; }
		}

		public string DownloadFile_ToCleanup
		{
			get { return downloadFileToCleanup; }
			set { downloadFileToCleanup = value; }
		}

		public string[] UnsupportedFileExtensions => Array.Empty<string>();

		public string[] AdditionalFiles_ToCleanup
		{
			get { return additionalFilesToCleanup; }
			set { additionalFilesToCleanup = value; }
		}

		/// <summary>
		/// The flag is cast to uint before it widens to long?, so the value is never negative and
		/// never null.
		/// </summary>
		public long? UnsupportedFileSize => (uint)FeatureFlags.Get(12424);

		public long? MinFileSize
		{
			get
			{
				// Starts as null and is passed by ref to NullableLongResetter, and whatever that
				// leaves is returned.
				long? result = null;
				NullableLongResetter.ResetNullableLong(ref result);
				return result;
			}
		}

		public bool IsSupportedPath(string path)
		{
			return FeatureFlags.Get(12428) != 0;
		}

		public void SyncFiles(SyncContext context, FileSync.FolderInfo folder,
			FileSync.SyncOptions options, bool flag)
		{
			// The invalid name characters of the folder's destination become the base class's
			// characters to replace only when the context's configuration enables replacement;
			// otherwise the existing set stays.
			if (ConfigFileSyncReplaceUnsupportedCharsReader.Invoke(SyncConfigurationReader.Invoke(context)))
			{
				PathNormalizerBaseCharsToReplaceSetter.Invoke(this, FolderInfoDestinationReader.Invoke(folder).InvalidNameCharacters);
			}
		}

		public string ResolvePath(string name, string parent, bool flag)
		{
			// Creates an item called name under parent with a fixed category from the string table
			// and returns the new item's id.
			string category = StringTable2.Get(65228);
			return FileItemIdReader.Invoke(FileSyncIntegrationConnectionReader.Call(this).CreateItem(name,
				parent, category, FeatureFlags.Get(12432) != 0));
		}

		public void MarkForDeletion(FileEntry4 fileEntry, bool silent = false)
		{
			// Resolves the entry by id and only logs its name when the connection reports it as
			// not authorized; no item is removed here.
			FileEntry entry = FileEntryResolver.Resolve(FileIdReader.Invoke(fileEntry));
			if (!FileSyncIntegrationConnectionReader.Call(this).IsAuthorized(ShareFileEntryIdReader.Invoke(entry)))
			{
				OneValueErrorLogger.Invoke(LoggerAccessor.Call(this), StringTable2.Get(65279), FileEntryNameReader.Invoke(entry));
			}
		}

		public void DeleteFile2(string path, bool silent = false)
		{
			// Only checks that the path exists and logs it when it does not.
			if (!FileSyncIntegrationConnectionReader.Call(this).ItemExists(path))
			{
				OneValueErrorLogger.Invoke(LoggerAccessor.Call(this), StringTable2.Get(65366),
					path);
			}
		}

		/// <summary>
		/// Whether the item with this id exists on the service.
		/// </summary>
		public bool FileExists(string path, bool recursive = false, bool silent = false)
		{
			return FileSyncIntegrationConnectionReader.Call(this).ItemExists(path);
		}

		public void Cleanup()
		{
			// The stored file is removed first, and then the cleanup path is overwritten with
			// DefaultPath.Callback.
			FileSync.RemoveFile(FileSyncIntegrationDownloadFileToCleanupReader.Call(this), FeatureFlags.Get(12436) != 0);
			CleanupPathWriter.Call(this, DefaultPath.Callback);
		}

		public bool HasChanges()
		{
			return FeatureFlags.Get(12440) != 0;
		}

		public FileEntry4[] GetFileItems(string path, ConfigFileSyncMapping mapping,
			bool recursive = false, bool silent = false)
		{
			// Uses only path; mapping, recursive and silent are ignored. Each private item goes
			// through ToFileEntry, and no items give an empty array.
			return (from c in FileSyncIntegrationConnectionReader.Call(this).GetPrivateItems(path)
					select ToFileEntry(c)).ToArray();
		}

		public string ReadFileText(string path, bool recursive = false, bool silent = false)
		{
			// Returns the item's name after NormalizeName, and the other arguments are not used.
			FileItem item = FileSyncIntegrationConnectionReader.Call(this).GetItem(path, FeatureFlags.Get(12448) != 0);
			return NormalizeName(FileItemNameReader.Invoke(item));
		}

		public string DownloadFile2(string path, string destination, bool recursive = false, bool silent = false)
		{
			// The destination is not used; the result is the item's normalized name, as in
			// ReadFileText.
			FileItem item = FileSyncIntegrationConnectionReader.Call(this).GetItem(path, FeatureFlags.Get(12452) != 0);
			return NormalizeName(FileItemNameReader.Invoke(item));
		}

		public string[] ListFileNames(string path, string destination, bool recursive = false, bool silent = false)
		{
			// Yields the id of each shared item under path, not its display name.
			return (from c in FileSyncIntegrationConnectionReader.Call(this).GetSharedItems(path)
					select ShareFileEntryIdReader.Invoke(c)).ToArray();
		}

		public bool IsFolderItem(FileEntry4 fileEntry)
		{
			return FeatureFlags.Get(12456) != 0;
		}

		public bool IsSupportedExtension(string path)
		{
			return FeatureFlags.Get(12460) != 0;
		}

		public bool TryConnect(IIntegrationConnection[] connections, string destination, string path,
			string projectName, bool flag, string connectionName, string[] extensions,
			string rootId = null)
		{
			// Only connectionName selects the connection; destination, path, projectName,
			// extensions and rootId are not used. A missing connection is logged with
			// IntegrationName before the flag result is returned.
			FileSyncIntegrationConnectionSetter.Call(this, IntegrationExtensions.GetConnection<ServiceClient2>(connections, connectionName, null));
			if (FileSyncIntegrationConnectionReader.Call(this) == null)
			{
				ErrorReporter.Invoke(LoggerAccessor.Call(this),
					StringTable2.Get(63524), IntegrationName);
				return FeatureFlags.Get(12464) != 0;
			}

			return FeatureFlags.Get(12468) != 0;
		}

		public void RefreshFolder(string path, bool silent = false)
		{
		}

		public string EncodeName(string name)
		{
			return name;
		}

		public bool ShouldSkipItem(bool flag, FileEntry4 source, FileEntry4 target)
		{
			// When flag is true, the entry resolved from the source's id is deleted before the
			// answer is returned.
			if (flag)
			{
				EntryDeleter.Invoke(FileEntryResolver.Resolve(FileIdReader.Invoke(source)));
				return FeatureFlags.Get(12472) != 0;
			}
			return FeatureFlags.Get(12476) != 0;
		}

		public bool IsValidName(string name)
		{
			return FeatureFlags.Get(12480) != 0;
		}

		public string BuildDestinationPath(string sourcePath, string targetPath, FileSync.FileSyncInfo info,
			FileEntry4 entry, bool silent = false)
		{
			// AddItemIfMissing calls OnItemAdded when it creates the item, and the result is that
			// item's id.
			return ShareFileEntryIdReader.Invoke(FileSyncIntegrationConnectionReader.Call(this).AddItemIfMissing(targetPath, sourcePath, OnItemAdded));
		}

		/// <summary>
		/// These return null rather than an empty array, so callers must handle null.
		/// </summary>
		public ChildItem[] GetEntries(string destination)
		{
			return null;
		}

		public ChildItem[] GetAllEntries(string rootId = null)
		{
			return null;
		}

		public string GetFolderPath(string destination = null)
		{
			return null;
		}

		public void RemoveFile(string destination)
		{
		}

		public string UploadFile2(FileEntry4 fileEntry, string localPath, string destination = null, bool silent = false)
		{
			FileEntry entry = FileEntryResolver.Resolve(FileIdReader.Invoke(fileEntry));
			// The local path combined with the entry's file name becomes the cleanup path, which
			// is then uploaded under the entry's id.
			CleanupPathWriter.Call(this, FilePathCombiner.Call(localPath,
				FileEntry4FileNameReader.Invoke(fileEntry)));
			// A failed update is logged and the method returns null instead of the path.
			if (!FileSyncIntegrationConnectionReader.Call(this).UpdateItem(ShareFileEntryIdReader.Invoke(entry),
				FileSyncIntegrationDownloadFileToCleanupReader.Call(this), ActionHolder2.Callback))
			{
				OneValueErrorLogger.Invoke(LoggerAccessor.Call(this), StringTable2.Get(64071), FileEntryNameReader.Invoke(entry));
				return null;
			}

			// Returns the uploaded local file, the same path that Cleanup removes later.
			return FileSyncIntegrationDownloadFileToCleanupReader.Call(this);
		}

		private FileEntry4 ToFileEntry(FileEntry item)
		{
			FileEntry4 fileEntry = new FileEntry4();
			// The name is decoded through DecodeName, and the item's id serves as both
			// SourceFileId and version identifier.
			FileEntry4FileNameSetter.Invoke(fileEntry,
				DecodeName(FileEntryNameReader.Invoke(item)));
			fileEntry.SourceFileId = ShareFileEntryIdReader.Invoke(item);
			FileEntry4VersionIdentifierSetter.Invoke(fileEntry, ShareFileEntryIdReader.Invoke(item));
			FileEntry4SourceSetter.Invoke(fileEntry, item);
			FileSizeSetter.Invoke(fileEntry,
				SizeReader.Invoke(item));
			return fileEntry;
		}

		private void OnItemAdded()
		{
			// Logs a fixed warning with no details about the added item.
			ObjectWarningLogger.Invoke(LoggerAccessor.Call(this),
				StringTable2.Get(65473));
		}
	}
}
