/*
 * Adapts a remote document service client to IIntegrationSource. TryConnect picks the client out
 * of the supplied connections and stores it in _Connection, and the members that make remote calls
 * later run through Execute using that client. GetFileItems chooses one of three FileListContext
 * listing routes from the mapping's destination name, and each route flattens the project's
 * documents into FileEntry4 entries. UploadFile2 writes a document's file to a local path kept in
 * DownloadFile_ToCleanup, which Cleanup then removes and resets. BuildDestinationPath uploads a
 * local file under a name made unique per project, and project and container lookups are cached by
 * Guid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Talnelia._360Sync.Platform.Extension;
using WelvaVia.Logging;
using RalnoTo;
using Talnelia;
using Talnelia.Viewpoint;
using Talnelia.Viewpoint.Soap;
using Talnelia.Viewpoint.Soap.Util;
using Talnelia._360Sync.ConfigurationForm;
using Talnelia._360Sync.ConfigurationForm.Utility;
using Talnelia._360Sync.WindowsSync;
using DocumentService = RalnoTo.DocumentService;

namespace App
{
	internal sealed partial class ViewpointIntegration : PathNormalizerBase, IIntegrationSource
	{
		/// <summary>
		/// Counters for GetUniqueDocumentName, keyed by project ident and then by shortened name
		/// prefix. Keys compare ordinally, so prefixes that differ only in case get separate
		/// counters, and counts last as long as this instance.
		/// </summary>
		private Dictionary<string, Dictionary<string, int>> projectFileCountByProject = new Dictionary<string, Dictionary<string, int>>(System.StringComparer.Ordinal);
		/// <summary>
		/// Cache for GetProjectDocumentContainer, keyed by container Guid. Nothing in this class
		/// removes entries.
		/// </summary>
		private Dictionary<Guid, SdkDocumentContainer> _documentDictionary = new Dictionary<Guid, SdkDocumentContainer>();
		/// <summary>
		/// Cache for GetProject, keyed by project Guid and filled the same way.
		/// </summary>
		private Dictionary<Guid, SdkProject> _projectDictionary = new Dictionary<Guid, SdkProject>();
		const int COMBINE_CLIENT_IDS = 100;
		const int MAX_FILE_COUNT = 5;

		/// <summary>
		/// Holds null until TryConnect finds a matching connection.
		/// </summary>
		private ViewpointClient _Connection { get; set; }

		public IntegrationExtensions.Requirements Requirements { get { return ((IntegrationExtensions.Requirements)ConstantTable.Get(16916)); } }
		public string IntegrationName { get { return InstalledIntegrationsInfo.GetIntegrationName((IntegrationExtensions.Requirements)ConstantTable.Get(16920)); } }
		public string[] RequiredFiles { get { return new string[] { }; } }
		public bool IsConnected { get { return ConstantTable.Get(16924) != 0; } }
		public Logger Log { get; set; }
		public string DownloadFile_ToCleanup { get; set; }
		public string[] AdditionalFiles_ToCleanup { get; set; }
		public string[] UnsupportedFileExtensions { get { return new string[] { }; } }
		/// <summary>
		/// The table value passes through uint before widening to long, so it is read as unsigned
		/// and cannot come out negative.
		/// </summary>
		public long? UnsupportedFileSize { get { return (long)(uint)ConstantTable.Get(16932); } }
		public long? MinFileSize
		{
			get
			{
				// Always null, so no lower size bound applies.
				long? limit = null;
				return (limit);
			}
		}

		public bool IsSupportedPath(string client_id)
		{
			return ConstantTable.Get(16936) != 0;
		}

		public void SyncFiles(SyncContext sync_context, FileSync.FolderInfo folder_info, FileSync.SyncOptions sync_options, bool for_download)
		{
		}

		public Type ConnectionType2
		{
			get { return (typeof(ViewpointClient)); }
		}

		public string ResolvePath(string project_or_client_id, string item_id, bool project_id)
		{
			return Execute<string>(() => _Connection.getFourViewer_URL(ComUtil.convertFromIdent(project_or_client_id), item_id, ConstantTable.Get(78728) != 0).ToString());
		}

		public void MarkForDeletion(FileEntry4 file_entry, bool normalize = false)
		{
			throw new NotSupportedException();
		}

		public void DeleteFile2(string obj_id, bool normalize = false)
		{
			Execute<bool>(() => _Connection.DeleteDocumentContainer(ComUtil.convertFromIdent(obj_id)));
		}

		public string UploadFile2(FileEntry4 file_entry, string folder_path, string project_path = null, bool normalize = false)
		{
			// Source is either a DocumentInfo, handled here, or is cast to
			// RevisionService.FileInfo below. Any other type throws InvalidCastException at that
			// cast.
			if (file_entry.Source is DocumentService.DocumentInfo)
			{
				DocumentService.DocumentInfo document = (DocumentService.DocumentInfo)file_entry.Source;
				// The path is stored before the remote call, so Cleanup sees it whether or not the
				// call completes.
				DownloadFile_ToCleanup = Path.Combine(folder_path, file_entry.FileName);
				return Execute<string>(() =>
				{
					_Connection.DocumentNameExists(document.ID, DownloadFile_ToCleanup);
					return DownloadFile_ToCleanup;
				});
			}
			RalnoTo.RevisionService.FileInfo file = (RalnoTo.RevisionService.FileInfo)file_entry.Source;
			DownloadFile_ToCleanup = Path.Combine(folder_path, file_entry.FileName);
			return Execute<string>(() =>
			{
				// A revision file needs three IDs: the document Guid parsed from SourceFileId,
				// which throws FormatException if malformed, plus the file's parent ID and its own
				// ID.
				_Connection.HasDocumentRevision(Guid.Parse(file_entry.SourceFileId), file.ParentID, file.ID, DownloadFile_ToCleanup);
				return DownloadFile_ToCleanup;
			});
		}

		public void Cleanup()
		{
			// Removes whatever path UploadFile2 last recorded, then sets the field to
			// DefaultPath.Value. A second call therefore targets that value and not the old file.
			FileSync.RemoveFile(DownloadFile_ToCleanup, ConstantTable.Get(16956) != 0);
			DownloadFile_ToCleanup = DefaultPath.Value;
		}

		public bool HasChanges()
		{
			return ConstantTable.Get(16960) != 0;
		}

		public FileEntry4[] GetFileItems(string full_file_path, ConfigFileSyncMapping provider_config, bool download_folder_path = false, bool normalize = false)
		{
			// The context carries the mapping, this instance (for its connection) and the project
			// ident that the listing methods convert to a Guid.
			FileListContext context = new FileListContext();
			context.Mapping = provider_config;
			context.Owner = this;
			context.ProjectId = full_file_path;
			if (provider_config != null)
			{
				if (provider_config.Enabled)
				{
					// First route: if the destination file name meets either requirement, every
					// revision file of every document is listed. The second route is only tried
					// when this one does not match.
					if (Path.GetFileName(provider_config.Destination.Name).SatisfiesRequirements((IntegrationExtensions.Requirements)ConstantTable.Get(16964))
						|| Path.GetFileName(provider_config.Destination.Name).SatisfiesRequirements((IntegrationExtensions.Requirements)ConstantTable.Get(16968)))
					{
						return Execute<FileEntry4[]>(context.GetAllDocumentFiles);
					}
				}
			}
			// The same null and Enabled guards apply before the second route is tried.
			if (provider_config != null)
			{
				if (provider_config.Enabled)
				{
					if (InstalledIntegrationsInfo.sourceOrTargetMatches(Path.GetFileName(provider_config.Destination.Name), InstalledIntegrationsInfo.GetIntegrationName((IntegrationExtensions.Requirements)ConstantTable.Get(16972)))
						|| InstalledIntegrationsInfo.sourceOrTargetMatches(Path.GetFileName(provider_config.Destination.Name), InstalledIntegrationsInfo.GetIntegrationName((IntegrationExtensions.Requirements)ConstantTable.Get(16976))))
					{
						return Execute<FileEntry4[]>(context.GetSecondaryFiles);
					}
				}
			}
			// Reached when the mapping is null or disabled, or when neither name check matched.
			return Execute<FileEntry4[]>(context.GetDefaultFiles);
		}

		public string ReadFileText(string item_id, bool for_download = false, bool normalize = false)
		{
			return Execute<string>(() =>
			{
				Guid id = ComUtil.convertFromIdent(item_id);
				return _Connection.GetDocumentContainerId(id, for_download);
			});
		}

		public string DownloadFile2(string full_file_path, string project_path = null, bool for_download = false, bool normalize = false)
		{
			string name = "";
			// When for_download is true the project name is returned, otherwise the container
			// name. Both lookups go through the caches and are not wrapped in Execute.
			if (for_download == true)
			{
				name = GetProject(full_file_path).Name;
			}
			else
			{
				name = GetProjectDocumentContainer(full_file_path).Name;
			}
			return (name);
		}

		public string[] ListFileNames(string full_file_path, string project_path = null, bool for_download = false, bool normalize = false)
		{
			// Each container's Guid is returned through Guid.ToString, not converted back with
			// convertToIdent.
			return Execute<string[]>(() => _Connection.GetDocumentContainers(ComUtil.convertFromIdent(full_file_path), for_download).Select(container => container.ID.ToString()).ToArray());
		}

		public ChildItem[] GetEntries(string containing_folder)
		{
			return (null);
		}

		public ChildItem[] GetAllEntries(string project_path = null)
		{
			return (null);
		}

		public string GetFolderPath(string project_path = null)
		{
			return (null);
		}

		public void RemoveFile(string folder_to_change)
		{
		}

		public bool IsFolderItem(FileEntry4 file_entry)
		{
			return ConstantTable.Get(16980) != 0;
		}

		public bool IsSupportedExtension(string item_id)
		{
			return ConstantTable.Get(16984) != 0;
		}

		public bool TryConnect(IIntegrationConnection[] use_integration_connections, string folder_path, string project_or_client_id, string item_id, bool for_download, string sync_tgt_obj_id, string[] compare_Full_Item_paths, string full_file_path = null)
		{
			// Only the connections and sync_tgt_obj_id take part in the lookup; the other
			// parameters are not read here.
			_Connection = IntegrationExtensions.GetConnection<ViewpointClient>(use_integration_connections, sync_tgt_obj_id, null);
			if (this._Connection == null)
			{
				// A missing connection is logged as fatal with the integration name before
				// returning.
				Log.FatalFormat(StringTable.Get(63524), IntegrationName);
				return ConstantTable.Get(16988) != 0;
			}
			return ConstantTable.Get(16992) != 0;
		}

		public void RefreshFolder(string item_id, bool normalize = false)
		{
		}

		public string EncodeName(string path_withrel)
		{
			return (path_withrel);
		}

		public bool ShouldSkipItem(bool for_download, FileEntry4 item_info, FileEntry4 file_info)
		{
			return ConstantTable.Get(16996) != 0;
		}

		public bool IsValidName(string phraseMetadataFilename)
		{
			return ConstantTable.Get(17000) != 0;
		}

		public string BuildDestinationPath(string project_id, string source_file_path, FileSync.FileSyncInfo file_info_set, FileEntry4 source_file_info, bool for_preview = false)
		{
			// Path.GetFileName gives an empty string for a path ending in a separator, which is
			// rejected here.
			string file_name = Path.GetFileName(source_file_path);
			if (String.IsNullOrEmpty(file_name))
			{
				Log.Error(StringTable.Get(91395) + source_file_path);
				throw new ArgumentException(StringTable.Get(91541), StringTable.Get(91620));
			}
			// The name is computed before Execute, so a per-prefix counter has already advanced
			// even if the upload then throws.
			string document_name = GetUniqueDocumentName(file_name, project_id);
			return Execute<string>(() =>
			{
				try
				{
					// The returned ident is that of the new document's CurrentRevisionID, not of
					// the document itself.
					return ComUtil.convertToIdent(_Connection.UploadDocument(ComUtil.convertFromIdent(project_id), source_file_path, StringTable.Get(311907), document_name).CurrentRevisionID, "");
				}
				catch (Exception ex)
				{
					Log.Error(StringTable.Get(311970) + document_name + StringTable.Get(312059) + source_file_path, ex);
					// Rethrowing with throw keeps the original stack trace after logging.
					throw;
				}
			});
		}

		#region Private Methods

		private string GetUniqueDocumentName(string file_name, string project_id)
		{
			// Null, empty or whitespace names come back unchanged and never touch the counters.
			if (String.IsNullOrWhiteSpace(file_name))
			{
				return (file_name);
			}
			string extension = Path.GetExtension(file_name);
			// Only the base name is trimmed, and the extension is left as is. For example " plan
			// .pdf" yields base " plan ", trimmed to "plan", so the candidate "plan.pdf" differs
			// from the input and is logged.
			string base_name = Path.GetFileNameWithoutExtension(file_name).Trim();
			string candidate = base_name + extension;
			if (candidate != file_name)
			{
				Log.Error(StringTable.Get(91651) + file_name + StringTable.Get(10428) + candidate + StringTable.Get(10441));
			}
			// Names within the limit are returned without a number, so two equal short names in
			// one project stay identical.
			if (candidate.Length <= ConstantTable.Get(17028))
			{
				return (candidate);
			}
			// The room left for the base shrinks by the extension's length and is raised to a
			// table floor when too small.
			int max_base_length = ConstantTable.Get(17032) - extension.Length;
			if (max_base_length < ConstantTable.Get(17036))
			{
				max_base_length = ConstantTable.Get(17040);
			}
			// Math.Min keeps the length within the base name when the base is shorter than the
			// budget. Trailing spaces left by the cut are trimmed.
			string prefix = base_name.Substring(ConstantTable.Get(17044), Math.Min(max_base_length, base_name.Length)).TrimEnd();
			Dictionary<string, int> counts;
			// The per-project counter table is created on first use for that project.
			if (!projectFileCountByProject.TryGetValue(project_id, out counts))
			{
				counts = new Dictionary<string, int>(System.StringComparer.Ordinal);
				projectFileCountByProject.Add(project_id, counts);
			}
			int count;
			// A prefix seen for the first time starts from a table seed. The count is then
			// incremented and stored, so each later shortened name with the same prefix in the
			// same project gets the next number.
			if (!counts.TryGetValue(prefix, out count))
			{
				count = ConstantTable.Get(17048);
			}
			count += ConstantTable.Get(17052);
			counts[prefix] = count;
			// The result combines prefix, count and extension through a format string from the
			// table.
			string result = String.Format(StringTable.Get(91760), prefix, count, extension);
			Log.Info(StringTable.Get(91787), ConstantTable.Get(17056), candidate, result);
			return (result);
		}

		private SdkDocumentContainer GetProjectDocumentContainer(String item_id)
		{
			Guid id = ComUtil.convertFromIdent(item_id);
			SdkDocumentContainer container;
			// On a miss the container is fetched and stored under the ID that the returned
			// container reports.
			if (!_documentDictionary.TryGetValue(id, out container))
			{
				container = _Connection.GetDocumentContainer(id);

				// Update the dictionary
				_documentDictionary[container.ID] = container;
			}
			return (container);
		}

		private SdkProject GetProject(String project_path)
		{
			Guid proj_id = ComUtil.convertFromIdent(project_path);
			SdkProject project;
			if (!_projectDictionary.TryGetValue(proj_id, out project))
			{
				project = _Connection.GetProject(proj_id);

				// Update the dictionary
				_projectDictionary[project.ID] = project;
			}
			return (project);
		}

		internal static string GetDocumentFileName(DocumentService.DocumentInfo document)
		{
			// The current revision is matched by CurrentRevisionID. Null Revisions or Files, no
			// matching revision, or no primary file all give null.
			var revision = document.Revisions?.FirstOrDefault(x => document.CurrentRevisionID == x.ID);
			var file = revision?.Files?.FirstOrDefault(z => z.PrimaryFile);
			if (file == null)
			{
				return null;
			}
			return file.Name;
		}

		internal static long? GetDocumentFileSize(DocumentService.DocumentInfo document)
		{
			// Returns null when there is no current revision or no primary file; otherwise the
			// primary file's SizeInBytes is passed through, itself possibly null.
			var rev = document.Revisions?.FirstOrDefault(x => document.CurrentRevisionID == x.ID);
			if (rev == null)
			{
				return null;
			}
			var file = rev.Files?.FirstOrDefault(z => z.PrimaryFile);
			return (file == null ? null : file.SizeInBytes);
		}
		#endregion

		private sealed partial class FileListContext
		{
			public ConfigFileSyncMapping Mapping;
			public ViewpointIntegration Owner;
			public string ProjectId;

			internal string GetSecondaryFileName(string file_name, bool for_download = false)
			{
				// Stays empty when there is no mapping or neither setting matches. The second
				// setting only applies when for_download is false.
				string result = "";
				if (Mapping == null)
				{
					return result;
				}
				if (InstalledIntegrationsInfo.sourceOrTargetMatches(Mapping.SecondaryFilesSetting, ((IntegrationExtensions.SecondaryFilesSettings)ConstantTable.Get(78732)).ToString()))
				{
					result = GetSubFolderName(file_name);
				}
				else
				{
					if (InstalledIntegrationsInfo.sourceOrTargetMatches(Mapping?.SecondaryFilesSetting, ((IntegrationExtensions.SecondaryFilesSettings)ConstantTable.Get(78736)).ToString()) && !for_download)
					{
						result = StringTable.Get(311576);
					}
				}
				return result;
			}

			internal FileEntry4[] GetAllDocumentFiles()
			{
				// Each document of the project is expanded through GetRevisionFiles, and the
				// results are flattened into one array.
				return Owner._Connection.GetDocuments(ComUtil.convertFromIdent(ProjectId)).SelectMany(GetRevisionFiles).ToArray();
			}

			internal IEnumerable<FileEntry4> GetRevisionFiles(DocumentService.DocumentInfo document)
			{
				return BuildRevisionFiles(document);
			}

			internal FileEntry4[] GetSecondaryFiles()
			{
				// Same flattening as GetAllDocumentFiles, but each document is expanded through
				// SelectAllFiles.
				return Owner._Connection.GetDocuments(ComUtil.convertFromIdent(ProjectId)).SelectMany(SelectAllFiles).ToArray();
			}

			internal IEnumerable<FileEntry4> SelectAllFiles(DocumentService.DocumentInfo document)
			{
				return BuildAllFiles(document);
			}

			internal FileEntry4[] GetDefaultFiles()
			{
				// Same flattening again, with each document expanded through SelectDefaultFiles.
				return Owner._Connection.GetDocuments(ComUtil.convertFromIdent(ProjectId)).SelectMany(SelectDefaultFiles).ToArray();
			}

			internal IEnumerable<FileEntry4> SelectDefaultFiles(DocumentService.DocumentInfo document)
			{
				return BuildDefaultFiles(document);
			}
		}
	}
}
