using System;
using System.Collections.Generic;
using RalnoTo.DiscussionService;



namespace RalnoTo
{
    /// <summary>
    /// Wrapper around RalnoTo.DiscussionService for manipulating discussions
    /// </summary>
    public class SdkDiscussion
    {
		#region Enums
        /// <summary>
        /// Represents the current ID type being used
        /// </summary>
        public enum IDType
        {
            /// <summary>
            /// Existing discussion, and the IDs passed are discussion IDs and post IDs respectively
            /// </summary>
            ExistingDiscussion,
            /// <summary>
            /// New discussion, the ID passed is the ID of the parent
            /// </summary>
            NewDiscussionParent
        }
		#endregion

		#region Fields
		/// <summary>
		/// The proxy is static, so one DiscussionClient is shared by every SdkDiscussion instance
		/// and the static methods.
		/// </summary>
		private static DiscussionClient _proxy = SdkUtilities.GetDiscussionProxy();
		private static DiscussionClient Proxy() => SdkUtilities.Renewed(ref _proxy, SdkUtilities.GetDiscussionProxy);
        /// <summary>
        /// Session token for this instance, set by the constructor and used by Save, Delete and
        /// GetNewPost.
        /// </summary>
        private string _token = string.Empty;
        private DiscussionInfo _discussionInfo = null;
        private OperationResult _lastOperationResult = null;
       
		#endregion 
		
		#region Constructors
        /// <summary>
        /// Create a new blank Discussion instance
        /// </summary>
        /// <param name="token">Session for the currently logged in user</param>
        public SdkDiscussion(string token)
        {
            // Stores the session token for this instance.
            _token = token;
            _discussionInfo = new DiscussionInfo();
        }

        /// <summary>
        /// Retrieve an existing discussion with posts that match the input IDs or a new
        /// discussion with default info for the parent.
        /// </summary>
        /// <param name="token">Session for the currently logged in user.</param>
        /// <param name="id">id of discussion or parent discussion</param>
        /// <param name="type">Type of ID being sent</param>
        /// <param name="postIDs">Post IDs that should only be attached during the retrieve</param>
        /// <param name="retrievalType">Type of retrieval to return for attachments."Full" and "Thumbnail" will only return image information for image types</param>
		public SdkDiscussion(Guid id, IDType type, string token, RetrievalType retrievalType, Guid[] postIDs)
        {
            _token = token;
            // Placeholders only; the service call supplies the actual arrays.
            DiscussionInfo[] results = new DiscussionInfo[1];
            OperationResult[] ors = new OperationResult[1];
            switch (type)
            {
                case (IDType.ExistingDiscussion):
                    // ChildIDs limits the posts returned to those in postIDs. Its effect when
                    // postIDs is null or empty depends on the service.
                    IDMessageRequestParentChildMultiple[] idsToRetrieve = new IDMessageRequestParentChildMultiple[]{
                        new IDMessageRequestParentChildMultiple(){ID = id, RetrievalType = retrievalType, ChildIDs = postIDs}																					
					};
					// Unlike SdkIssue, empty strings are passed as the first two arguments here.
					ors = Proxy().Retrieve(string.Empty, string.Empty, token, idsToRetrieve, out results);
                    break;
                case (IDType.NewDiscussionParent):
                    Guid[] ids = new Guid[] { id };
                    ors = Proxy().RetrieveDefaultInfo(string.Empty, string.Empty, token, ids, out results);
                    break;

            }

            // On failure _discussionInfo is null, and every property and instance method then
            // throws NullReferenceException; check LastOperationResult first.
            _discussionInfo = ors[0].Success ? results[0] : null;
            _lastOperationResult = ors[0];
        }
		#endregion 
		
        #region Static Methods/Functions
        public static List<SdkResult> Retrieve(string token, List<IDMessageRequestParentChildMultiple> IDs)
        {
            List<SdkResult> results = new List<SdkResult>();

            DiscussionInfo[] retreiveDiscussions = null;
            // Each result is mapped to its discussion through IndexInBatch, so the service may
            // return results in any order. The discussion is read even for failed items.
            OperationResult[] ors = Proxy().Retrieve(string.Empty, string.Empty, token, IDs.ToArray(), out retreiveDiscussions);

            foreach (OperationResult o in ors)
            {
                results.Add(new SdkResult()
                {
                    ID = o.ID,
                    IndexInBatch = o.IndexInBatch,
                    Message = o.Message,
                    ObjectID = o.ObjectID,
                    Success = o.Success,
                    ResultObject = retreiveDiscussions[o.IndexInBatch]
                });
            }

            return results;
        }

        public static List<SdkResult> RetrieveDefaultInfo(string token, List<Guid> IDs)
        {
            List<SdkResult> results = new List<SdkResult>();

            DiscussionInfo[] retreiveDiscussions = null;
            // Each ID is a parent ID; every result holds a skeleton DiscussionInfo for a new
            // discussion under that parent.
            OperationResult[] ors = Proxy().RetrieveDefaultInfo(string.Empty, string.Empty, token, IDs.ToArray(), out retreiveDiscussions);

            foreach (OperationResult o in ors)
            {
                results.Add(new SdkResult()
                {
                    ID = o.ID,
                    IndexInBatch = o.IndexInBatch,
                    Message = o.Message,
                    ObjectID = o.ObjectID,
                    Success = o.Success,
                    ResultObject = retreiveDiscussions[o.IndexInBatch]
                });
            }

            return results;
        }

        public static List<SdkResult> Create(string token, List<DiscussionInfo> Discussions)
        {
            List<SdkResult> results = new List<SdkResult>();

            // No discussion object is returned; a new discussion's ID is in ObjectID of the
            // matching result.
            OperationResult[] ors = Proxy().Create(string.Empty, string.Empty, token, Discussions.ToArray());

            foreach (OperationResult o in ors)
            {
                results.Add(new SdkResult()
                {
                    ID = o.ID,
                    IndexInBatch = o.IndexInBatch,
                    Message = o.Message,
                    ObjectID = o.ObjectID,
                    Success = o.Success
                });
            }

            return results;
        }

        public static List<SdkResult> Update(string token, List<DiscussionInfo> Discussions)
        {
            List<SdkResult> results = new List<SdkResult>();

            OperationResult[] ors = Proxy().Update(string.Empty, string.Empty, token, Discussions.ToArray());

            foreach (OperationResult o in ors)
            {
                results.Add(new SdkResult()
                {
                    ID = o.ID,
                    IndexInBatch = o.IndexInBatch,
                    Message = o.Message,
                    ObjectID = o.ObjectID,
                    Success = o.Success
                });
            }

            return results;
        }

        public static List<SdkResult> Delete(string token, Guid iD, string reason)
        {
            List<SdkResult> results = new List<SdkResult>();

            // IDToUseAsCurrent is always Guid.Empty here, so no replacement current ID is sent
            // with the deletion.
            DeletionMessageRequestSingle dr = new 
                DeletionMessageRequestSingle()
                {
                    DeletionReason = reason,
                    ID = iD,
                    IDToUseAsCurrent = Guid.Empty
                };
            
            OperationResult[] ors = Proxy().Delete(string.Empty, string.Empty, token, new DeletionMessageRequestSingle[] { dr });

            foreach (OperationResult o in ors)
            {
                results.Add(new SdkResult()
                {
                    ID = o.ID,
                    IndexInBatch = o.IndexInBatch,
                    Message = o.Message,
                    ObjectID = o.ObjectID,
                    Success = o.Success
                });
            }

            return results;
        }
        #endregion

        #region Casts
        /// <summary>
        /// Copies a custom field definition from the custom field service type to the discussion
        /// service type, because the two generated proxy types differ even though their fields
        /// match. A null input returns null. Fields are copied by assignment, so Selections is the
        /// same reference in both objects.
        /// </summary>
        public static RalnoTo.DiscussionService.CustomFieldDetail TransformCustomFieldDetail(RalnoTo.CustomFieldService.CustomFieldDetail cfd)
        {
            if (cfd != null)
            {
                return new RalnoTo.DiscussionService.CustomFieldDetail()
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
            return null;
        }
        #endregion

        #region Public Methods/Functions

        /// <summary>
        /// Save changes to data
        /// </summary>
        /// <returns></returns>
        public SdkResult Save()
        {
            // An empty ID means the discussion has not been created yet (or was deleted), so Save
            // creates it; any other ID updates it.
            if (_discussionInfo.ID != System.Guid.Empty)
            {
                DiscussionInfo[] Discussions = new DiscussionInfo[] { _discussionInfo };
                OperationResult[] ors = Proxy().Update(string.Empty, string.Empty, _token, Discussions);
                SdkResult result = new SdkResult()
                {
                    ID = ors[0].ID,
                    IndexInBatch = ors[0].IndexInBatch,
                    Message = ors[0].Message,
                    ObjectID = ors[0].ObjectID,
                    Success = ors[0].Success
                };
                _lastOperationResult = ors[0];
                return result;
            }
            else
            {
                DiscussionInfo[] Discussions = new DiscussionInfo[] { _discussionInfo };
                OperationResult[] ors = Proxy().Create(string.Empty, string.Empty, _token, Discussions);
                SdkResult result = new SdkResult()
                {
                    ID = ors[0].ID,
                    IndexInBatch = ors[0].IndexInBatch,
                    Message = ors[0].Message,
                    ObjectID = ors[0].ObjectID,
                    Success = ors[0].Success
                };
                //If it was successful, we know the current id is the returned objectid
                if (ors[0].Success)
                {
                    // Storing the new ID makes a later Save update this discussion instead of
                    // creating another.
                    _discussionInfo.ID = ors[0].ObjectID;
                }
                _lastOperationResult = ors[0];
                return result;
            }
        }

        public SdkResult Delete(string Reason)
        {
            DeletionMessageRequestSingle[] dr = new DeletionMessageRequestSingle[] 
            {
                new DeletionMessageRequestSingle()
                {
                    // The reason is passed through to the service unchanged; whether null or empty
                    // is accepted is decided there.
                    DeletionReason = Reason,
                    ID = ID,
                    IDToUseAsCurrent = Guid.Empty
                }
            };
            OperationResult[] ors = Proxy().Delete(string.Empty, string.Empty, _token, dr);
            SdkResult result = new SdkResult()
                {
                    ID = ors[0].ID,
                    IndexInBatch = ors[0].IndexInBatch,
                    Message = ors[0].Message,
                    ObjectID = ors[0].ObjectID,
                    Success = ors[0].Success
                };
            //if it succeeded, then set the id to an empty guid, so this item can no longer be saved, only retrieved again.
            if (ors[0].Success)
            {
                // An empty ID means a later Save would create a new discussion instead of updating
                // the deleted one.
                _discussionInfo.ID = System.Guid.Empty;
            }
            _lastOperationResult = ors[0];
            return result;
        }

        public SdkDiscussionPost GetNewPost()
        {
            // Asks the post service for a skeleton post whose parent is this discussion. The
            // discussion must already have an ID, because an unsaved one has Guid.Empty. This call
            // uses this instance's token.
            List<SdkResult> res = SdkDiscussionPost.RetrieveDefaultInfo(_token, new List<Guid> { this.ID });
            // res[0] is cast without checking Success, so a failed request gives a post wrapped
            // around a null or placeholder object, or throws on the cast.
            return new SdkDiscussionPost(_token, (RalnoTo.DiscussionPostService.DiscussionPostInfo)res[0].ResultObject);
        }
        #endregion
		
		#region Public Properties

        /// <summary>
        /// Returns the RalnoTo.DiscussionService.DiscussionInfo object.
        /// Since the underlying object used by the SDK is exposed on the object, it's more convenient to
        /// use the SDK object for working with data. This is only available if you need to use the object directly 
        /// e.g. to modify the underlying XML or when the Save() function does not complete the needed fucntionality,
        /// and you need to access the DiscussionClient (proxy) service directly.
        /// </summary>
        public DiscussionInfo DiscussionInformation
        {
            get { return _discussionInfo; }
        }

        /// <summary>
        /// ID of the Discussion
        /// </summary>
        public Guid ID
        {
            get { return _discussionInfo.ID; }
            set { _discussionInfo.ID = value; }
        }

        /// <summary>
        /// Name of the Discussion
        /// </summary>
        public string Name
        {
            get { return _discussionInfo.Name; }
            set { _discussionInfo.Name = value; }
        }

        /// <summary>
        /// Description of the Discussion
        /// </summary>
        public string Description
        {
            get { return _discussionInfo.Description; }
            set { _discussionInfo.Description = value; }
        }

        /// <summary>
        /// Sets or Gets if the Discussion is private
        /// </summary>
        public bool Private
        {
            get { return _discussionInfo.Private; }
            set { _discussionInfo.Private = value; }
        }

        /// <summary>
        /// ID of the Discussions parent
        /// </summary>
        public Guid ParentID
        {
            get { return _discussionInfo.ParentID; }
            set { _discussionInfo.ParentID = value; }
        }

        /// <summary>
        /// Gets or Sets the Priority of the discussion
        /// </summary>
        public PriorityEnum Priority
        {
            get { return _discussionInfo.Priority; }
            set { _discussionInfo.Priority = value; }
        }

        /// <summary>
        /// Gets the date modified.
        /// </summary>
        public DateTime DateModified
        {
            // Read-only: the service's TimeStamp is exposed as DateModified.
            get { return _discussionInfo.TimeStamp; }
        }

        /// <summary>
        /// Gets or sets the due date of the discussion.
        /// </summary>
        public DateTime DateDue
        {
            get { return _discussionInfo.DateDue; }
            set { _discussionInfo.DateDue = value; }
        }

        /// <summary>
        /// The date created.
        /// </summary>
        public DateTime DateCreated
        {
            get { return _discussionInfo.DateCreated; }
        }

        /// <summary>
        /// Custom Field definitions and values.
        /// </summary>
        public RalnoTo.DiscussionService.CustomFieldDetail[] CustomFields
        {
            get { return _discussionInfo.CustomFields; }
            set { _discussionInfo.CustomFields = value; }
        }

        /// <summary>
        /// The full name of the Discussion that shows all parent Discussions and this Discussion name. (ex. /Parent Discussion/Child Discussion/)
        /// </summary>
        public string FullPath
        {
            get { return _discussionInfo.FullPath; }
        }

        /// <summary>
        /// Sets if the Discussion should send an email about changes to it.
        /// </summary>
        public bool SendEmail
        {
            get { return _discussionInfo.SendEmail; }
            set { _discussionInfo.SendEmail = value; }
        }

        /// <summary>
        /// Gets the current thread id for replying to the discussion. 
        /// Generally used for more complicated post operations, such as 
        /// replying, or replying and closing.
        /// </summary>
        public Guid CurrentThreadID
        {
            // Read-only: the service supplies this value; it cannot be set through this wrapper.
            get { return _discussionInfo.CurrentThreadID; }
        }

        /// <summary>
        /// The OperationResult returned from the last operation called
        /// </summary>
        public OperationResult LastOperationResult 
        {
            get
            {
                return _lastOperationResult;
            }
        }

        public RetrievalType RetrievalTypeRequested
        {
            get { return _discussionInfo.RetrievalTypeRequested; }
        }

        /// <summary>
        /// Whether or not the discussion has no due date.
        /// </summary>
        public Boolean NoDueDate
        {
            get { return _discussionInfo.NoDueDate; }
            set { _discussionInfo.NoDueDate = value; }
        }

        /// <summary>
        /// Linked containers, ex, issues
        /// </summary>
        public LinkedContainer[] LinkedContainers
        {
            get { return _discussionInfo.LinkedContainers; }
        }

        /// <summary>
        /// Internal recipients for emails
        /// </summary>
        public UserItem[] InternalRecipients
        {
            get { return _discussionInfo.InternalRecipients; }
            set { _discussionInfo.InternalRecipients = value; }
        }

        /// <summary>
        /// Gets or sets a set of the discussion posts.
        /// </summary>
        public DiscussionPostInfo[] DiscussionPosts
        {
            get { return _discussionInfo.DiscussionPosts; }
            set { _discussionInfo.DiscussionPosts = value; }
        }

        public Url[] Urls
        {
            get { return _discussionInfo.Urls; }
            set { _discussionInfo.Urls = value; }
        }

		#endregion
    }
}
