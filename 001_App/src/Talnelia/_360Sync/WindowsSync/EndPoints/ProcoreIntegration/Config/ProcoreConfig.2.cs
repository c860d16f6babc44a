using System;
using Newtonsoft.Json;

namespace Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config
{
	public partial class ProcoreConfig
	{
		/// <summary>
		/// Which documents connector serves the documents tool.
		/// </summary>
		public enum ExecuteMode
		{
			SNAPSHOT,
			SNAPSHOT_V2
		}

		public ExecuteMode ExecuteVersion { get; set; }
		public DateTime? CreatedAfter { get; set; }
		public bool IncludeDeleted { get; set; }
		public bool IncludeAnswers { get; set; }
		public bool UseRfiNumbers { get; set; }
		public bool SyncFileDates { get; set; }

		/// <summary>
		/// Memory in use by the process, logged while photos are loaded.
		/// </summary>
		internal long MemoryUsage => GC.GetTotalMemory(false);

		/// <summary>
		/// Builds the options of one exchange from the saved options text (JSON) of the mapping,
		/// the project or company id, the folder id and the direction, and sets the size limit
		/// that belongs to the connection type.
		/// </summary>
		internal static ProcoreConfig Create(string options, long projectOrCompanyId, string folderId, bool isSource)
		{
			ProcoreConfig config = string.IsNullOrEmpty(options) ? new ProcoreConfig() : JsonConvert.DeserializeObject<ProcoreConfig>(options);
			config.ProjectOrCompanyId = projectOrCompanyId;
			config.FolderId = folderId;
			config.IsSource = isSource;
			config.SetUnsupportedFileSize(config.ConnectionType);
			return config;
		}
	}
}
