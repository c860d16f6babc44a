using System;
using System.Collections.Generic;
using System.Linq;
using RalnoTo.StaticVirtualContainerService;

namespace RalnoTo
{
    /// <summary>
    /// Static Virtual Container Class
    /// </summary>
    /// <seealso cref="T:SdkUtilities"/>
    /// <seealso cref="T:StaticVirtualContainerService.StaticVirtualContainerClient"/>
    /// <seealso cref="T:StaticVirtualContainerService.OperationResult"/>
    /// <seealso cref="T:StaticVirtualContainerService.StaticVirtualContainerInfo"/>
    public class SdkStaticVirtualContainer
    {
        /// <summary>
        /// Identifies the type of Id used in the constructor.
        /// </summary>
        /// <seealso cref="M:SdkStaticVirtualContainer.#ctor"/>
        public enum IDType
        {
            /// <summary>
            /// Use this - For Existing Static Virtual Containers
            /// </summary>
            ExistingStaticVirtualContainer = 0,
            /// <summary>
            /// Use this - if creating a new Static Virtual Container with a Project Parent
            /// </summary>
            NewStaticVirtualContainerProjectIsParent = 4,
            /// <summary>
            /// Use this - if creating a new Static Virtual Container with a Static Virtual Container as a Parent
            /// </summary>
            NewStaticVirtualContainerStaticVirtualContainerIsParent = 62,
            /// <summary>
            /// Use this - if creating a new Static Virtual Container with a Discussion Container Parent
            /// </summary>
            NewStaticVirtualContainerFromDiscussionContainer = 26,
            /// <summary>
            /// Use this - if creating a new Static Virtual Container with a Task Container Parent
            /// </summary>
            NewStaticVirtualContainerFromTaskContainer = 25,
            /// <summary>
            /// Use this - if creating a new Static Virtual Container with a Document Container Parent
            /// </summary>
            NewStaticVirtualContainerFromDocumentContainer = 6,
            /// <summary>
            /// Use this - if creating a new Static Virtual Container with a Dynamic Virtual Container Parent
            /// </summary>
            NewStaticVirtualContainerFromDynamicVirtualContainer = 58,
        }
        /// <summary>
        /// Per instance: the instance Retrieve() sends the token this object was built with.
        /// </summary>
        private String _token;

        /// <summary>
        /// Created when the type is first used and shared by all instances and the static
        /// methods. If this call throws, the type fails to initialise and every later use of the
        /// class fails with it. Proxy() replaces it once its channel has faulted.
        /// </summary>
        private static StaticVirtualContainerClient _proxy = SdkUtilities.GetStaticVirtualContainerProxy();

        private static StaticVirtualContainerClient Proxy() => SdkUtilities.Renewed(ref _proxy, SdkUtilities.GetStaticVirtualContainerProxy);

        private StaticVirtualContainerInfo _staticVirtualContainerInfo = null;
        private OperationResult _lastOperationResult = null;

        /// <summary>
        /// Create a new Static Virtual Container (Token needed).
        /// </summary>
        /// <param name="token">Authentication token. Required for creating new Static Virtual Container.</param>
        public SdkStaticVirtualContainer(String token)
        {
            _token = token;
            // Starts from an empty info object with no service call. ID has no setter, so
            // Retrieve() on this instance sends whatever ID the empty info holds.
            this._staticVirtualContainerInfo = new StaticVirtualContainerInfo();
        }

        /// <summary>
        /// Retrieve a Existing Static Virtual Container OR Create a new Static Virtual Container using 
        /// the parents id (token needed).
        /// </summary>
        /// <param name="ID">ID of the Existing Static Virtual Container OR reference ID of the new Static Virtual Container child</param>
        /// <param name="type">Enum for Existing Static Virtual Container OR new Static Virtual Container child retrevial</param>
        /// <param name="token">Authentication token</param>
        public SdkStaticVirtualContainer(Guid ID, IDType type, String token)
        {
            _token = token;
            Guid[] svcIDs = new Guid[1] { ID };
            StaticVirtualContainerInfo[] info = new StaticVirtualContainerInfo[1];
            OperationResult[] opRes = new OperationResult[1];

            switch (type)
            {
                case IDType.ExistingStaticVirtualContainer:
                    // The out argument replaces the array allocated above with the one the service
                    // returns.
                    opRes = Proxy().Retrieve(token, svcIDs, out info);

                    break;

                case IDType.NewStaticVirtualContainerProjectIsParent:
                case IDType.NewStaticVirtualContainerFromDocumentContainer:
                case IDType.NewStaticVirtualContainerFromTaskContainer:
                case IDType.NewStaticVirtualContainerFromDiscussionContainer:
                case IDType.NewStaticVirtualContainerFromDynamicVirtualContainer:
                case IDType.NewStaticVirtualContainerStaticVirtualContainerIsParent:


                    KeyValuePair<Guid, StaticVirtualContainerParentType>[] parentIDs = new KeyValuePair<Guid, StaticVirtualContainerParentType>[1] {
                        new KeyValuePair<Guid, StaticVirtualContainerParentType>(ID, (StaticVirtualContainerParentType)type) 
                    };

                    opRes = Proxy().RetrieveDefaultInfo(token, parentIDs, out info);

                    break;

                default:
                    // Reached only for values that match no case, for example an integer cast to
                    // IDType.
                    throw new Exception(type.ToString() + " IDType is not supported, check that the service client proxy is up to date.");

            }
            // A failed call leaves the info null, and every property except
            // StaticVirtualContainerInformation and LastOperationResult then throws
            // NullReferenceException. Check LastOperationResult.Success before reading any of
            // them.
            _staticVirtualContainerInfo = (opRes[0].Success) ? info[0] : null;
            _lastOperationResult = opRes[0];

        }

        /// <summary>
        /// Gets a new Static Virtual Container with all its default properties set.
        /// </summary>
        /// <param name="svcIDs">List of IDs of the static virtual containers to retrieve.</param>
        /// <returns>List of SdkResult.</returns>
        public static List<SdkResult> RetrieveDefaultInfo(List<KeyValuePair<Guid, StaticVirtualContainerParentType>> svcIDs, String token)
        {
            List<SdkResult> sdkResults = new List<SdkResult>();

            StaticVirtualContainerInfo[] svcInfo;
            // An empty list sends an empty batch and returns an empty result list.
            OperationResult[] opRes = Proxy().RetrieveDefaultInfo(token, svcIDs.ToArray(), out svcInfo);

            foreach (OperationResult op in opRes)
            {
                sdkResults.Add(new SdkResult()
                {
                    ID = op.ID,
                    IndexInBatch = op.IndexInBatch,
                    Message = op.Message,
                    ObjectID = op.ObjectID,
                    Success = op.Success,
                    ResultObject = svcInfo[op.IndexInBatch]
                });
            }
            return sdkResults;
        }

        /// <summary>
        /// Get information for an array of Static Virtual Containers (Token Needed).
        /// </summary>
        /// <param name="svcIDs">List of IDs of the Static Virtual Containers to retrieve.</param>
        /// <returns>List of SdkResult.</returns>
        public static List<SdkResult> Retrieve(String token, List<Guid> svcIDs)
        {
            List<SdkResult> sdkResults = new List<SdkResult>();

            StaticVirtualContainerInfo[] svcInfo;
            // An empty list sends an empty batch and returns an empty result list.
            OperationResult[] opRes = Proxy().Retrieve(token, svcIDs.ToArray(), out svcInfo);

            foreach (OperationResult op in opRes)
            {
                sdkResults.Add(new SdkResult()
                {
                    ID = op.ID,
                    IndexInBatch = op.IndexInBatch,
                    Message = op.Message,
                    ObjectID = op.ObjectID,
                    Success = op.Success,
                    ResultObject = svcInfo[op.IndexInBatch]
                });
            }
            return sdkResults;
        }

        /// <summary>
        /// Performs a retrieve of the current Static Virtual Container based on its ID and updates
        /// the local properties. Token Needed.
        /// </summary>
        /// <returns></returns>
        public SdkResult Retrieve()
        {
            // Requires a loaded or newly created info. After a failed construction or retrieve
            // this line throws before any service call is made.
            Guid[] svcIDs = new Guid[1] { this._staticVirtualContainerInfo.ID };
            StaticVirtualContainerInfo[] info = new StaticVirtualContainerInfo[1];
            OperationResult[] opRes = Proxy().Retrieve(_token, svcIDs, out info);

            SdkResult retVal = new SdkResult()
            {
                ID = opRes[0].ID,
                IndexInBatch = opRes[0].IndexInBatch,
                Message = opRes[0].Message,
                ObjectID = opRes[0].ObjectID,
                Success = opRes[0].Success,
                ResultObject = (opRes[0].Success) ? info[0] : null
            };

            // Local property edits are not sent anywhere. A successful retrieve replaces them with
            // the server's values, and a failed one clears the info, so later property reads
            // throw.
            this._staticVirtualContainerInfo = (opRes[0].Success) ? info[0] : null;
            this._lastOperationResult = opRes[0];

            return retVal;

        }


        /// <summary>
        /// Gets the static virtual container information.
        /// </summary>
        public StaticVirtualContainerInfo StaticVirtualContainerInformation
        {
            // Null after a failed retrieve. The other properties read through this object without
            // a null check.
            get { return _staticVirtualContainerInfo; }
        }

        /// <summary>
        /// Gets the Static Virtual Container ID.
        /// </summary>
        public Guid ID
        {
            // Throws when the info is null, that is after a failed retrieve.
            get { return _staticVirtualContainerInfo.ID; }
        }

        /// <summary>
        /// Gets or sets the Static Virtual Container Name.
        /// </summary>
        public String Name
        {
            get { return _staticVirtualContainerInfo.Name; }
            set { _staticVirtualContainerInfo.Name = value; }
        }

        /// <summary>
        /// Gets or sets the Static Virtual Container Parent ID.
        /// </summary>
        public Guid ParentID
        {
            get { return _staticVirtualContainerInfo.ParentID; }
            set { _staticVirtualContainerInfo.ParentID = value; }
        }

        /// <summary>
        /// Gets or sets the Static Virtual Container Parent Type.
        /// </summary>
        public StaticVirtualContainerParentType ParentType
        {
            get { return _staticVirtualContainerInfo.ParentType; }
            set { _staticVirtualContainerInfo.ParentType = value; }
        }

        /// <summary>
        /// Gets or sets the Static Virtual Container Description, could contain basic HTML.
        /// </summary>
        public String Description
        {
            get { return _staticVirtualContainerInfo.Description; }
            set { _staticVirtualContainerInfo.Description = value; }
        }

        /// <summary>
        /// Gets or sets the Static Virtual Container Owner.
        /// </summary>
        public UserItem Owner
        {
            get { return _staticVirtualContainerInfo.Owner; }
            set { _staticVirtualContainerInfo.Owner = value; }
        }

        /// <summary>
        /// Gets the Static Virtual Container date last modified.
        /// </summary>
        public DateTime DateModified
        {
            // Read-only here: the timestamp comes from the service.
            get { return _staticVirtualContainerInfo.TimeStamp; }
        }

        /// <summary>
        /// Gets or sets the Static Virtual Container current Revision.
        /// </summary>
        public RevisionBasicInfo CurrentRevision
        {
            get { return _staticVirtualContainerInfo.CurrentRevision; }
            set { _staticVirtualContainerInfo.CurrentRevision = value; }
        }

        /// <summary>
        /// Gets or sets the Static Virtual Container Revisions.
        /// </summary>
        public RevisionBasicInfo[] Revisions
        {
            get { return _staticVirtualContainerInfo.Revisions; }
            set { _staticVirtualContainerInfo.Revisions = value; }
        }

        /// <summary>
        /// Gets or sets the Static Virtual Container Attachments.
        /// </summary>
        public Attachment[] Attachments
        {
            get { return _staticVirtualContainerInfo.Attachments; }
            set { _staticVirtualContainerInfo.Attachments = value; }
        }

        /// <summary>
        /// Gets or sets the Static Virtual Container's available Statuses.
        /// </summary>
        public StatusItem[] AvailableStatuses
        {
            get { return _staticVirtualContainerInfo.AvailableStatuses; }
            set { _staticVirtualContainerInfo.AvailableStatuses = value; }
        }

        /// <summary>
        /// Gets or sets the Static Virtual Container's Custom Fields.
        /// </summary>
        public CustomFieldDetail[] CustomFields
        {
            get { return _staticVirtualContainerInfo.CustomFields; }
            set { _staticVirtualContainerInfo.CustomFields = value; }
        }

        /// <summary>
        /// Gets or sets the Static Virtual Container's Keywords.
        /// </summary>
        public KeywordItem[] Keywords
        {
            get { return _staticVirtualContainerInfo.Keywords; }
            set { _staticVirtualContainerInfo.Keywords = value; }
        }

        /// <summary>
        /// Gets the Static Virtual Container's last Operation Result.
        /// </summary>
        public OperationResult LastOperationResult
        {
            // Kept even when the info is null, so this is where a failure's message can be read.
            get { return _lastOperationResult; }
        }
    }
}
