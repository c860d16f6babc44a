using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Talnelia.Viewpoint.Soap.Util;
using DocumentService = RalnoTo.DocumentService;
using FileInfo = RalnoTo.RevisionService.FileInfo;

namespace App
{
	internal sealed partial class ViewpointIntegration
	{
		/// <summary>
		/// True when the id names a document folder the service finds.
		/// </summary>
		public bool FileExists(string item_id, bool for_download = false, bool normalize = false)
		{
			return Execute<bool>(() => _Connection.GetDocumentContainer(ComUtil.convertFromIdent(item_id)) != null);
		}

		/// <summary>
		/// Runs a call on the connection. A call the service refuses or drops, or that times out,
		/// runs once more after signing in again; a timeout is first counted for this endpoint.
		/// </summary>
		private T Execute<T>(Func<T> call)
		{
			try
			{
				return call();
			}
			catch (Exception ex) when (ex is CommunicationException || ex is TimeoutException)
			{
				if (ex is TimeoutException)
				{
					TimeoutMonitor.GetInstance().AddEndPointTimeout(Requirements);
				}
				if (!_Connection.TryReconnect())
				{
					throw;
				}
				return call();
			}
		}

		private sealed partial class FileListContext
		{
			/// <summary>
			/// One entry per revision that holds a primary file, read from that revision.
			/// </summary>
			internal IEnumerable<FileEntry4> BuildRevisionFiles(DocumentService.DocumentInfo document)
			{
				return (document.Revisions ?? new DocumentService.RevisionInfo[0])
					.Select(revision => revision.Files?.FirstOrDefault(file => file.PrimaryFile))
					.Where(file => file != null)
					.Select(file => ToFileEntry(document, file, "", ""));
			}

			/// <summary>
			/// Every file of the current revision; the others go with the primary one, under the
			/// folder GetSecondaryFileName names for it.
			/// </summary>
			internal IEnumerable<FileEntry4> BuildAllFiles(DocumentService.DocumentInfo document)
			{
				FileInfo[] files = document.Revisions?.FirstOrDefault(revision => revision.ID == document.CurrentRevisionID)?.Files ?? new FileInfo[0];
				FileInfo primary = files.FirstOrDefault(file => file.PrimaryFile);
				return files.Select(file => file.PrimaryFile || primary == null
					? ToFileEntry(document, file, "", "")
					: ToFileEntry(document, file, GetSecondaryFileName(primary.Name), primary.Name));
			}

			/// <summary>
			/// The document itself, standing for the published file of its current revision; none
			/// when there is no such file.
			/// </summary>
			internal IEnumerable<FileEntry4> BuildDefaultFiles(DocumentService.DocumentInfo document)
			{
				string file_name = GetDocumentFileName(document);
				if (file_name == null)
				{
					return Enumerable.Empty<FileEntry4>();
				}
				return new[] { new FileEntry4 { FileName = Owner.DecodeName(file_name), SourceFileId = document.ID.ToString(), VersionIdentifier = document.CurrentRevisionID.ToString(), FileSize = GetDocumentFileSize(document), Source = document } };
			}

			/// <summary>
			/// The folder the secondary files of a primary file go in: its name without extension.
			/// </summary>
			internal string GetSubFolderName(string file_name)
			{
				return System.IO.Path.GetFileNameWithoutExtension(file_name);
			}

			/// <summary>
			/// A revision's file, known by its document (SourceFileId) and revision (VersionIdentifier).
			/// </summary>
			private FileEntry4 ToFileEntry(DocumentService.DocumentInfo document, FileInfo file, string secondary_folder, string primary_name)
			{
				return new FileEntry4 { FileName = Owner.DecodeName(file.Name), SourceFileId = document.ID.ToString(), VersionIdentifier = file.ParentID.ToString(), FileSize = file.SizeInBytes, SecondaryFilesFolderName = secondary_folder, PrimaryFileName = primary_name, Source = file };
			}
		}
	}
}
