/*
 * Holds the Procore endpoint options: connection type, file naming and export switches, upload and
 * download behavior, status and date filters for RFIs and submittals, and the target project or
 * company and folder. RequiresConnectionCheck compares the connection type with a feature-flag
 * value. The private SetUnsupportedFileSize chooses a size limit for each connection type and
 * hands it to ConfigSetter.
 */
using System;
using System.Collections.Generic;
using App;
using static Talnelia._360Sync.Platform.Extension.IntegrationExtensions;

//ProcoreConfig.cs
namespace Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config
{
	public partial class ProcoreConfig
	{
		public FolderBrowserForm.ConnectionType ConnectionType { get; set; }
		public bool MergeAttachments { get; set; }
		public bool SkipPdfGeneration { get; set; }
		public bool ExportAsJson { get; set; }
		public string FileNameSeparator { get; set; }
		public bool UseDrawingNumberAsFileName { get; set; }
		public FolderBrowserForm.UploadBehavior UploadBehavior { get; set; }
		public FolderBrowserForm.DownloadBehavior DownloadBehavior { get; set; }
		/// <summary>
		/// True only when the connection type, read through ConnectionTypeReader and cast to int,
		/// equals the flag value exactly.
		/// </summary>
		internal bool RequiresConnectionCheck => ((int)ConnectionTypeReader.Call(this) == FeatureFlags.Get(18992));
		internal long[] FilterSetIds { get; set; }
		internal DocumentRecord DrawingSetConfig { get; set; }
		internal bool ManualReviewEnabled { get; set; }
		internal List<string> RfiFilterStatuses { get; set; }
		internal DateTime? RfiFilterUpdatedAfter { get; set; }
		internal List<string> SubmittalFilterStatuses { get; set; }
		internal List<string> SubmittalFilterResponses { get; set; }
		internal DateTime? SubmittalFilterUpdatedAfter { get; set; }
		internal List<string> RfiFilterBallInCourtIds { get; set; }
		internal bool RfiFilterResponsesOnly { get; set; }
		internal long ProjectOrCompanyId { get; set; }
		internal FolderBrowserForm.ProcoreFolderType ProcoreFolderType { get; set; }
		internal string FolderId { get; set; }
		internal bool IsSource { get; set; }

		/// <summary>
		/// Readable from anywhere but settable only within this assembly; null means no limit has
		/// been assigned.
		/// </summary>
		public long? UnsupportedFileSize { get; internal set; }

		private void SetUnsupportedFileSize(FolderBrowserForm.ConnectionType connectionType)
		{
			switch (connectionType)
			{
				case FolderBrowserForm.ConnectionType.Photos:
					// Photos uses a 32-bit flag widened to long, so its sign is kept.
					ConfigSetter.Call(this, (long?)(((long)FeatureFlags.Get(18996))));
					break;
				case FolderBrowserForm.ConnectionType.Documents:
					// Documents reads a 64-bit flag, so its limit can exceed the int range.
					ConfigSetter.Call(this, (long?)(((long)FeatureFlags.GetLong(19000))));
					break;
				default:
					// The other types pass through uint first, so a negative flag becomes a large
					// positive limit; for example, -1 becomes 4294967295.
					ConfigSetter.Call(this, (long?)(((long)(uint)FeatureFlags.Get(19008))));
					break;
			}
		}
	}
}
