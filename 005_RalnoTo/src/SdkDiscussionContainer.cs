using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using RalnoTo.DiscussionContainerService;

namespace RalnoTo
{
    public class SdkDiscussionContainer
    {
        #region Private members

        private string _token;
        private DiscussionContainerInfo _discussionContainerInfo = null;
        /// <summary>
        /// The proxy is static, so every instance and every static call on this class shares one
        /// client; the token, not the client, carries the user.
        /// </summary>
        private static DiscussionContainerClient _proxy = SdkUtilities.GetDiscussionContainerProxy();
        private static DiscussionContainerClient Proxy() => SdkUtilities.Renewed(ref _proxy, SdkUtilities.GetDiscussionContainerProxy);
        private OperationResult _lastOperationResult = null;

        #endregion

        #region Constructors

        /// <summary>
        /// This Constructor Creates a NEW DiscussionContainer.
        /// When you create an instance if this class you must always specify teh
        /// login token to use
        /// </summary>
        /// <param name="token">The token to use for the new DiscussionContainer which this object
        /// will represent</param>
        public SdkDiscussionContainer(string token)
        {
            _token = token;
            // A new container starts with Guid.Empty as its ID, which is what makes Save choose
            // Create rather than Update.
            _discussionContainerInfo = new DiscussionContainerInfo();
            // New containers default to a project parent; set ParentType and ParentID before Save
            // to attach elsewhere.
            _discussionContainerInfo.ParentType = DiscussionContainerParentType.PROJECT;
        }

        /// <summary>
        /// This Constructor Retrieves an EXISTING or creates a new DiscussionContainer with the DiscussionContainer ID specified
        /// it performs a Retrieve or a Retrieve Default Info depending on the value specified in the
        /// IDType parameter.
        /// if you supply a NewDiscussionContainerID, we retrieve some defaults, which you can then amend and Save.
        /// When you create an instance of this class you must always specify the
        /// login token to use
        /// </summary>
        /// <param name="discussionContainerID">the DiscussionContainer ID on which to perform this operation</param>
        /// <param name="type">a selection from the IDType enum, the value you use determines how the constructor behaves</param>
        /// <param name="token">The token to use for the DiscussionContainer which this object
        /// will represent</param>
        public SdkDiscussionContainer(Guid discussionContainerID, IDType type, string token)
        {
            _token = token;

            Guid[] ids = new Guid[] { discussionContainerID };
            DiscussionContainerInfo[] discussionContainerInfos = new DiscussionContainerInfo[1];
            OperationResult[] operationResults = new OperationResult[1];
            // Any IDType value other than the two handled leaves operationResults holding a null
            // at index 0, so the read below throws.
            switch (type)
            {
                case IDType.ExistingDiscussionContainer:
                    operationResults = Proxy().Retrieve(token, ids, out discussionContainerInfos);
                    break;
                // The enum value 4 is cast straight to DiscussionContainerParentType below, so
                // this member's number has to stay equal to the matching parent type value.
                case IDType.NewDiscussionContainerParentIsProject:
                    KeyValuePair<Guid, DiscussionContainerParentType>[] parents = 
                        new KeyValuePair<Guid, DiscussionContainerParentType>[] 
                        { new KeyValuePair<Guid, DiscussionContainerParentType>(discussionContainerID, 
                            (DiscussionContainerParentType)type) };
                    operationResults = Proxy().RetrieveDefaultInfo(token, parents, out discussionContainerInfos);
                    break;
            }
            // On failure the info is null, so every property getter and instance method will throw
            // until a successful Retrieve replaces it; check LastOperationResult first.
            _discussionContainerInfo = operationResults[0].Success ? discussionContainerInfos[0] : null;
            _lastOperationResult = operationResults[0];
        }

        #endregion

        #region Static methods

        /// <summary>
        /// Retrieve a list of DiscussionContainerInfo with the supplied DiscussionContainer IDs
        /// </summary>
        /// <param name="token">The login token</param>
        /// <param name="IDs">the list of DiscussionContainer IDs</param>
        /// <returns>A List of SdkResult</returns>
        public static List<SdkResult> RetrieveDefaultInfo(string token, List<KeyValuePair<Guid, DiscussionContainerParentType>> IDs)
        {
            List<SdkResult> results = new List<SdkResult>();
            DiscussionContainerInfo[] discussionContainerInfo;
            // Results are matched to returned infos by IndexInBatch, so the returned array must be
            // indexed by the position of each request in the batch.
            OperationResult[] operationResult = Proxy().RetrieveDefaultInfo(token, IDs.ToArray(), out discussionContainerInfo);
            foreach (OperationResult result in operationResult)
            {
                results.Add(new SdkResult()
                {
                    ID = result.ID,
                    IndexInBatch = result.IndexInBatch,
                    Message = result.Message,
                    ObjectID = result.ObjectID,
                    Success = result.Success,
                    ResultObject = discussionContainerInfo[result.IndexInBatch]
                });
            }
            return results;
        }

        /// <summary>
        /// Retrieve a list of DiscussionContainerInfo with the supplied DiscussionContainer IDs
        /// </summary>
        /// <param name="token">The login token</param>
        /// <param name="IDs">the list of DiscussionContainer IDs</param>
        /// <returns>A List of SdkResult</returns>
        public static List<SdkResult> Retrieve(string token, List<Guid> IDs)
        {
            List<SdkResult> results = new List<SdkResult>();
            DiscussionContainerInfo[] discussionContainerInfo;
            // An empty list still makes one service call and simply yields an empty result list.
            OperationResult[] operationResult = Proxy().Retrieve(token, IDs.ToArray(), out discussionContainerInfo);
            foreach (OperationResult result in operationResult)
            {
                results.Add(new SdkResult()
                {
                    ID = result.ID,
                    IndexInBatch = result.IndexInBatch,
                    Message = result.Message,
                    ObjectID = result.ObjectID,
                    Success = result.Success,
                    ResultObject = discussionContainerInfo[result.IndexInBatch]
                });
            }
            return results;
        }

        /// <summary>
        /// Delete a list of DiscussionContainers with the provided DiscussionContainer IDs
        /// </summary>
        /// <param name="token">The login token</param>
        /// <param name="IDs">the list of DiscussionContainer IDs</param>
        /// <returns>A List of SdkResult</returns>
        public static List<SdkResult> Delete(string token, List<Guid> IDs)
        {
            List<SdkResult> results = new List<SdkResult>();
            // Each result reports its own success, so one failed ID does not stop the others from
            // being reported.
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

        /// <summary>
        /// Create new DiscussionContainers
        /// </summary>
        /// <param name="token">The login token</param>
        /// <param name="DiscussionContainers">a List of DiscussionContainerInfo objects to create</param>
        /// <returns>A List of SdkResult</returns>
        public static List<SdkResult> Create(string token, List<DiscussionContainerInfo> DiscussionContainers)
        {
            List<SdkResult> results = new List<SdkResult>();
            // The supplied infos are not given their new IDs here; read ObjectID from each result,
            // matched by IndexInBatch.
            OperationResult[] operationResult = Proxy().Create(token, DiscussionContainers.ToArray());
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
        /// Update a list of DiscussionContainers
        /// </summary>
        /// <param name="token">The login token</param>
        /// <param name="DiscussionContainers">a List of DiscussionContainerInfo objects to update</param>
        /// <returns>A List of SdkResult</returns>
        public static List<SdkResult> Update(string token, List<DiscussionContainerInfo> DiscussionContainers)
        {
            List<SdkResult> results = new List<SdkResult>();
            OperationResult[] operationResult = Proxy().Update(token, DiscussionContainers.ToArray());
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
        /// Retrieve a DiscussionContainer object,
        /// we use the ID of the current DiscussionContainer that this object is representing
        /// </summary>
        public SdkResult Retrieve()
        {
            Guid[] ids = new Guid[] { _discussionContainerInfo.ID };
            DiscussionContainerInfo[] discussionContainerInfos = new DiscussionContainerInfo[1];
            OperationResult[] operationResults = Proxy().Retrieve(_token, ids, out discussionContainerInfos);
            SdkResult result = new SdkResult()
            {
                ID = operationResults[0].ID,
                IndexInBatch = operationResults[0].IndexInBatch,
                Message = operationResults[0].Message,
                ObjectID = operationResults[0].ObjectID,
                Success = operationResults[0].Success,
                ResultObject = operationResults[0].Success ? discussionContainerInfos[0] : null
            };
            if (operationResults[0].Success)
            {
                _discussionContainerInfo = discussionContainerInfos[0];
            }
            _lastOperationResult = operationResults[0];
            return result;
        }

        /// <summary>
        /// Create a new DiscussionContainer
        /// </summary>
        public SdkResult Create()
        {
            DiscussionContainerInfo[] discussionContainerInfo = new DiscussionContainerInfo[] { _discussionContainerInfo };
            OperationResult[] operationResult = Proxy().Create(_token, discussionContainerInfo);
            SdkResult result = new SdkResult()
            {
                ID = operationResult[0].ID,
                IndexInBatch = operationResult[0].IndexInBatch,
                Message = operationResult[0].Message,
                ObjectID = operationResult[0].ObjectID,
                Success = operationResult[0].Success
            };
            // Storing the new ID turns a later Save into an Update instead of a second Create.
            if (operationResult[0].Success) { _discussionContainerInfo.ID = operationResult[0].ObjectID; }
            _lastOperationResult = operationResult[0];
            return result;
        }

        /// <summary>
        /// Save this DiscussionContainer
        /// </summary>
        public SdkResult Save()
        {
            DiscussionContainerInfo[] discussionContainerInfo = new DiscussionContainerInfo[] { _discussionContainerInfo };
            bool isCreate = false;
            // Guid.Empty marks an object the service has not stored yet, either newly built or
            // just deleted.
            if (_discussionContainerInfo.ID == Guid.Empty)
            { isCreate = true; }
            OperationResult[] operationResult;
            if (isCreate) { operationResult = Proxy().Create(_token, discussionContainerInfo); }
            else { operationResult = Proxy().Update(_token, discussionContainerInfo); }
            SdkResult result = new SdkResult()
            {
                ID = operationResult[0].ID,
                IndexInBatch = operationResult[0].IndexInBatch,
                Message = operationResult[0].Message,
                ObjectID = operationResult[0].ObjectID,
                Success = operationResult[0].Success
            };
            // The ID is copied even on failure, so a failed create can leave ObjectID in place of
            // Guid.Empty; check the result before saving again.
            if (isCreate) { _discussionContainerInfo.ID = result.ObjectID; }
            _lastOperationResult = operationResult[0];
            return result;
        }

        /// <summary>
        /// Delete this DiscussionContainer
        /// </summary>
        public SdkResult Delete()
        {
            Guid[] ids = new Guid[] { _discussionContainerInfo.ID };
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
                // Resetting the ID means a later Save creates a fresh container from the same data
                // rather than updating the deleted one.
                _discussionContainerInfo.ID = Guid.Empty;
            }
            _lastOperationResult = operationResult[0];
            return result;
        }

        #endregion

        #region Properties

        public DiscussionContainerInfo DiscussionContainerInformation { get { return _discussionContainerInfo; } }
        /// <summary>
        /// All these properties read and write the wrapped info directly, so they throw when it is
        /// null after a failed load.
        /// </summary>
        public Guid ID { get { return _discussionContainerInfo.ID; } set { _discussionContainerInfo.ID = value; } }
        public string Name { get { return _discussionContainerInfo.Name; } set { _discussionContainerInfo.Name = value; } }
        public string Description { get { return _discussionContainerInfo.Description; } set { _discussionContainerInfo.Description = value; } }
        public CustomFieldDetail[] CustomFields { get { return _discussionContainerInfo.CustomFields; } set { _discussionContainerInfo.CustomFields = value; } }
        public Guid ParentID { get { return _discussionContainerInfo.ParentID; } set { _discussionContainerInfo.ParentID = value; } }
        public DiscussionContainerParentType ParentType { get { return _discussionContainerInfo.ParentType; } set { _discussionContainerInfo.ParentType = value; } }
        /// <summary>
        /// Read-only because the timestamp comes from the service.
        /// </summary>
        public DateTime LastModified { get { return _discussionContainerInfo.TimeStamp; } }
        /// <summary>
        /// Holds the outcome of the constructor's load and of each instance call; null until one of
        /// them has run.
        /// </summary>
        public OperationResult LastOperationResult { get { return _lastOperationResult; } }
        public UserItem[] InternalRecipients { get { return _discussionContainerInfo.InternalRecipients; } set { _discussionContainerInfo.InternalRecipients = value; } }
        public Url[] Urls { get { return _discussionContainerInfo.Urls; } set { _discussionContainerInfo.Urls = value; } }

        #endregion

        #region ENUMS

        public enum IDType { ExistingDiscussionContainer = 0, NewDiscussionContainerParentIsProject = 4 }

        #endregion

    }
}
