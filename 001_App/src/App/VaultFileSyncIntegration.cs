/*
 * Connects a sync engine to a Vault repository through a version-specific domain runner, and
 * serves folder lookup, file listing, fetch, create and delete behind the IIntegrationSource
 * members. TryConnect must run first: it stores the connection, version, vault name and runner,
 * may pin work to one file id taken from the arguments, and parses the additional-data string into
 * the released-only flag, the delete mode and the lifecycle-state filter. Later calls turn paths
 * into folder ids through GetFolderId, which accepts either a numeric id or a full path, and reuse
 * folders from a cache keyed by the path string. When a file id is pinned, the listing and filter
 * methods narrow their results to that file and the folder ids gathered for its folder. Remote
 * calls that change data run through Execute, which rewraps any failure as a new exception holding
 * the detailed text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Vault.Abstractions;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.DataSources;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync;
using WelvaVia.Logging;

namespace App
{
	internal sealed partial class VaultFileSyncIntegration : PathNormalizerBase, IIntegrationSource
	{
		/// <summary>
		/// Set from the connection in TryConnect and passed to every runner call, so it is only
		/// meaningful after a connect.
		/// </summary>
		private string vaultName;
		/// <summary>
		/// Filled by SyncFiles. HasChanges invokes every queued action, in the order they were
		/// added, each time it is called.
		/// </summary>
		protected List<Action> pendingActions = new List<Action>();
		/// <summary>
		/// Keyed by the exact string given to GetFolder, so a numeric id and the matching full path
		/// become two separate entries.
		/// </summary>
		private readonly Dictionary<string, VaultFolderDto> folderCache = new Dictionary<string, VaultFolderDto>();

		public Type ConnectionType2
		{
			get { return typeof(VaultConnectionHandle); }
		}

		public IntegrationExtensions.Requirements Requirements
		{
			get { return (IntegrationExtensions.Requirements)ConstantTable.Get(16716); }
		}

		protected object VaultConnection { get; private set; }

		protected VaultDomainRunner Runner { get; private set; }

		protected string VaultVersion { get; private set; }

		protected bool ProcessReleasedOnly { get; private set; }

		protected bool DeleteUnconditionally { get; private set; }

		/// <summary>
		/// Holds the (lifecycle definition id, state name) pair for each selected state. It stays
		/// null when a pinned file id makes TryConnect return before parsing.
		/// </summary>
		protected Tuple<long, string>[] LifecycleStateFilter { get; private set; }

		/// <summary>
		/// Holds the same pairs for every state the vault reports, plus the display text. It is
		/// read only to name a rejected file's state in debug output.
		/// </summary>
		protected Tuple<long, string, string>[] LifecycleStateLookup { get; private set; }

		protected long ProcessFileId { get; private set; }

		protected long[] ProcessFilePathFolderIds { get; private set; }

		public string IntegrationName
		{
			get { return ((IntegrationExtensions.Requirements)ConstantTable.Get(16720)).ToString(); }
		}

		public string[] RequiredFiles
		{
			get { return Array.Empty<string>(); }
		}

		public bool IsConnected
		{
			get { return ConstantTable.Get(16724) != 0; }
		}

		/// <summary>
		/// The steps run in a fixed order: check the connection, apply any pinned file id, check
		/// that remotePath resolves, then parse the additional data. Each step returns early on
		/// failure, so a later step can rely on Runner and vaultName already being set.
		/// </summary>
		public bool TryConnect(IIntegrationConnection[] connections, string localRoot, string remotePath, string additionalData, bool isDownload, string connectionName, string[] arguments, string options = null)
		{
			VaultConnectionHandle vaultConnection = IntegrationExtensions.GetConnection<VaultConnectionHandle>(connections, connectionName, null);
			if (vaultConnection == null || string.IsNullOrWhiteSpace(vaultConnection.Version))
			{
				Log.Error(StringTable.Get(69330), StringTable.Get(6810), IntegrationName);
				return ConstantTable.Get(16728) != 0;
			}

			VaultConnection = vaultConnection;
			VaultVersion = vaultConnection.Version;
			vaultName = vaultConnection.Vault;
			// The runner is chosen by the version string, and every later remote call goes through
			// it.
			Runner = VaultDataSource.GetDomainRunner(VaultVersion);

			Log.Info(StringTable.Get(88930), StringTable.Get(6810), IntegrationName, remotePath);

			try
			{
				// This can throw when the pinned file is missing or lies outside remotePath. The
				// catch logs only the exception message.
				if (!TryApplyProcessFileId(arguments, remotePath))
				{
					return ConstantTable.Get(16732) != 0;
				}
			}
			catch (Exception ex)
			{
				Log.Error(ex.Message);
				return ConstantTable.Get(16736) != 0;
			}

			try
			{
				// The resolved id is discarded. The call only proves that remotePath names an
				// existing folder or is numeric.
				GetFolderId(remotePath);
				Log.Info(StringTable.Get(69466), StringTable.Get(6810), IntegrationName, remotePath);
			}
			catch (Exception ex)
			{
				Log.Error(StringTable.Get(88987), StringTable.Get(6810), remotePath, ExceptionExtensions.ToDetailedString(ex, null, null, ConstantTable.Get(16740) != 0));
				return ConstantTable.Get(16744) != 0;
			}

			// In pinned mode the additional data is never parsed. ProcessReleasedOnly and
			// DeleteUnconditionally keep their defaults, and LifecycleStateFilter stays null.
			if (ProcessFileId != 0L)
			{
				return ConstantTable.Get(16748) != 0;
			}

			try
			{
				Log.Debug(StringTable.Get(89062), StringTable.Get(6810));

				Talnelia._360Sync.WindowsSync.EndPoints.VaultAdditionalData details = ParseAdditionalData(additionalData);
				ProcessReleasedOnly = details.ReleasedOnly;
				DeleteUnconditionally = details.DeleteUnconditionally;
				string[] lifecycleStates = details.SelectedLifecycleStates;

				// Maps each display text to its (definition id, state name) pair. ToDictionary
				// throws on a repeated display text, and the catch below handles it.
				Dictionary<string, Tuple<long, string>> lifecycleByName = GetLifecycleStates(VaultVersion, VaultConnection, vaultName)
					.ToDictionary(state => state.DisplayText, state => Tuple.Create(state.LifecycleDefinitionId, state.LifecycleStateName));

				// The indexer throws KeyNotFoundException for a selected state the vault no longer
				// reports, which makes the connect fail through the catch.
				LifecycleStateFilter = lifecycleStates.Select(state => lifecycleByName[state]).ToArray();
				LifecycleStateLookup = lifecycleByName.Select(entry => Tuple.Create(entry.Value.Item1, entry.Value.Item2, entry.Key)).ToArray();

				if (isDownload)
				{
					Log.Debug(StringTable.Get(89117), StringTable.Get(6810), ProcessReleasedOnly);
					Log.Debug(StringTable.Get(89188), StringTable.Get(6810), lifecycleStates.Any() ? string.Join(StringTable.Get(50836), lifecycleStates) : StringTable.Get(89249));
				}
				else
				{
					Log.Debug(StringTable.Get(89256), StringTable.Get(6810), DeleteUnconditionally);
				}

				// Keeps the selected states whose presence test against the known names matches a
				// ConstantTable value. LogList writes nothing when this result is empty.
				string[] reportedStates = lifecycleStates
					.Where(state => (lifecycleByName.Any(entry => string.Equals(entry.Key, state, (StringComparison)ConstantTable.Get(78684))) ? 1 : 0) == ConstantTable.Get(78680))
					.ToArray();
				LogList(StringTable.Get(89337), reportedStates);
			}
			catch (Exception ex)
			{
				Log.Error(StringTable.Get(89368), StringTable.Get(6810));
				Log.Error(ex);
				return ConstantTable.Get(16752) != 0;
			}

			return ConstantTable.Get(16756) != 0;
		}

		/// <summary>
		/// The context argument is ignored. States are fetched by vault name from a runner looked
		/// up by key.
		/// </summary>
		public static List<VaultLifecycleState> GetLifecycleStates(string runnerKey, object context, string vaultName)
		{
			return VaultDataSource.GetDomainRunner(runnerKey).GetLifecycleStatesById(vaultName);
		}

		public static List<VaultLifecycleState> GetLifecycleStates(VaultDomainRunner runner, object context, VaultConnectionSettings settings)
		{
			return runner.GetLifecycleStates(context, settings);
		}

		/// <summary>
		/// Splits the text into sections and decodes each section. The decoded section gets a
		/// suffix appended and is split into fields, and ConstantTable indexes choose the lifecycle
		/// section and the delete section. Too few sections or fields throws
		/// IndexOutOfRangeException, which TryConnect catches.
		/// </summary>
		public static Talnelia._360Sync.WindowsSync.EndPoints.VaultAdditionalData ParseAdditionalData(string additionalData)
		{
			string text = additionalData + StringTable.Get(56519);
			char[] sectionSeparators = new char[ConstantTable.Get(16760)];
			sectionSeparators[ConstantTable.Get(16764)] = (char)ConstantTable.Get(16768);
			string[] sections = text.Split(sectionSeparators);

			string[][] fields = sections.Select(section =>
			{
				string value = AttemptDecisionFactory.Decode(section, ConstantTable.Get(78660) != 0) + StringTable.Get(56519);
				char[] fieldSeparators = new char[ConstantTable.Get(78664)];
				fieldSeparators[ConstantTable.Get(78668)] = (char)ConstantTable.Get(78672);
				return value.Split(fieldSeparators);
			}).ToArray();

			string[] lifecycleFields = fields[ConstantTable.Get(16772)];
			string[] deleteFields = fields[ConstantTable.Get(16776)];

			Talnelia._360Sync.WindowsSync.EndPoints.VaultAdditionalData details = new Talnelia._360Sync.WindowsSync.EndPoints.VaultAdditionalData();
			// ReleasedOnly is set only when the field equals bool.TrueString under the comparison
			// mode read from ConstantTable.
			details.ReleasedOnly = string.Equals(lifecycleFields[ConstantTable.Get(16780)], bool.TrueString, (StringComparison)ConstantTable.Get(16784));

			// The state list is decoded a second time, then split into names. The Where below
			// filters entries by their blank test.
			string states = AttemptDecisionFactory.Decode(lifecycleFields[ConstantTable.Get(16788)], ConstantTable.Get(16792) != 0);
			char[] stateSeparators = new char[ConstantTable.Get(16796)];
			stateSeparators[ConstantTable.Get(16800)] = (char)ConstantTable.Get(16804);
			details.SelectedLifecycleStates = states.Split(stateSeparators)
				.Where(state => (string.IsNullOrWhiteSpace(state) ? 1 : 0) == ConstantTable.Get(78676))
				.ToArray();

			details.DeleteUnconditionally = string.Equals(deleteFields[ConstantTable.Get(16808)], bool.TrueString, (StringComparison)ConstantTable.Get(16812));
			return details;
		}

		/// <summary>
		/// With a pinned file, a file count above the ConstantTable threshold throws.
		/// PropagateDeletions is overwritten now, and a queued action writes it again when
		/// HasChanges runs.
		/// </summary>
		public void SyncFiles(SyncContext context, FileSync.FolderInfo folder, FileSync.SyncOptions counts, bool isDownload)
		{
			if (context.Configuration.ReplaceUnsupportedChars)
			{
				InvalidNameCharacters = folder.Source.InvalidNameCharacters;
			}

			if (counts.FileCount > ConstantTable.Get(16816))
			{
				if (ProcessFileId != 0L)
				{
					throw new InvalidOperationException(string.Format(StringTable.Get(89475), IntegrationName));
				}
			}

			if (context.Configuration.PropagateDeletions)
			{
				if (ProcessFileId != 0L)
				{
					Log.Info(StringTable.Get(89633), IntegrationName);
					context.Configuration.PropagateDeletions = ConstantTable.Get(16820) != 0;
					// The lambda captures context, so the later write reaches the same
					// configuration object seen here.
					pendingActions.Add(() =>
					{
						Log.Info(StringTable.Get(311363));
						context.Configuration.PropagateDeletions = ConstantTable.Get(78688) != 0;
					});
				}
			}
		}

		public bool HasChanges()
		{
			// Runs the queued actions before the constant result is returned.
			pendingActions.ForEach(action => action.Invoke());
			return ConstantTable.Get(16824) != 0;
		}

		public Logger Log { get; set; }

		/// <summary>
		/// GetFolderId runs before the cache check. Even a cache hit therefore does a remote path
		/// lookup for a non-numeric path, and it throws if the folder no longer exists.
		/// </summary>
		private VaultFolderDto GetFolder(string remotePath)
		{
			if (string.IsNullOrWhiteSpace(remotePath))
			{
				return null;
			}

			long folderId = GetFolderId(remotePath);
			VaultFolderDto cached;
			if (folderCache.TryGetValue(remotePath, out cached))
			{
				return cached;
			}

			VaultFolderDto folder = Runner.GetFolder(vaultName, folderId.ToString());
			folderCache.Add(remotePath, folder);
			return folder;
		}

		/// <summary>
		/// Builds the child path as parent full path, separator and name, and looks it up. Lookup
		/// exceptions are swallowed, so any failure falls through to creating the folder under
		/// parentId. The trimmed full path is returned.
		/// </summary>
		public string ResolvePath(string parentPath, string folderName, bool recursive)
		{
			long parentId = GetFolderId(parentPath);
			VaultFolderDto parent = GetFolder(parentPath);
			if (parent == null)
			{
				throw new Exception(StringTable.Get(89736) + parentPath);
			}

			VaultFolderDto folder = null;
			string folderPath = parent.FullPath + StringTable.Get(33653) + folderName;
			Execute(() =>
			{
				try
				{
					folder = Runner.GetFolderByPath(vaultName, folderPath);
				}
				catch
				{
				}

				if (folder == null)
				{
					folder = Runner.CreateFolder(vaultName, folderName, parentId, ConstantTable.Get(78692) != 0);
				}
			});
			return folder.FullPath.Trim();
		}

		/// <summary>
		/// Deletes the folder that remotePath resolves to. DeleteUnconditionally is passed to the
		/// runner unchanged.
		/// </summary>
		public void DeleteFile2(string remotePath, bool silent = false)
		{
			long folderId = GetFolderId(remotePath);
			Execute(() =>
			{
				if (DeleteUnconditionally)
				{
					Log.Debug(StringTable.Get(311497), StringTable.Get(6810), folderId);
				}
				Runner.DeleteFolder(vaultName, folderId, DeleteUnconditionally);
			});
		}

		/// <summary>
		/// Returns the folder's normalized full path, or an empty string for a blank path.
		/// </summary>
		public string ReadFileText(string remotePath, bool recursive = false, bool silent = false)
		{
			VaultFolderDto folder = GetFolder(remotePath);
			if (folder == null)
			{
				return string.Empty;
			}
			return NormalizePath(folder.FullPath, (char)ConstantTable.Get(16828));
		}

		/// <summary>
		/// Returns the folder's normalized name, or an empty string for a blank path.
		/// </summary>
		public string DownloadFile2(string remotePath, string localRoot = null, bool recursive = false, bool silent = false)
		{
			VaultFolderDto folder = GetFolder(remotePath);
			if (folder == null)
			{
				return string.Empty;
			}
			return NormalizeName(folder.Name);
		}

		/// <summary>
		/// In pinned mode, the pinned file is returned only when this folder's id equals the last
		/// entry of ProcessFilePathFolderIds. Any other folder yields an empty array.
		/// </summary>
		public FileEntry4[] GetFileItems(string remotePath, ConfigFileSyncMapping mapping, bool recursive = false, bool silent = false)
		{
			List<FileEntry4> items = new List<FileEntry4>();
			VaultFileDto file;
			if (ProcessFilePathFolderIds != null)
			{
				if (ProcessFilePathFolderIds.Last() == GetFolderId(remotePath))
				{
					file = Runner.GetFile(vaultName, ProcessFileId);
					if (file == null)
					{
						throw new Exception(StringTable.Get(89815));
					}
					items.Add(ToFileEntry(file));
				}
				return items.ToArray();
			}

			// For each matching file, the versions are sorted by number, newest first, and the
			// first one that passes the filter is kept. For example, with versions 3, 2 and 1
			// where only version 2 has Consume set and ProcessReleasedOnly is on, the entry is
			// built from version 2.
			long[] fileIds = Runner.GetFilesByName(vaultName, remotePath, ConstantTable.Get(16832) != 0)
				.Select(entry => entry.Value.Id)
				.ToArray();
			if (fileIds.Any())
			{
				IEnumerable<VaultFileArray> fileArrays = Runner.GetFileArrays(vaultName, fileIds)
					.Where(array => (array.Files ?? Array.Empty<VaultFileDto>()).Any());
				foreach (VaultFileArray fileArray in fileArrays)
				{
					FileEntry4 entry = fileArray.Files
						.OrderByDescending(version => version.VersionNumber)
						.Where(version =>
						{
							if (!ProcessReleasedOnly)
							{
								return ConstantTable.Get(16908) != 0;
							}
							// A version without lifecycle data gets a fresh VaultLifecycleState,
							// so its Consume value decides.
							VaultLifecycleState state = version.FileLfCyc ?? new VaultLifecycleState();
							return state.Consume;
						})
						.Select(version => ToFileEntry(version))
						.FirstOrDefault();
					if (entry != null)
					{
						items.Add(entry);
					}
				}
			}
			return items.ToArray();
		}

		/// <summary>
		/// A null child list is treated as empty. In pinned mode, only children whose id is in
		/// ProcessFilePathFolderIds are kept. Trimmed full paths are returned.
		/// </summary>
		public string[] ListFileNames(string remotePath, string localRoot = null, bool recursive = false, bool silent = false)
		{
			long folderId = GetFolderId(remotePath);
			List<VaultFolderDto> children = Runner.GetFolderChildren(vaultName, folderId);
			if (children == null)
			{
				children = new List<VaultFolderDto>();
			}
			return children
				.Where(folder =>
				{
					if (ProcessFilePathFolderIds != null)
					{
						return ProcessFilePathFolderIds.Contains(folder.Id);
					}
					return ConstantTable.Get(16912) != 0;
				})
				.Select(folder => folder.FullPath.Trim())
				.ToArray();
		}

		public ChildItem[] GetEntries(string localRoot)
		{
			return null;
		}

		public ChildItem[] GetAllEntries(string options = null)
		{
			return null;
		}

		public string GetFolderPath(string localRoot = null)
		{
			return null;
		}

		public void RemoveFile(string localRoot)
		{
		}

		/// <summary>
		/// Fetches the Vault file to a local path and uses the first result only. If PathSanitizer
		/// accepts that path, the file is copied into localPath under the same file name. Either
		/// way the returned path is stored for Cleanup, and the attributes are set on the fetched
		/// file, not on the copy.
		/// </summary>
		public string UploadFile2(FileEntry4 entry, string localPath, string localRoot = null, bool silent = false)
		{
			VaultFileDto file = entry.Source as VaultFileDto;
			if (file == null)
			{
				throw new ArgumentException(StringTable.Get(89922));
			}

			long[] fileIds = new long[ConstantTable.Get(16836)];
			fileIds[ConstantTable.Get(16840)] = file.Id;
			string downloadedPath = Runner.AcquireFiles(vaultName, null, fileIds).FileResults.First().LocalPath.FullPath;
			if (PathSanitizer.IsSafePath(downloadedPath))
			{
				Log.Debug(StringTable.Get(90003));
				string[] pathParts = new string[ConstantTable.Get(16844)];
				pathParts[ConstantTable.Get(16848)] = localPath;
				pathParts[ConstantTable.Get(16852)] = Path.GetFileName(downloadedPath);
				DownloadFile_ToCleanup = Path.Combine(pathParts);
				Alphaleonis.Win32.Filesystem.File.Copy(downloadedPath, DownloadFile_ToCleanup, (Alphaleonis.Win32.Filesystem.CopyOptions)ConstantTable.Get(16856));
			}
			else
			{
				DownloadFile_ToCleanup = downloadedPath;
			}

			File.SetAttributes(downloadedPath, (FileAttributes)ConstantTable.Get(16860));
			return DownloadFile_ToCleanup;
		}

		public string DownloadFile_ToCleanup { get; set; }
		public string[] AdditionalFiles_ToCleanup { get; set; }

		/// <summary>
		/// The path is reset to null after removal, so a second call passes null to
		/// FileSync.RemoveFile.
		/// </summary>
		public void Cleanup()
		{
			FileSync.RemoveFile(DownloadFile_ToCleanup, ConstantTable.Get(16864) != 0);
			DownloadFile_ToCleanup = null;
		}

		/// <summary>
		/// Creates a new Vault file in the parent's folder, named after the file name in targetPath
		/// and filled from targetPath. The local attributes are cleared inside Execute. The created
		/// file's version number is returned as text.
		/// </summary>
		public string BuildDestinationPath(string parentPath, string targetPath, FileSync.FileSyncInfo syncInfo, FileEntry4 sourceEntry, bool silent = false)
		{
			VaultFolderDto parent = GetFolder(parentPath);
			if (parent == null)
			{
				throw new Exception(StringTable.Get(90090) + parentPath);
			}

			string folderPath = parent.FullPath;
			string localPath = Path.GetFileName(targetPath);
			VaultFileDto createdFile = null;
			Execute(() =>
			{
				createdFile = Runner.CreateFile(vaultName, folderPath, localPath, targetPath);
				FileSync.ClearAttributes(targetPath, (FileAttributes)ConstantTable.Get(78696));
			});
			return ToFileEntry(createdFile).VersionIdentifier;
		}

		public void MarkForDeletion(FileEntry4 entry, bool silent = false)
		{
			// Source must hold the VaultFileDto that ToFileEntry stored.
			VaultFileDto file = entry.Source as VaultFileDto;
			if (file == null)
			{
				throw new ArgumentException(StringTable.Get(89922));
			}
			Runner.DeleteFile(vaultName, file, DeleteUnconditionally);
		}

		public void RefreshFolder(string remotePath, bool silent = false)
		{
		}

		public string EncodeName(string localPath)
		{
			return localPath;
		}

		/// <summary>
		/// The direct cast throws InvalidCastException when Source is not a VaultFileDto. In pinned
		/// mode only an id match counts. Otherwise a non-empty filter rejects any file whose state
		/// matches none of the filter pairs.
		/// </summary>
		public bool IsFolderItem(FileEntry4 entry)
		{
			VaultFileDto file = (VaultFileDto)entry.Source;
			if (ProcessFileId != 0L)
			{
				return ProcessFileId == file.Id;
			}

			if (LifecycleStateFilter.Any())
			{
				Log.Debug(StringTable.Get(90179));
				VaultLifecycleState state = file.FileLfCyc ?? new VaultLifecycleState();
				// A missing state name becomes an empty string so the name comparison always has a
				// value.
				string stateName = state.LifecycleStateName ?? "";
				if (!LifecycleStateFilter.Any(filter => filter.Item1 == state.LifecycleDefinitionId
					? string.Compare(filter.Item2, stateName, ConstantTable.Get(78700) != 0) == 0
					: ConstantTable.Get(78704) != 0))
				{
					if (Log.IsDebugEnabled)
					{
						// Finds the display text for the rejected state for the debug message,
						// using an empty string when no entry matches.
						string displayName = LifecycleStateLookup
							.Where(lookup => lookup.Item1 == state.LifecycleDefinitionId
								? string.Compare(lookup.Item2, stateName, ConstantTable.Get(78708) != 0) == 0
								: ConstantTable.Get(78712) != 0)
							.Select(lookup => lookup.Item3)
							.DefaultIfEmpty("")
							.FirstOrDefault();
						Log.Debug(StringTable.Get(90260), entry.FileName, displayName);
					}
					return ConstantTable.Get(16868) != 0;
				}
			}
			return ConstantTable.Get(16872) != 0;
		}

		/// <summary>
		/// In pinned mode, only folder ids gathered for the pinned file are accepted.
		/// </summary>
		public bool IsSupportedExtension(string remotePath)
		{
			if (ProcessFilePathFolderIds != null)
			{
				return ProcessFilePathFolderIds.Contains(GetFolderId(remotePath));
			}
			return ConstantTable.Get(16876) != 0;
		}

		public bool IsSupportedPath(string remotePath)
		{
			return ProcessFileId == ConstantTable.Get(16880);
		}

		public bool ShouldSkipItem(bool isDownload, FileEntry4 sourceEntry, FileEntry4 targetEntry)
		{
			return ConstantTable.Get(16884) != 0;
		}

		public bool IsValidName(string name)
		{
			return ConstantTable.Get(16888) != 0;
		}

		public string[] UnsupportedFileExtensions
		{
			get { return Array.Empty<string>(); }
		}

		public long? UnsupportedFileSize
		{
			get { return null; }
		}

		public long? MinFileSize
		{
			get { return null; }
		}

		/// <summary>
		/// A numeric string is taken as an id with no remote check. For example, "1234" returns
		/// 1234 even if no such folder exists. Any other string is looked up as a path, and a miss
		/// throws with the path appended.
		/// </summary>
		private long GetFolderId(string remotePath)
		{
			long folderId;
			if (long.TryParse(remotePath, out folderId))
			{
				return folderId;
			}

			VaultFolderDto folder = Runner.GetFolderByPath(vaultName, remotePath);
			if (folder == null)
			{
				throw new Exception(StringTable.Get(90381) + remotePath);
			}
			return folder.Id;
		}

		/// <summary>
		/// VersionIdentifier is the version number as text, so version 7 gives "7". Source keeps
		/// the DTO for the later casts in UploadFile2, MarkForDeletion and IsFolderItem.
		/// </summary>
		private FileEntry4 ToFileEntry(VaultFileDto file)
		{
			FileEntry4 entry = new FileEntry4();
			entry.FileName = DecodeName(file.Name);
			int version = file.VersionNumber;
			entry.VersionIdentifier = version.ToString();
			entry.Source = file;
			entry.FileSize = new long?(file.FileSize);
			return entry;
		}

		/// <summary>
		/// Lowercases every argument and takes the remainder of the first one that starts with the
		/// lowercased switch text from StringTable. A non-numeric remainder returns a constant
		/// result.
		/// </summary>
		private bool TryApplyProcessFileId(string[] arguments, string remotePath)
		{
			string value = arguments
				.Select(argument => argument.ToLowerInvariant())
				.Where(argument => argument.StartsWith(StringTable.Get(311322).ToLowerInvariant()))
				.Select(argument => argument.Substring(StringTable.Get(311322).Length))
				.FirstOrDefault();
			long fileId;
			if (value != null)
			{
				Log.Info(StringTable.Get(90448), value);
				if (!long.TryParse(value, out fileId))
				{
					return ConstantTable.Get(16896) != 0;
				}

				// ProcessFileId is set before the file lookup, so it stays set if the lookup
				// throws.
				ProcessFileId = fileId;
				Log.Debug(StringTable.Get(90505));
				VaultFileDto file = Runner.GetFile(vaultName, ProcessFileId);
				if (file == null)
				{
					throw new Exception(string.Format(StringTable.Get(90560), ProcessFileId));
				}

				long parentFolderId = file.FolderId;
				string folderKey = parentFolderId.ToString();
				// The numeric folder id is passed as the path string, so GetFolderId uses it
				// directly.
				VaultFolderDto folder = GetFolder(folderKey);
				Log.Debug(StringTable.Get(90641), file.Name, folder.FullPath);

				VaultFolderDto[] pathFolders = Runner.GetChildFolders(vaultName, folder.FullPath);
				ProcessFilePathFolderIds = pathFolders.Select(pathFolder => pathFolder.Id).ToArray();

				// The separator is appended to both sides. A folder whose path only shares a text
				// prefix with remotePath, such as a sibling whose name extends the last segment,
				// fails this test.
				if (!(folder.FullPath + StringTable.Get(33653)).StartsWith(remotePath + StringTable.Get(33653)))
				{
					throw new Exception(StringTable.Get(90700));
				}
			}
			return ConstantTable.Get(16900) != 0;
		}

		/// <summary>
		/// Only the detailed text of the original exception survives; its type is lost to callers.
		/// </summary>
		private static void Execute(Action action)
		{
			try
			{
				action.Invoke();
			}
			catch (Exception ex)
			{
				throw new Exception(ExceptionExtensions.ToDetailedString(ex, null, null, ConstantTable.Get(16904) != 0));
			}
		}

		/// <summary>
		/// Writes nothing when items is empty.
		/// </summary>
		private void LogList(string label, string[] items)
		{
			if (items.Any())
			{
				Log.Info(StringTable.Get(90880), label, string.Join(StringTable.Get(50836), items));
			}
		}

		internal struct CommandLineConstants
		{
			public const string ProcessVaultFileIdSwitch = "/ProcessVaultFileId:";
		}
	}
}
