using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace RalnoTo
{
    /// <summary>
    /// Instance wrapper around one TaskContainerInfo plus static batch helpers. Every instance
    /// shares the static proxy below but keeps its own token.
    /// </summary>
    public class SdkTaskContainer
    {
        /// <summary>
        /// Per instance, used by this instance's Retrieve, Create, Save and Delete.
        /// </summary>
        private string _token;
        private TaskContainerService.TaskContainerInfo _taskContainerInfo = null;
        private TaskContainerService.OperationResult _lastOperationResult = null;
        /// <summary>
        /// One WCF client is built when the type is first used and shared by all callers and
        /// instances, and rebuilt when its channel has faulted.
        /// </summary>
        private static TaskContainerService.TaskContainerClient _proxy = SdkUtilities.GetTaskContainerProxy();
        private static TaskContainerService.TaskContainerClient Proxy() => SdkUtilities.Renewed(ref _proxy, SdkUtilities.GetTaskContainerProxy);
        /// <summary>
        /// The numeric value of NewTaskContainerParentIsProject is cast directly to
        /// TaskContainerParentType in the constructor, so these values must stay aligned with the
        /// service enum.
        /// </summary>
        public enum IDType
        {
            ExistingTaskContainer = 0,
            NewTaskContainerParentIsProject = 4
        }

        /// <summary>
        /// Create a new instance of a task container
        /// </summary>
        /// <param name="token">Authorisation token</param>
        public SdkTaskContainer(string token)
        {
            // A new container defaults to a project parent; ID stays Guid.Empty, which Save reads
            // as "create".
            _token = token;
            _taskContainerInfo = new TaskContainerService.TaskContainerInfo();
            // The service needs a parent type for Create, and PROJECT is the only parent type this
            // wrapper offers.
            _taskContainerInfo.ParentType = TaskContainerService.TaskContainerParentType.PROJECT;
        }

        /// <summary>
        /// Create a new instance of a task container or
        /// retrieve an existing one with of the given parent type with supplied GUID
        /// </summary>
        /// <param name="taskContainerID">GUID of the parent item to create the task container under or
        /// GUID of the task container to retrieve depending on the IDType enum used
        /// </param>
        /// <param name="type">IDType enum specifying the option desired:
        ///  - NewTaskContainerParentIsProject
        ///  - ExistingTaskContainer</param>
        /// <param name="token">Authorisation token</param>
        public SdkTaskContainer(Guid taskContainerID, IDType type, string token)
        {
            // Sets the token for this instance only.
            _token = token;

            // Determine default information to present, depending on the IDType value
            Guid[] ids;
            // These one-element arrays are replaced by the service's out arrays; they only matter
            // if the switch matches neither case.
            TaskContainerService.TaskContainerInfo[] taskContainers = new TaskContainerService.TaskContainerInfo[1];
            TaskContainerService.OperationResult[] results = new TaskContainerService.OperationResult[1];
            // For an IDType outside both cases, results keeps its null element and
            // results[0].Success throws NullReferenceException.
            switch (type)
            {
                case IDType.ExistingTaskContainer:
                    ids = new Guid[1] { taskContainerID };
                    results = Proxy().Retrieve(token, ids, out taskContainers);
                    break;
                case IDType.NewTaskContainerParentIsProject:
                    // The GUID is the parent's ID here, not a container ID, and the enum value
                    // itself supplies the parent type.
                    KeyValuePair<Guid, TaskContainerService.TaskContainerParentType>[] ID = new KeyValuePair<Guid, RalnoTo.TaskContainerService.TaskContainerParentType>[1]{
                        new KeyValuePair<Guid, TaskContainerService.TaskContainerParentType>(taskContainerID, (TaskContainerService.TaskContainerParentType)type)};
                    results = Proxy().RetrieveDefaultInfo(token, ID, out taskContainers);
                    break;
            }

            // On failure the info is null, so every property getter and setter and the instance
            // methods throw until a successful Retrieve.
            _taskContainerInfo = results[0].Success ? taskContainers[0] : null;
            // Kept so callers can read the failure message through LastOperationResult after the
            // constructor.
            _lastOperationResult = results[0];
        }
        /// <summary>
        /// Get the default information for the defined task container parent types as a generic list of SdkResults
        /// </summary>
        /// <param name="token">Authorisation token</param>
        /// <param name="IDs">Generic list of KeyValuePair containing the GUID ID and parent type of the task containers to retrieve</param>
        /// <returns></returns>
        public static List<SdkResult> RetrieveDefaultInfo(string token, List<KeyValuePair<Guid, TaskContainerService.TaskContainerParentType>> IDs)
        {
            List<SdkResult> results = new List<SdkResult>();

            TaskContainerService.TaskContainerInfo[] tasks;

            // IDs order defines IndexInBatch; e.g. IDs [A, B] gives tasks[0] for A and tasks[1]
            // for B.
            var r = Proxy().RetrieveDefaultInfo(token, IDs.ToArray(), out tasks);

            foreach (var result in r)
            {
                results.Add(new SdkResult
                {
                    ID = result.ID,
                    IndexInBatch = result.IndexInBatch,
                    Message = result.Message,
                    ObjectID = result.ObjectID,
                    Success = result.Success,
                    ResultObject = tasks[result.IndexInBatch]
                });
            }
            return results;
        }
        /// <summary>
        /// Get the information for the defined task container IDs as a generic list of SdkResults
        /// </summary>
        /// <param name="token">Authorisation token</param>
        /// <param name="IDs">Generic list of GUID IDs of the task containers to retrieve</param>
        /// <returns></returns>
        public static List<SdkResult> Retrieve(string token, List<Guid> IDs)
        {
            List<SdkResult> results = new List<SdkResult>();

            TaskContainerService.TaskContainerInfo[] tasks;

            var r = Proxy().Retrieve(token, IDs.ToArray(), out tasks);

            foreach (var result in r)
            {
                results.Add(new SdkResult
                {
                    ID = result.ID,
                    IndexInBatch = result.IndexInBatch,
                    Message = result.Message,
                    ObjectID = result.ObjectID,
                    Success = result.Success,
                    ResultObject = tasks[result.IndexInBatch]
                });
            }
            return results;
        }
        
        /// <summary>
        /// Delete a generic list of task container GUIDs
        /// </summary>
        /// <param name="token">Authorisation token</param>
        /// <param name="IDs">Generic list of GUIDs</param>
        /// <returns>Generic list of SdkResults holding the results of each attempt to delete each task container</returns>
        public static List<SdkResult> Delete(string token, List<Guid> IDs)
        {
            List<SdkResult> results = new List<SdkResult>();
            var r = Proxy().Delete(token, IDs.ToArray());
            foreach (var result in r)
            {
                results.Add(new SdkResult
                {
                    ID = result.ID,
                    IndexInBatch = result.IndexInBatch,
                    Message = result.Message,
                    ObjectID = result.ObjectID,
                    Success = result.Success
                });
            }
            return results;
        }

        /// <summary>
        /// Create a generic list of task containers
        /// </summary>
        /// <param name="token">Authorisation token</param>
        /// <param name="TaskContainers">Generic List of TaskContainer definitions to create</param>
        /// <returns>Generic list of SdkResults holding the results of each attempt to create each task container</returns>
        public static List<SdkResult> Create(string token, List<RalnoTo.TaskContainerService.TaskContainerInfo> TaskContainers)
        {
            List<SdkResult> results = new List<SdkResult>();
            var r = Proxy().Create(token, TaskContainers.ToArray());
            foreach (var result in r)
            {
                results.Add(new SdkResult
                {
                    ID = result.ID,
                    IndexInBatch = result.IndexInBatch,
                    Message = result.Message,
                    ObjectID = result.ObjectID,
                    Success = result.Success
                });
            }
            return results;
        }

        /// <summary>
        /// Update a generic list of task containers
        /// </summary>
        /// <param name="token">Authorisation token</param>
        /// <param name="TaskContainers">Generic List of TaskContainer definitions to update</param>
        /// <returns>Generic list of SdkResults holding the results of each attempt to update each task container</returns>
        public static List<SdkResult> Update(string token, List<RalnoTo.TaskContainerService.TaskContainerInfo> TaskContainers)
        {
            List<SdkResult> results = new List<SdkResult>();
            var r = Proxy().Update(token, TaskContainers.ToArray());
            foreach (var result in r)
            {
                results.Add(new SdkResult
                {
                    ID = result.ID,
                    IndexInBatch = result.IndexInBatch,
                    Message = result.Message,
                    ObjectID = result.ObjectID,
                    Success = result.Success
                });
            }
            return results;
        }
        /// <summary>
        /// Retrieve the details for the task container defined by the GUID passed in when instantiating this instance of the SDK
        /// </summary>
        /// <returns>SdkResult with the operation result and the actual task container information set</returns>
        public SdkResult Retrieve()
        {
            var ID = new Guid[] { _taskContainerInfo.ID };
            TaskContainerService.TaskContainerInfo[] tasks = new RalnoTo.TaskContainerService.TaskContainerInfo[1];
            var r = Proxy().Retrieve(_token, ID, out tasks);
            SdkResult result = new SdkResult
            {
                ID = r[0].ID,
                IndexInBatch = r[0].IndexInBatch,
                Message = r[0].Message,
                ObjectID = r[0].ObjectID,
                Success = r[0].Success,
                ResultObject = r[0].Success ? tasks[0] : null
            };

            if (r[0].Success)
            {
                _taskContainerInfo = tasks[0];
            }
            _lastOperationResult = r[0];

            return result;
        }
        /// <summary>
        /// Creates a new instance of the task container defined by the properties currently on the SdkInstance of TaskContainer
        /// </summary>
        /// <returns>SdkResult holding the result of the operation</returns>
        public SdkResult Create()
        {
            // The same object is sent and, on success, gets the server-assigned ID.
            var tasks = new RalnoTo.TaskContainerService.TaskContainerInfo[1] { _taskContainerInfo };
            var r = Proxy().Create(_token, tasks);
            SdkResult result = new SdkResult
            {
                ID = r[0].ID,
                IndexInBatch = r[0].IndexInBatch,
                Message = r[0].Message,
                ObjectID = r[0].ObjectID,
                Success = r[0].Success
            };
            if (r[0].Success)
            {
                _taskContainerInfo.ID = r[0].ObjectID;
            }
            _lastOperationResult = r[0];
            return result;
        }
        /// <summary>
        /// Creates when ID is Guid.Empty, otherwise updates. After a create the ID is set from
        /// ObjectID even when the call failed.
        /// </summary>
        public SdkResult Save()
        {
            var tasks = new RalnoTo.TaskContainerService.TaskContainerInfo[1] { _taskContainerInfo };

            // Check if existing or new
            bool save = false;

            // new Guid() equals Guid.Empty.
            if (_taskContainerInfo.ID == new Guid())
                save = true;

            var r = (save) ? Proxy().Create(_token, tasks) : Proxy().Update(_token, tasks);

            var result = new SdkResult
            {
                ID = r[0].ID,
                IndexInBatch = r[0].IndexInBatch,
                Message = r[0].Message,
                ObjectID = r[0].ObjectID,
                Success = r[0].Success
            };

            if (save)
            {
                _taskContainerInfo.ID = result.ObjectID;
            }
            _lastOperationResult = r[0];

            return result;
        }
        /// <summary>
        /// On success ID resets to Guid.Empty, so a later Save re-creates the container from the
        /// local data.
        /// </summary>
        public SdkResult Delete()
        {
            var ID = new Guid[] { _taskContainerInfo.ID };
            var r = Proxy().Delete(_token, ID);

            SdkResult result = new SdkResult
            {
                ID = r[0].ID,
                IndexInBatch = r[0].IndexInBatch,
                Message = r[0].Message,
                ObjectID = r[0].ObjectID,
                Success = r[0].Success
            };

            if (r[0].Success)
            {
                _taskContainerInfo.ID = new Guid();
            }
            _lastOperationResult = r[0];
            return result;
        }
        public TaskContainerService.TaskContainerInfo TaskContainerInformation { get { return _taskContainerInfo; } }
        public Guid ID { get { return _taskContainerInfo.ID; } set { _taskContainerInfo.ID = value; } }
        public string Name { get { return _taskContainerInfo.Name; } set { _taskContainerInfo.Name = value; } }
        public string Description { get { return _taskContainerInfo.Description; } set { _taskContainerInfo.Description = value; } }
        public TaskContainerService.CustomFieldDetail[] CustomFields { get { return _taskContainerInfo.CustomFields; } set { _taskContainerInfo.CustomFields = value; } }
        public Guid ParentID { get { return _taskContainerInfo.ParentID; } set { _taskContainerInfo.ParentID = value; } }
        public TaskContainerService.TaskContainerParentType ParentType { get { return _taskContainerInfo.ParentType; } set { _taskContainerInfo.ParentType = value; } }
        /// <summary>
        /// Read-only: the service sets the timestamp.
        /// </summary>
        public DateTime LastModified { get { return _taskContainerInfo.TimeStamp; } }
        public TaskContainerService.OperationResult LastOperationResult { get { return _lastOperationResult; } }
        public TaskContainerService.UserItem[] InternalRecipients { get { return _taskContainerInfo.InternalRecipients; } set { _taskContainerInfo.InternalRecipients = value; } }
        public TaskContainerService.Url[] Urls { get { return _taskContainerInfo.Urls; } set { _taskContainerInfo.Urls = value; } }
    }
}
