using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using RalnoTo.DiscussionPostService;

namespace RalnoTo
{
    public class SdkDiscussionPost
    {
        #region Private members

        private string _token;
        /// <summary>
        /// Shared by all instances and static calls, like the container proxy.
        /// </summary>
        private static DiscussionPostClient _proxy = SdkUtilities.GetDiscussionPostProxy();
        private static DiscussionPostClient Proxy() => SdkUtilities.Renewed(ref _proxy, SdkUtilities.GetDiscussionPostProxy);
        /// <summary>
        /// Readonly fixes which info object this instance wraps; its fields can still change, so
        /// Save and Delete update the ID in place.
        /// </summary>
        private readonly DiscussionPostInfo _discussionPostInfo;

        #endregion

        #region Constructors

        /// <summary>
        /// This Constructor Creates a NEW DiscussionPost.
        /// When you create an instance if this class you must always specify teh
        /// login token to use
        /// </summary>
        /// <param name="token">The token to use for the new DiscussionPost which this object
        /// will represent</param>
        public SdkDiscussionPost(string token)
        {
            _token = token;
            // A new post starts with Guid.Empty as its ID, which makes Save create it.
            _discussionPostInfo = new DiscussionPostInfo();
        }

        /// <summary>
        /// This Constructor Retrieves an EXISTING DiscussionPost with the DiscussionPost ID specified
        /// it performs a Retrieve, when you create an instance of this class you must always specify the
        /// login token to use
        /// </summary>
        /// <param name="id">the DiscussionPost ID on which to perform this operation</param>
        /// <param name="token">The token to use which this object
        /// will reference</param>
        public SdkDiscussionPost(Guid id, string token)
        {
            _token = token;
            DiscussionPostInfo[] discussionPostInfoObjects = new DiscussionPostInfo[1];
            OperationResult[] operationResults = new OperationResult[1];
            var req = new IDMessageRequestParentChildMultiple[]
                          {
                              new IDMessageRequestParentChildMultiple
                                  {
                                      ID = id, 
                                      RetrievalType = RetrievalType.RetrieveParentAndAllChildrenInfo
                                  }
                          };
            operationResults = Proxy().Retrieve(token, req, out discussionPostInfoObjects);
            // On failure the info stays null for the life of this object, since the field is
            // readonly, so every property and instance method will throw; build a new instance
            // instead.
            _discussionPostInfo = operationResults[0].Success ? discussionPostInfoObjects[0] : null;
        }

        /// <summary>
        /// Wraps an info already held by the caller, such as one from a batch result, without a
        /// service call; the same object is shared, not copied.
        /// </summary>
        public SdkDiscussionPost(string token, DiscussionPostInfo discussionPostInfo)
        {
            _token = token;
            _discussionPostInfo = discussionPostInfo; 
        }

        #endregion

        #region Static methods

        /// <summary>
        /// Retrieve a list of DiscussionPosts from the list of DiscussionPostIDs
        /// </summary>
        /// <param name="token">the login token</param>
        /// <param name="IDs">a list of DiscussionPostIDs</param>
        /// <returns>a list of SdkResult</returns>
        public static List<SdkResult> Retrieve(string token, List<Guid> IDs, Guid DiscussionID)
        {
            List<SdkResult> results = new List<SdkResult>();
            DiscussionPostInfo[] discussionPostInfo;
            var req = new IDMessageRequestParentChildMultiple[]
                          {
                              new IDMessageRequestParentChildMultiple
                                  {
                                      // One request entry covers all the supplied post IDs, so
                                      // result indexes refer to that single entry, not to each ID
                                      // in the list.
                                      ID = DiscussionID,
                                      ChildIDs = IDs.ToArray(),
                                      RetrievalType = RetrievalType.RetrieveParentAndAllChildrenInfoForSuppliedChildIDs
                                  }
                          };
            OperationResult[] operationResult = Proxy().Retrieve(token, req, out discussionPostInfo);
            foreach (OperationResult result in operationResult)
            {
                results.Add(new SdkResult()
                {
                    ID = result.ID,
                    IndexInBatch = result.IndexInBatch,
                    Message = result.Message,
                    ObjectID = result.ObjectID,
                    Success = result.Success,
                    ResultObject = discussionPostInfo[result.IndexInBatch]
                });
            }
            return results;
        }

        /// <summary>
        /// Retrieve default information for a list of DiscussionPosts
        /// </summary>
        /// <param name="token">The login token</param>
        /// <param name="IDs">the list of DiscussionPost IDs</param>
        /// <returns>A List of SdkResult</returns>
        public static List<SdkResult> RetrieveDefaultInfo(string token, List<Guid> IDs)
        {
            List<SdkResult> results = new List<SdkResult>();
            DiscussionPostInfo[] discussionPostInfo;
            OperationResult[] operationResult = Proxy().RetrieveDefaultInfo(token, IDs.ToArray(), out discussionPostInfo);
            foreach (OperationResult result in operationResult)
            {
                results.Add(new SdkResult()
                {
                    ID = result.ID,
                    IndexInBatch = result.IndexInBatch,
                    Message = result.Message,
                    ObjectID = result.ObjectID,
                    Success = result.Success,
                    ResultObject = discussionPostInfo[result.IndexInBatch]
                });
            }
            return results;
        }

        /// <summary>
        /// Create new DiscussionPosts
        /// </summary>
        /// <param name="token">The login token</param>
        /// <param name="DiscussionPosts">a List of DiscussionPostInfo objects to create</param>
        /// <returns>A List of SdkResult</returns>
        public static List<SdkResult> Create(string token, List<DiscussionPostInfo> DiscussionPosts)
        {
            List<SdkResult> results = new List<SdkResult>();
            // New IDs come back in each result's ObjectID, matched by IndexInBatch; the supplied
            // infos are not changed.
            OperationResult[] operationResult = Proxy().Create(token, DiscussionPosts.ToArray());
            foreach (OperationResult result in operationResult)
            {
                results.Add(new SdkResult()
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
        /// Update a list of DiscussionPosts
        /// </summary>
        /// <param name="token">The login token</param>
        /// <param name="DiscussionPosts">a List of DiscussionPostInfo objects to update</param>
        /// <returns>A List of SdkResult</returns>
        public static List<SdkResult> Update(string token, List<DiscussionPostInfo> DiscussionPosts)
        {
            List<SdkResult> results = new List<SdkResult>();
            OperationResult[] operationResult = Proxy().Update(token, DiscussionPosts.ToArray());
            foreach (OperationResult result in operationResult)
            {
                results.Add(new SdkResult()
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
        /// Delete a list of DiscussionPosts with the provided DiscussionPost IDs
        /// </summary>
        /// <param name="token">The login token</param>
        /// <param name="IDs">the list of DiscussionPost IDs</param>
        /// <returns>A List of SdkResult</returns>
        public static List<SdkResult> Delete(string token, List<Guid> IDs)
        {
            List<SdkResult> results = new List<SdkResult>();
            OperationResult[] operationResult = Proxy().Delete(token, IDs.ToArray());
            foreach (OperationResult result in operationResult)
            {
                results.Add(new SdkResult()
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

        #endregion

        #region Instance methods

        /// <summary>
        /// Save the current DiscussionPost to the app
        /// </summary>
        /// <returns>Use the SdkResult returned to determine success or failure</returns>
        public SdkResult Save()
        {
            // An existing DiscussionPost is updated, a new one is created
            if (_discussionPostInfo.ID != Guid.Empty)
            {
                DiscussionPostInfo[] discussionPostInfo = new DiscussionPostInfo[] { _discussionPostInfo };
                OperationResult[] operationResult = Proxy().Update(_token, discussionPostInfo);
                SdkResult result = new SdkResult()
                {
                    ID = operationResult[0].ID,
                    IndexInBatch = operationResult[0].IndexInBatch,
                    Message = operationResult[0].Message,
                    ObjectID = operationResult[0].ObjectID,
                    Success = operationResult[0].Success
                };
                return result;
            }
            else
            {
                DiscussionPostInfo[] discussionPostInfo = new DiscussionPostInfo[] { _discussionPostInfo };
                OperationResult[] operationResult = Proxy().Create(_token, discussionPostInfo);
                SdkResult result = new SdkResult()
                {
                    ID = operationResult[0].ID,
                    IndexInBatch = operationResult[0].IndexInBatch,
                    Message = operationResult[0].Message,
                    ObjectID = operationResult[0].ObjectID,
                    Success = operationResult[0].Success
                };
                // Only a successful create stores the new ID, so a failed Save can simply be
                // retried as another create.
                if (operationResult[0].Success) { _discussionPostInfo.ID = operationResult[0].ObjectID; }
                return result;
            }
        }

        /// <summary>
        /// Delete the current DiscussionPost
        /// </summary>
        public SdkResult Delete()
        {
            // Deleting an unsaved post sends Guid.Empty to the service.
            Guid[] ids = new Guid[] { _discussionPostInfo.ID };
            OperationResult[] operationResult = Proxy().Delete(_token, ids);
            SdkResult result = new SdkResult()
            {
                ID = operationResult[0].ID,
                IndexInBatch = operationResult[0].IndexInBatch,
                Message = operationResult[0].Message,
                ObjectID = operationResult[0].ObjectID,
                Success = operationResult[0].Success
            };
            if (operationResult[0].Success)
            {
                // Clearing the ID lets a later Save recreate the post from the same content.
                _discussionPostInfo.ID = Guid.Empty;
            }
            return result;
        }

        #endregion

        #region Properties

        public DiscussionPostInfo DiscussionPostInfo { get { return _discussionPostInfo; } }
        public Guid ID { get { return _discussionPostInfo.ID; } set { _discussionPostInfo.ID = value; } }
        public DateTime DateModified { get { return _discussionPostInfo.TimeStamp; } }
        public DateTime DatePosted { get { return _discussionPostInfo.DatePosted; } set { _discussionPostInfo.DatePosted = value; } }
        public UserItem PostedBy { get { return _discussionPostInfo.PostedBy; } set { _discussionPostInfo.PostedBy = value; } }
        public Guid ParentID { get { return _discussionPostInfo.ParentID; } set { _discussionPostInfo.ParentID = value; } }
        public string Reference { get { return _discussionPostInfo.Reference; } set { _discussionPostInfo.Reference = value; } }
        public string Content { get { return _discussionPostInfo.Content; } set { _discussionPostInfo.Content = value; } }
        /// <summary>
        /// No setter, so linked containers are changed only by the service.
        /// </summary>
        public LinkedContainer[] LinkedContainers { get { return _discussionPostInfo.LinkedContainers; } }
        public Attachment[] Attachments { get { return _discussionPostInfo.Attachments; } set { _discussionPostInfo.Attachments = value; } }
        public Url[] Urls { get { return _discussionPostInfo.Urls; } set { _discussionPostInfo.Urls = value; } }

        #endregion
    }
}
