using System;
using System.Collections.Generic;
using RalnoTo.TaskPostService;

namespace RalnoTo
{
    /// <summary>
    /// Wrapper around one TaskPostInfo with static batch helpers. The token is held per instance.
    /// </summary>
    public class SdkTaskPost
    {
        /// <summary>
        /// Authorisation token supplied to this instance's constructor.
        /// </summary>
        private readonly string _token;
        private readonly TaskPostInfo _taskPostInfo;
        private static TaskPostClient _proxy = SdkUtilities.GetTaskPostProxy();

        private static TaskPostClient Proxy() => SdkUtilities.Renewed(ref _proxy, SdkUtilities.GetTaskPostProxy);

        /// <summary>
        /// Create a new instance of a TaskPost
        /// </summary>
        /// <param name="token">Authorisation token</param>
        public SdkTaskPost(string token)
        {
            _token = token;
            _taskPostInfo = new TaskPostInfo();
        }

        /// <summary>
        /// Create a new instance of the provided TaskPostInfo
        /// </summary>
        /// <param name="token">Authorisation token</param>
        /// <param name="taskPostInfo">TaskPostInfo already prepared</param>
        public SdkTaskPost(string token, TaskPostInfo taskPostInfo)
        {
            _token = token;
            // Holds the caller's object itself, so later changes made either way are seen by both.
            _taskPostInfo = taskPostInfo;
        }

		/// <summary>
		/// Retrieve the details for the task post defined by the GUID passed in
		/// </summary>
		/// <param name="id">Guid ID of the task post</param>
		/// <param name="token">Authorisation token</param>
		public SdkTaskPost(Guid id, string token)
		{
			_token = token;
		    var taskPosts = new TaskPostInfo[1];
		    OperationResult[] results;
            // Only the parent task post is requested by ID here; a failed retrieve leaves the info
            // null and every property throws.
            results = Proxy().Retrieve(Guid.Empty.ToString(), "TASK", token, new IDMessageRequestParentChildMultiple[] { new IDMessageRequestParentChildMultiple { ID = id, RetrievalType = RetrievalType.RetrieveParentAndAllChildrenInfo } }, out taskPosts);
		    _taskPostInfo = results[0].Success ? taskPosts[0] : null;
		}

		/// <summary>
		/// Get the details for the task posts defined by the GUIDs passed in
		/// </summary>
		/// <param name="token">Authorisation token</param>
		/// <param name="IDs">Generic list of GUID IDs of the task posts to retrieve info for</param>
		/// <param name="TaskID">Guid ID of the task that the post belogs to</param>
		/// <returns>List of SdkResults</returns>
        public static List<SdkResult> Retrieve(string token, List<Guid> IDs, Guid TaskID)
        {
            List<SdkResult> results = new List<SdkResult>();
            TaskPostInfo[] taskPosts;
            // A single parent-child request, so the returned batch layout is decided by the
            // service rather than by IDs order.
            var r = Proxy().Retrieve(Guid.Empty.ToString(), "TASK", token, new IDMessageRequestParentChildMultiple[] { new IDMessageRequestParentChildMultiple { ID = TaskID, ChildIDs = IDs.ToArray(), RetrievalType = RetrievalType.RetrieveParentAndAllChildrenInfoForSuppliedChildIDs } }, out taskPosts);

            foreach (var result in r)
            {
                results.Add(new SdkResult
                {
                    ID = result.ID,
                    IndexInBatch = result.IndexInBatch,
                    Message = result.Message,
                    ObjectID = result.ObjectID,
                    Success = result.Success,
                    ResultObject = taskPosts[result.IndexInBatch]
                });
            }
            return results;
        }

        /// <summary>
        /// Retrieve a generic list of default info objects
        /// </summary>
        /// <param name="token">Authorisation token</param>
        /// <param name="IDs">Generic List of Guid IDs of the default info objects to retrieve</param>
        /// <returns>A generic list of SdkResults, holding the results of each attempt to retrieve each object info</returns>
        public static List<SdkResult> RetrieveDefaultInfo(string token, List<Guid> IDs)
        {
            List<SdkResult> results = new List<SdkResult>();
            TaskPostInfo[] taskPosts;
            // The first two arguments pass an empty-GUID string and null, as in the other calls.
            var r = Proxy().RetrieveDefaultInfo(Guid.Empty.ToString(), null, token, IDs.ToArray(), out taskPosts);

            foreach (var result in r)
            {
                results.Add(new SdkResult
                {
                    ID = result.ID,
                    IndexInBatch = result.IndexInBatch,
                    Message = result.Message,
                    ObjectID = result.ObjectID,
                    Success = result.Success,
                    ResultObject = taskPosts[result.IndexInBatch]
                });
            }
            return results;
        }

        /// <summary>
        /// Creates a generic list of TaskPosts
        /// </summary>
        /// <param name="token">Authorisation token</param>
        /// <param name="TaskPosts">Generic List of TaskPost definitions to create</param>
        /// <returns>A generic list of SdkResults, holding the results of each attempt to create each task post item</returns>
		public static List<SdkResult> Create(string token, List<TaskPostInfo> TaskPosts)
        {
            List<SdkResult> results = new List<SdkResult>();
            var r = Proxy().Create(Guid.Empty.ToString(), null, token, TaskPosts.ToArray());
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
        /// Updates a generic list of TaskPosts
        /// </summary>
        /// <param name="token">Authorisation token</param>
        /// <param name="TaskPosts">Generic List of TaskPost definitions to update</param>
        /// <returns>A generic list of SdkResults, holding the results of each attempt to update each task post item</returns>
        public static List<SdkResult> Update(string token, List<TaskPostInfo> TaskPosts)
        {
            List<SdkResult> results = new List<SdkResult>();
            var r = Proxy().Update(Guid.Empty.ToString(), null, token, TaskPosts.ToArray());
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
		/// Saves the current task post object to the server, creating a new task post or updating it depending upon whether it already exists.
		/// </summary>
		/// <returns>SdkResult object containing the result of the attempt to save the task post.</returns>
		public SdkResult Save()
		{
			// Update results do not change any local state.
			if (_taskPostInfo.ID != Guid.Empty)
			{
			    var tasks = new TaskPostInfo[1] { _taskPostInfo };
                var r = Proxy().Update(Guid.Empty.ToString(), null, _token, tasks);

				return new SdkResult
				{
					ID = r[0].ID, IndexInBatch = r[0].IndexInBatch, Message = r[0].Message, ObjectID = r[0].ObjectID, Success = r[0].Success
				};
            }

            //Save new task post
		    var singlePost = new TaskPostInfo[1] { _taskPostInfo };
            var resultsNewPost = Proxy().Create(Guid.Empty.ToString(), null, _token, singlePost);

			SdkResult saveResult = new SdkResult { ID = resultsNewPost[0].ID, IndexInBatch = resultsNewPost[0].IndexInBatch, Message = resultsNewPost[0].Message, ObjectID = resultsNewPost[0].ObjectID, Success = resultsNewPost[0].Success };

			if (resultsNewPost[0].Success)
			{
				_taskPostInfo.ID = resultsNewPost[0].ObjectID;
			}
			return saveResult;
		}

		/// <summary>
		/// Gets the current TaskPostInfo object.
		/// </summary>
		public TaskPostInfo TaskPostInfo { get { return _taskPostInfo; } }

		/// <summary>
		/// Gets or sets the ID of the post in the IxveZo system using a Guid.
		/// </summary>
		public Guid ID { get { return _taskPostInfo.ID; } set { _taskPostInfo.ID = value; } }

		/// <summary>
		/// Gets the last modified date of the post from the IxveZo system.
		/// </summary>
		public DateTime DateModified { get { return _taskPostInfo.TimeStamp; } }

		/// <summary>
		/// Gets or sets the date that the post was posted to the task from the IxveZo system.
		/// </summary>
		public DateTime DatePosted { get { return _taskPostInfo.DatePosted; } set { _taskPostInfo.DatePosted = value; } }

		/// <summary>
		/// Gets or sets the UserItem that the post was posted by from the IxveZo system.
		/// </summary>
		public UserItem PostedBy { get { return _taskPostInfo.PostedBy; } set { _taskPostInfo.PostedBy = value; } }

		/// <summary>
		/// Gets or sets the ID of the task that this post is posted to in the IxveZo system using a Guid.
		/// </summary>
        public Guid ParentID { get { return _taskPostInfo.ParentID; } set { _taskPostInfo.ParentID = value; } }

		/// <summary>
		/// Gets or sets the reference of the post from the IxveZo system.
		/// </summary>
        public string Reference { get { return _taskPostInfo.Reference; } set { _taskPostInfo.Reference = value; } }

		/// <summary>
		/// Gets or sets the main content of the post from the IxveZo system.
		/// </summary>
        public string Content { get { return _taskPostInfo.Content; } set { _taskPostInfo.Content = value; } }

		/// <summary>
		/// Gets an array of LinkedContainer objects related to this post from the IxveZo system.
		/// </summary>
        public LinkedContainer[] LinkedContainers { get { return _taskPostInfo.LinkedContainers; } }

		/// <summary>
		/// Gets or sets an array of Attachment objects associated with this post from the IxveZo system.
		/// </summary>
        public Attachment[] Attachments { get { return _taskPostInfo.Attachments; } set { _taskPostInfo.Attachments = value; } }

		/// <summary>
		/// Gets or sets the percentage complete of this task post.
		/// </summary>
        public int PercentageComplete { get { return _taskPostInfo.PercentageComplete; } set { _taskPostInfo.PercentageComplete = value; } }

		/// <summary>
		/// Gets or sets an array of Url objects associated with this post from the IxveZo system.
		/// </summary>
        public Url[] Urls { get { return _taskPostInfo.Urls; } set { _taskPostInfo.Urls = value; } }
    }
}
