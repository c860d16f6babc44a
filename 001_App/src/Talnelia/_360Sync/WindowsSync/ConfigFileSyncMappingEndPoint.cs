using Talnelia._360Sync.WindowsSync.EndPoints;
using System.Collections.Generic;

namespace Talnelia._360Sync.WindowsSync
{
    public class ConfigFileSyncMappingEndPoint
    {
        string connectionId;

        /// <summary>
        ///     The unique Id for the connection record
        /// </summary>
        public string ConnectionId
        {
            get { return connectionId; }
            set { connectionId = value; }
        }

        string name;

        /// <summary>
        ///     A friendly name of the connection
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        string hubsId;

        /// <summary>
        ///     Determines the unique Id associated with a 360 Account. For BIM360 this corresponds to an account ID and for ACC this corresponds with an Account Id
        /// </summary>
        public string HubsId
        {
            get { return hubsId; }
            set { hubsId = value; }
        }
        string projectId;

        /// <summary>
        ///     Determines a unique Id to identify a 360 Project. For BIM 360 this corresponds with a project ID (minus the prefix 'b.') and for ACC these correspond to a Project Id
        /// </summary>
        public string ProjectId
        {
            get { return projectId; }
            set { projectId = value; }
        }
        string folderId;

        /// <summary>
        ///     Determines a unique Id to identify a top folder. In 360 every file is housed within a folder structure, including the root of a project.
        /// </summary>
        public string FolderId
        {
            get { return folderId; }
            set { folderId = value; }
        }

        /// <summary>
        ///     Repository specific data around an endpoint, for example this could be a revision ID
        /// </summary>
        string additionalData;
        public string AdditionalData
        {
            get { return additionalData; }
            set { additionalData = value; }
        }
        /// <summary>
        ///     Repository specific data around an endpoint that contains cost data
        /// </summary>
        string costData;
        public string CostData
        {
            get { return costData; }
            set { costData = value; }
        }

        /// <summary>
        ///     Filter Criteria (optional) provided for an endpoint.  Filter list will be used to further refine what data (based on source type) to compare between filter
        /// </summary>
        List<FilterCriteria> filterCriteria;

        public List<FilterCriteria> FilterCriteria
        {
            get { return filterCriteria; }
            set { filterCriteria = value; }
        }
    }
}
