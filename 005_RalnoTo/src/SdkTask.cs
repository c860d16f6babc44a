using System;
using System.Collections.Generic;
using RalnoTo.TaskService;

namespace RalnoTo
{
    /// <summary>
    /// Class facilitating the CRUD operations for project management tasks.
    /// </summary>
    public class SdkTask
    {
        /// <summary>
        /// Describes type of identifier passed to a Task constructor.
        /// </summary>
        public enum IDType { ExistingTask, NewTaskParent }
        /// <summary>
        /// The proxy is created on first use, shared by all instances and recreated after a fault.
        /// </summary>
        private static TaskClient _proxy = SdkUtilities.GetTaskProxy();
        private static TaskClient Proxy() => SdkUtilities.Renewed(ref _proxy, SdkUtilities.GetTaskProxy);
        /// <summary>
        /// The token belongs to this instance, so each SdkTask acts with the token it was built with.
        /// </summary>
        private String _token;

        private TaskInfo _taskInfo;
        private OperationResult _lastOperationResult;

        /// <summary>
        /// Constructs a new task with an expiring token.
        /// </summary>
        /// <param name="token">An expiring authentication token.</param>
        public SdkTask(String token) 
        {
            _token = token;
            _taskInfo = new TaskInfo();
        }

        /// <summary>
        /// Constructs an already existing task.
        /// </summary>
        /// <param name="id">ID of the task to set any newly created task's projectID OR containerID to.</param>
        /// <param name="token">An expiring authentication token.</param>
        /// <param name="retrievalType"><see cref="RetrievalType"/></param>
        /// <param name="postIDs">IDs of posts to include in the request, can be null.</param>
        public SdkTask(Guid id, IDType type, String token, RetrievalType retrievalType, Guid[] postIDs)
        {
            _token = token;

            TaskInfo[] taskInfoArray = new TaskInfo[1];
            OperationResult[] opResults = new OperationResult[1];

            // The originating party is sent as the all-zero Guid in text form.
            string originatingParty = Guid.Empty.ToString();
            string componentCode = null;

            // The component code sent to the service depends on what the ID refers to. It is TASK
            // for an existing task and TASKCONTAINER for the parent of a new task.
            switch (type)
            {
                case IDType.ExistingTask:
                    componentCode = "TASK";

                    IDMessageRequestParentChildMultiple[] inputIDRetrieve = new IDMessageRequestParentChildMultiple[]
                    {
                        new IDMessageRequestParentChildMultiple()
                        {
                            ID = id,
                            RetrievalType = retrievalType,
                            ChildIDs = postIDs
                        }
                    };

                    opResults = Proxy().Retrieve(
                        originatingParty, componentCode, token, inputIDRetrieve, out taskInfoArray
                    );
                    break;

                case IDType.NewTaskParent:
                    componentCode = "TASKCONTAINER";

                    Guid[] inputIDsDefault = new Guid[] { id };
                    opResults = Proxy().RetrieveDefaultInfo(
                        originatingParty, componentCode, token, inputIDsDefault, out taskInfoArray
                    );

                    break;

            }

            // When the service reports failure, _taskInfo becomes null. Any property or Save call
            // after that throws, so callers should check LastOperationResult first.
            _taskInfo = opResults[0].Success ? taskInfoArray[0] : null;
            _lastOperationResult = opResults[0];
        }

        /// <summary>
        /// Retrieves existing task(s).
        /// </summary>
        /// <param name="token">An expiring authentication token.</param>
        /// <param name="IDs">Task IDs to retrieve.</param>
        /// <returns>List of SdkResult containing TaskInfo. Check the TaskInfo object and LastOperationResult to correctly process.</returns>
        public static List<SdkResult> Retrieve(string token, List<IDMessageRequestParentChildMultiple> IDs)
        {
            List<SdkResult> list = new List<SdkResult>();
            TaskInfo[] taskDetails;
            string originatingParty = Guid.Empty.ToString();
            string componentCode = "TASK";

            // retrieve individual task details
            OperationResult[] opResults = Proxy().Retrieve(
                originatingParty, componentCode, token, IDs.ToArray(), out taskDetails);

            // Each result is matched to its task through IndexInBatch, which must be a valid index
            // into taskDetails. Results from failed items still read that slot.
            foreach (OperationResult op in opResults) 
            {
                list.Add(new SdkResult
                { 
                    ID = op.ID, 
                    IndexInBatch = op.IndexInBatch, 
                    Message = op.Message, 
                    ObjectID = op.ObjectID, 
                    Success = op.Success, 
                    ResultObject = taskDetails[op.IndexInBatch] 
                });            
            }

            return list;
        }

        /// <summary>
        /// Retrieves default instance of new task.
        /// </summary>
        /// <param name="token">An expiring authentication token.</param>
        /// <param name="IDs">ProjectIDs or ContainerIDs to construct the default item origin, i.e. project or container.</param>
        /// <returns>List of SdkResult containing TaskInfo. Check the TaskInfo object and LastOperationResult to correctly process.</returns>
        public static List<SdkResult> RetrieveDefaultInfo(string token, List<Guid> IDs)
        {
            List<SdkResult> list = new List<SdkResult>();
            TaskInfo[] taskDetails;
            string originatingParty = Guid.Empty.ToString();
            string componentCode = "TASKCONTAINER";

            // retrieve individual task details
            OperationResult[] opResults = Proxy().RetrieveDefaultInfo(
                originatingParty, componentCode, token, IDs.ToArray(), out taskDetails);

            // IndexInBatch is used the same way as in Retrieve and must stay within the bounds of
            // taskDetails.
            foreach (OperationResult op in opResults)
            {
                list.Add(new SdkResult
                {
                    ID = op.ID,
                    IndexInBatch = op.IndexInBatch,
                    Message = op.Message,
                    ObjectID = op.ObjectID,
                    Success = op.Success,
                    ResultObject = taskDetails[op.IndexInBatch]
                });
            }

            return list;
        }

        /// <summary>
        /// Creates tasks based on the information supplied.
        /// </summary>
        /// <param name="token">An expiring authentication token.</param>
        /// <param name="Tasks">TaskInfo objects to create.</param>
        /// <returns>List of SdkResult containing operation status.</returns>
        public static List<SdkResult> Create(string token, List<TaskInfo> Tasks)
        {
            List<SdkResult> list = new List<SdkResult>();
            string originatingParty = Guid.Empty.ToString();
            string componentCode = null;

            // A null component code is passed here, unlike Save, which passes TASK.
            OperationResult[] opResults = Proxy().Create(
                originatingParty, componentCode, token, Tasks.ToArray());

            foreach (OperationResult op in opResults)
            {
                list.Add(new SdkResult
                {
                    ID = op.ID,
                    IndexInBatch = op.IndexInBatch,
                    Message = op.Message,
                    ObjectID = op.ObjectID,
                    Success = op.Success
                });
            }

            return list;
        }

        /// <summary>
        /// Updats tasks based on the information supplied.
        /// </summary>
        /// <param name="token">An expiring authentication token.</param>
        /// <param name="Tasks">TaskInfo objects to update.</param>
        /// <returns>List of SdkResult containing operation status.</returns>
        public static List<SdkResult> Update(string token, List<TaskInfo> Tasks)
        {
            List<SdkResult> list = new List<SdkResult>();
            string originatingParty = Guid.Empty.ToString();
            string componentCode = "TASK";

            OperationResult[] opResults = Proxy().Update(
                originatingParty, componentCode, token, Tasks.ToArray());

            foreach (OperationResult op in opResults)
            {
                list.Add(new SdkResult
                {
                    ID = op.ID,
                    IndexInBatch = op.IndexInBatch,
                    Message = op.Message,
                    ObjectID = op.ObjectID,
                    Success = op.Success
                });
            }

            return list;
        }

        /// <summary>
        /// Deletes task(s).
        /// </summary>
        /// <param name="token">An expiring authentication token.</param>
        /// <param name="iD">Task ID to delete.</param>
        /// <param name="reason">Business reason for deletion, gets recorded in audit log.</param>
        /// <returns>List of SdkResult containing operation status.</returns>
        public static List<SdkResult> Delete(string token, Guid iD, string reason)
        {
            List<SdkResult> list = new List<SdkResult>();
            string originatingParty = Guid.Empty.ToString();
            // This code is mixed-case, while the instance Delete passes TASK.
            string componentCode = "Task";

            DeletionMessageRequestSingle delMsg = new DeletionMessageRequestSingle()
            {
                DeletionReason = reason,
                ID = iD,
                IDToUseAsCurrent = Guid.Empty
            };

            // Only one deletion is sent, so the list usually holds one result. IDToUseAsCurrent is
            // the all-zero Guid.
            OperationResult[] opResults = Proxy().Delete(
                originatingParty, componentCode, token, new DeletionMessageRequestSingle[] { delMsg });

            foreach (OperationResult op in opResults)
            {
                list.Add(new SdkResult
                {
                    ID = op.ID,
                    IndexInBatch = op.IndexInBatch,
                    Message = op.Message,
                    ObjectID = op.ObjectID,
                    Success = op.Success
                });
            }

            return list;
        }

        /// <summary>
        /// Transforms a CustomFieldDetail to a CustomFieldDetail suitable for TaskInfo.CustomFields.
        /// </summary>
        /// <param name="cfd">Custom field detail to transform.</param>
        /// <returns>Task compatible custom field detail.</returns>
        public static CustomFieldDetail TransformCustomFieldDetail(RalnoTo.CustomFieldService.CustomFieldDetail cfd)
        {
            // A null input gives null, so a caller can map a list of fields without filtering them
            // first.
            if (cfd != null)
            {
                // The input is copied field by field because the two services use different proxy
                // types with the same shape.
                return new CustomFieldDetail()
                {
                    Name = cfd.Name,
                    Description = cfd.Description,
                    GroupID = cfd.GroupID,
                    GroupName = cfd.GroupName,
                    DataType = cfd.DataType,
                    DefaultValue = cfd.DefaultValue,
                    InputMethod = cfd.InputMethod,
                    Mandatory = cfd.Mandatory,
                    MinCharacters = cfd.MinCharacters,
                    MaxCharacters = cfd.MaxCharacters,
                    Value = cfd.Value,
                    Selections = cfd.Selections,
                    SelectionEndMarker = cfd.SelectionEndMarker,
                    SelectionStartMarker = cfd.SelectionStartMarker,
                    SelectionStringGuidSeparator = cfd.SelectionStringGuidSeparator,
                    ID = cfd.ID
                };
            }
            else return null;
        }

        /// <summary>
        /// Saves the current instance of a task. If the task is new, it will be created. If already created, it will be updated.
        /// Auto-generates a backing task post.
        /// </summary>
        /// <returns>Result containing task information.</returns>
        public SdkResult Save()
        {
            // The ID decides the operation: a zero Guid means the task has never been saved and is
            // created, and any other value means it is updated.
            if (_taskInfo.ID != Guid.Empty)
            {
                TaskInfo[] var = new TaskInfo[] { _taskInfo };

                // task already exists, update rather than create
                OperationResult[] opResults = Proxy().Update(Guid.Empty.ToString(), "TASK", _token, var);

                SdkResult results = new SdkResult()
                {
                    ID = opResults[0].ID,
                    IndexInBatch = opResults[0].IndexInBatch,
                    Message = opResults[0].Message,
                    ObjectID = opResults[0].ObjectID,
                    Success = opResults[0].Success
                };
                _lastOperationResult = opResults[0];

                return results;
            }
            else
            {
                TaskInfo[] var = new TaskInfo[] { _taskInfo };

                OperationResult[] opResults = Proxy().Create(Guid.Empty.ToString(), "TASK", _token, var);

                SdkResult results = new SdkResult()
                {
                    ID = opResults[0].ID,
                    IndexInBatch = opResults[0].IndexInBatch,
                    Message = opResults[0].Message,
                    ObjectID = opResults[0].ObjectID,
                    Success = opResults[0].Success
                };

                // Storing the new ObjectID means the next Save on this instance updates the task
                // instead of creating a duplicate.
                if (opResults[0].Success) { _taskInfo.ID = opResults[0].ObjectID; }

                _lastOperationResult = opResults[0];

                return results;
            }
        }

        /// <summary>
        /// Deletes the task represented by this instance.
        /// </summary>
        /// <param name="Reason">The reason for task deletion.</param>
        /// <returns>Result containing information on the operation.</returns>
        public SdkResult Delete(string Reason)
        {
            DeletionMessageRequestSingle[] deletionMessage = new DeletionMessageRequestSingle[] { new DeletionMessageRequestSingle()
            {
                DeletionReason = Reason,
                ID = ID,
                IDToUseAsCurrent = Guid.Empty
            }};

            OperationResult[] results = Proxy().Delete(Guid.Empty.ToString(), "TASK", _token, deletionMessage);

            SdkResult sdkResult = new SdkResult()
            {
                ID = results[0].ID,
                IndexInBatch = results[0].IndexInBatch,
                Message = results[0].Message,
                ObjectID = results[0].ObjectID,
                Success = results[0].Success
            };

            // Resetting the ID to zero means a later Save creates the task again rather than
            // updating the deleted one.
            if (results[0].Success) { _taskInfo.ID = Guid.Empty; }

            _lastOperationResult = results[0];

            return sdkResult;
        }

        /// <summary>
        /// Gets the information for a new default post for the task represented by this instance.
        /// </summary>
        /// <returns>Default post instance.</returns>
        public SdkTaskPost GetNewPost()
        {
            // The task ID is sent as the parent of the default post, so the task should already be
            // saved with a nonzero ID. Only the first result is used, and its ResultObject is cast
            // to TaskPostInfo whether or not the call succeeded.
            List<SdkResult> rtn = SdkTaskPost.RetrieveDefaultInfo(_token, new List<Guid>() { ID });

            return new SdkTaskPost(_token, (RalnoTo.TaskPostService.TaskPostInfo)rtn[0].ResultObject);
        }

        /// <summary>
        /// Gets the TaskInfo object accessed by this instance.
        /// </summary>
        public TaskInfo TaskInformation { get { return _taskInfo; } }

        /// <summary>
        /// Gets or sets the ID of the task represented by this instance. As a setter, only relevant when processing new tasks that have posts.
        /// </summary>
        public Guid ID { get { return _taskInfo.ID; } set { _taskInfo.ID = value; } }

        /// <summary>
        /// Gets or sets the name of the task represented by this instance.
        /// </summary>
        public string Name { get { return _taskInfo.Name; } set { _taskInfo.Name = value; } }

        /// <summary>
        /// Gets or sets the description of the task represented by this instance.
        /// </summary>
        public string Description { get { return _taskInfo.Description; } set { _taskInfo.Description = value; } }

        /// <summary>
        /// Gets or sets if the task represented by this instance is private.
        /// </summary>
        public bool Private { get { return _taskInfo.Private; } set { _taskInfo.Private = value; } }

        /// <summary>
        /// Gets or sets the parent ID of the task represented by this instance. ParentID is usually the same as the ContainerID or the ID of the parent or container.
        /// </summary>
        public Guid ParentID { get { return _taskInfo.ParentID; } set { _taskInfo.ParentID = value; } }

        /// <summary>
        /// Gets or sets the priority of the task represented by this instance.
        /// </summary>
        public PriorityEnum Priority { get { return _taskInfo.Priority; } set { _taskInfo.Priority = value; } }

        /// <summary>
        /// Gets the timestamp of the last change to the task represented by this instance.
        /// </summary>
        public DateTime DateModified { get { return _taskInfo.TimeStamp; } }

        /// <summary>
        /// Gets or sets the due date of the task represented by this instance.
        /// </summary>
        public DateTime DateDue { get { return _taskInfo.DateDue; } set { _taskInfo.DateDue = value; } }

        /// <summary>
        /// Gets the creation timestamp of the task represented by this instance.
        /// </summary>
        public DateTime DateCreated { get { return _taskInfo.DateCreated; } }

        /// <summary>
        /// Gets or sets the custom field details of the task represented by this instance.
        /// </summary>
        public CustomFieldDetail[] CustomFields { get { return _taskInfo.CustomFields; } set { _taskInfo.CustomFields = value; } }

        /// <summary>
        /// Gets the full path of the task represented by this instance.
        /// </summary>
        public string FullPath { get { return _taskInfo.FullPath; } }

        /// <summary>
        /// Gets or sets if an email should be sent for changes pertaining to the task represented by this instance. 
        /// Ignored if not using posts.
        /// </summary>
        public bool SendEmail { get { return _taskInfo.SendEmail; } set { _taskInfo.SendEmail = value; } }

        /// <summary>
        /// Gets the ID of the current post thread in use by the task represented by this instance.
        /// </summary>
        public Guid CurrentThreadID { get { return _taskInfo.CurrentThreadID; } }

        /// <summary>
        /// Gets the last operation result after an operation is performed on the instance of this task.
        /// </summary>
        public OperationResult LastOperationResult { get { return _lastOperationResult; } }

        /// <summary>
        /// Gets the requested retrieval type.
        /// </summary>
        public RetrievalType RetrievalTypeRequested { get { return _taskInfo.RetrievalTypeRequested; } }

        /// <summary>
        /// Gets or sets if a response is required on the task represented by this instance.
        /// </summary>
        public bool ResponseRequired { get { return _taskInfo.ResponseRequired; } set { _taskInfo.ResponseRequired = value; } }

        /// <summary>
        /// Gets or sets if forwarding of the task represented by this instance is disabled. Ignored if not using posts.
        /// </summary>
        public bool DisableForwarding { get { return _taskInfo.DisableForwarding; } set { _taskInfo.DisableForwarding = value; } }

        /// <summary>
        /// Gets or sets the current assignee of the task represented by this instance.
        /// </summary>
        public Guid AssignedTo { get { return _taskInfo.AssignedTo; } set { _taskInfo.AssignedTo = value; } }

        /// <summary>
        /// Gets or sets the TaskPostInfo collection of the task represented by this instance.
        /// </summary>
        public TaskPostInfo[] TaskPosts { get { return _taskInfo.TaskPosts; } set { _taskInfo.TaskPosts = value; } }

        /// <summary>
        /// Gets the information of all projects or containers linked to the task represented by this instance.
        /// </summary>
        public LinkedContainer[] LinkedContainers { get { return _taskInfo.LinkedContainers; } }

        /// <summary>
        /// Gets or sets the URL details of the task represented by this instance.
        /// </summary>
        public Url[] Urls { get { return _taskInfo.Urls; } set { _taskInfo.Urls = value; } }
    }
}
