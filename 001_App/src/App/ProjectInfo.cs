/*
 * Holds one project's details for Json.NET. Most keys come straight from the property names; only
 * the last two properties carry JsonProperty attributes, and their names repeat the property names
 * exactly.
 */
using Newtonsoft.Json;

namespace App
{
    internal sealed class ProjectInfo
    {
        /// <summary>
        /// ProjectID and CompanyID are non-nullable long, so an absent key gives 0, while RegionID
        /// is long? and keeps null.
        /// </summary>
        private long _projectId;
        private string _guid;
        private bool _deleted;
        private long _companyId;
        private string _companyName;
        private string _name;
        private string _description;
        private string _number;
        private long? _regionId;
        private string _region;
        /// <summary>
        /// A missing file count reads as 0, which cannot be told apart from a project with no
        /// files.
        /// </summary>
        private long _tcTotalFileCount;
        private string _trimbleConnectRootFolderId;

        public long ProjectID { get { return _projectId; } set { _projectId = value; } }
        public string GUID { get { return _guid; } set { _guid = value; } }
        public bool Deleted { get { return _deleted; } set { _deleted = value; } }
        public long CompanyID { get { return _companyId; } set { _companyId = value; } }
        public string CompanyName { get { return _companyName; } set { _companyName = value; } }
        public string Name { get { return _name; } set { _name = value; } }
        public string Description { get { return _description; } set { _description = value; } }
        public string Number { get { return _number; } set { _number = value; } }
        public long? RegionID { get { return _regionId; } set { _regionId = value; } }
        public string Region { get { return _region; } set { _region = value; } }
        /// <summary>
        /// Location and ParentId are auto-properties with no explicit backing field, unlike the
        /// rest, but they serialize the same way.
        /// </summary>
        public string Location { get; set; }
        public string ParentId { get; set; }

        [JsonProperty("TCTotalFileCount")]
        public long TCTotalFileCount { get { return _tcTotalFileCount; } set { _tcTotalFileCount = value; } }

        [JsonProperty("TrimbleConnectRootFolderID")]
        public string TrimbleConnectRootFolderID { get { return _trimbleConnectRootFolderId; } set { _trimbleConnectRootFolderId = value; } }
    }
}
