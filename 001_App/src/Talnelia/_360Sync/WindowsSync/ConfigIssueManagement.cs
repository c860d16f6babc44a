/*
 * Holds issue-management integration settings as plain properties serialized with Newtonsoft.Json.
 * A top-level configuration owns a list of mappings, and each mapping owns a source endpoint and a
 * destination endpoint. The constructors pre-create the mappings list and both endpoints, so
 * freshly built objects start with no null children, though a caller or deserializer can still
 * assign null through the setters. Connection ids are exposed as JsonIgnore shortcuts on the
 * mapping, and a mapping can test whether a file name passes its extension filter.
 */
using Talnelia._360Sync.Platform.Extension;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Talnelia._360Sync.WindowsSync
{
    public class ConfigIssueManagement : IntegrationConfigBase
    {
        private string _DisplayName;
        private bool _ShowStatistics;
        private List<ConfigIssueManagementMapping> _Mappings;
        public ConfigIssueManagement()
        {
            Mappings = new List<ConfigIssueManagementMapping>();
        }
        public string DisplayName { get => _DisplayName; set => _DisplayName = value; }
        public bool ShowStatistics { get => _ShowStatistics; set => _ShowStatistics = value; }
        public List<ConfigIssueManagementMapping> Mappings { get => _Mappings; set => _Mappings = value; }
    }

    public class ConfigIssueManagementMapping
    {
        private string _MappingId;
        private string _Name;
        private bool _Enabled;
        private ConfigIssueManagementMappingEndPoint _Source;
        private ConfigIssueManagementMappingEndPoint _Destination;
        private bool _IsSyncAllRevisions;
        /// <summary>
        /// Initialised at declaration, so the list already exists as an empty list before the
        /// constructor runs. IsFileExtensionIncludedInSync treats an empty list as allowing every
        /// extension.
        /// </summary>
        private List<string> _IncludeExtensions = new List<string>();
        private string _SecondaryFilesSetting;
        public ConfigIssueManagementMapping()
        {
            Source = new ConfigIssueManagementMappingEndPoint();
            Destination = new ConfigIssueManagementMappingEndPoint();
        }
        public string MappingId { get => _MappingId; set => _MappingId = value; }

        public string Name { get => _Name; set => _Name = value; }
        public bool Enabled { get => _Enabled; set => _Enabled = value; }

        public ConfigIssueManagementMappingEndPoint Source { get => _Source; set => _Source = value; }
        public ConfigIssueManagementMappingEndPoint Destination { get => _Destination; set => _Destination = value; }
        /// <summary>
        /// This value is derived from Source rather than stored, so it is neither written to JSON
        /// nor read back. It is null when Source is null; DestinationConnectionId below works the
        /// same way on Destination.
        /// </summary>
        [JsonIgnore]
        public string SourceConnectionId => Source?.ConnectionId;
        [JsonIgnore]
        public string DestinationConnectionId => Destination?.ConnectionId;

        public bool IsSyncAllRevisions { get => _IsSyncAllRevisions; set => _IsSyncAllRevisions = value; }

        public List<string> IncludeExtensions { get => _IncludeExtensions; set => _IncludeExtensions = value; }
        public string SecondaryFilesSetting { get => _SecondaryFilesSetting; set => _SecondaryFilesSetting = value; }
        /// <summary>
        /// An empty list means there is no filter, so every file passes. Otherwise, entries are
        /// stored without a leading dot and are compared case-insensitively. For example, with
        /// IncludeExtensions ["RVT"], "Model.rvt" gives the extension ".rvt", which matches "." +
        /// "rvt", so the method returns true. A name with no extension gives "" and matches no
        /// entry.
        /// </summary>
        public bool IsFileExtensionIncludedInSync(string fileName)
        {
            if (IncludeExtensions.Count() == 0)
                return true;

            return IncludeExtensions.Any(c => Path.GetExtension(fileName).ToLower() == ("." + c.ToLower()));
        }
    }

    public class ConfigIssueManagementMappingEndPoint
    {
        private string _ConnectionId;
        private string _Name;
        private string _HubId;
        private string _ProjectId;
        private string _FolderId;
        private string _FileId;
        private string _AdditionalData;
        private List<EndPoints.FilterCriteria> _FilterCriteria;
        public ConfigIssueManagementMappingEndPoint()
        {
        }

        public string ConnectionId { get => _ConnectionId; set => _ConnectionId = value; }
        public string Name { get => _Name; set => _Name = value; }
        public string HubId { get => _HubId; set => _HubId = value; }
        public string ProjectId { get => _ProjectId; set => _ProjectId = value; }
        public string FolderId { get => _FolderId; set => _FolderId = value; }
        public string FileId { get => _FileId; set => _FileId = value; }
        public string AdditionalData { get => _AdditionalData; set => _AdditionalData = value; }
        public List<EndPoints.FilterCriteria> FilterCriteria { get => _FilterCriteria; set => _FilterCriteria = value; }
    }
}
