using System;
using System.Collections.Generic;
using System.Linq;
using RalnoTo.DynamicVirtualContainerService;

namespace RalnoTo
{
    public class SdkDynamicVirtualContainer
    {
        #region Singletons
        private static DynamicVirtualContainerClient _proxy = SdkUtilities.GetDynamicVirtualContainerProxy();
        private static DynamicVirtualContainerClient Proxy() => SdkUtilities.Renewed(ref _proxy, SdkUtilities.GetDynamicVirtualContainerProxy);
        #endregion

        #region Members
        private string _token;
        private DynamicVirtualContainerInfo _dynamicVirtualContainerInfo = null;
        private OperationResult _lastOperationResult = null;
        #endregion

        #region Constructors
        public SdkDynamicVirtualContainer(string token)
        {//new instance for creating new
            _token = token;
            _dynamicVirtualContainerInfo = new DynamicVirtualContainerInfo() 
            {
                 
            };
        }//new

        public enum IDType
        {
            ExistingDynamicVirtualContainer = 0,
            NewDynamicVirtualContainerProjectIsParent = 4,
            NewDynamicVirtualContainerDynamicVirtualContainerIsParent = 58,
            NewDynamicVirtualContainerFromDiscussionContainer = 26,
            NewDynamicVirtualContainerFromTaskContainer = 25,
            NewDynamicVirtualContainerFromDocumentContainer = 6,
            NewDynamicVirtualContainerFromStaticVirtualContainer = 62
        }
        public SdkDynamicVirtualContainer(Guid ID, IDType type, string token)
        {
            _token = token;
            Guid[] ids = { ID };
            DynamicVirtualContainerInfo[] dcs = new DynamicVirtualContainerInfo[1];
            OperationResult[] opResult = new OperationResult[1];

            switch (type)
            {
                case IDType.ExistingDynamicVirtualContainer:
                    opResult = Proxy().Retrieve(token, ids, out dcs);
                    break;
                case IDType.NewDynamicVirtualContainerProjectIsParent:
                case IDType.NewDynamicVirtualContainerFromDocumentContainer:
                case IDType.NewDynamicVirtualContainerFromTaskContainer:
                case IDType.NewDynamicVirtualContainerFromDiscussionContainer:
                case IDType.NewDynamicVirtualContainerDynamicVirtualContainerIsParent:
                case IDType.NewDynamicVirtualContainerFromStaticVirtualContainer:
                    KeyValuePair<Guid, DynamicVirtualContainerParentType>[] parentIds =
                        { new KeyValuePair<Guid, DynamicVirtualContainerParentType>(ID, (DynamicVirtualContainerParentType)type) };
                    opResult = Proxy().RetrieveDefaultInfo(token, parentIds, out dcs);
                    break;
                default:
                    throw new Exception(type.ToString() + " IDType is not supported, check that the service client proxy is up to date.");
            }

            _dynamicVirtualContainerInfo = opResult[0].Success ? dcs[0] : null;
            _lastOperationResult = opResult[0];
        }//new
        #endregion

        #region Methods

        #region statics and wrappers

        public static List<SdkResult> RetrieveDefaultInfo(string token, List<KeyValuePair<Guid, DynamicVirtualContainerParentType>> dvcIDs)
        {
            List<SdkResult> results = new List<SdkResult>();

            DynamicVirtualContainerInfo[] RetrievedContainers;

            OperationResult[] RetrieveResults =
                Proxy().RetrieveDefaultInfo(token, dvcIDs.ToArray(), out RetrievedContainers);

            foreach (OperationResult op in RetrieveResults)
            {
                results.Add(new SdkResult()
                {
                    ID = op.ID,
                    IndexInBatch = op.IndexInBatch,
                    Message = op.Message,
                    ObjectID = op.ObjectID,
                    Success = op.Success,
                    ResultObject = RetrievedContainers[op.IndexInBatch]
                });
            }

            return results;

        }//stat


        public static List<SdkResult> Retrieve(string token, List<Guid> dvcIDs)
        {
            List<SdkResult> results = new List<SdkResult>();

            DynamicVirtualContainerInfo[] RetrievedContainers;

            OperationResult[] RetrieveResults =
                Proxy().Retrieve(token, dvcIDs.ToArray(), out RetrievedContainers);

            foreach (OperationResult op in RetrieveResults)
            {
                results.Add(new SdkResult()
                {
                    ID = op.ID,
                    IndexInBatch = op.IndexInBatch,
                    Message = op.Message,
                    ObjectID = op.ObjectID,
                    Success = op.Success,
                    ResultObject = RetrievedContainers[op.IndexInBatch]
                });
            }

            return results;

        }//stat

        #endregion

        public SdkResult Retrieve()
        {
            Guid[] id = { _dynamicVirtualContainerInfo.ID };
            DynamicVirtualContainerInfo[] dcs = new DynamicVirtualContainerInfo[1];
            OperationResult[] opResult =
                Proxy().Retrieve(_token, id, out dcs);

            SdkResult result = new SdkResult()
            {
                ID = opResult[0].ID,
                IndexInBatch = opResult[0].IndexInBatch,
                Message = opResult[0].Message,
                ObjectID = opResult[0].ObjectID,
                ResultObject = opResult[0].Success ? dcs[0] : null,
                Success = opResult[0].Success
            };

            if (opResult[0].Success)
            {
                _dynamicVirtualContainerInfo = dcs[0];
            }
            _lastOperationResult = opResult[0];

            return result;
        }
        #endregion

        #region Properties
        public DynamicVirtualContainerInfo DynamicVirtualContainerInformation { get { return _dynamicVirtualContainerInfo; } }

        public Guid ID { get { return _dynamicVirtualContainerInfo.ID; } }
        public string Name { get { return _dynamicVirtualContainerInfo.Name; } set { _dynamicVirtualContainerInfo.Name = value; } }
        public Guid ParentID { get { return _dynamicVirtualContainerInfo.ParentID; } set { _dynamicVirtualContainerInfo.ParentID = value; } }
        public DynamicVirtualContainerParentType ParentType { get { return _dynamicVirtualContainerInfo.ParentType; }set { _dynamicVirtualContainerInfo.ParentType = value; } }
        public string Description { get { return _dynamicVirtualContainerInfo.Description; } set { _dynamicVirtualContainerInfo.Description = value; } }
        public UserItem Owner { get { return _dynamicVirtualContainerInfo.Owner; } set { _dynamicVirtualContainerInfo.Owner = value; } }
        public DateTime DateModified {get { return _dynamicVirtualContainerInfo.TimeStamp; }}
        public Attachment[] Attachments { get { return _dynamicVirtualContainerInfo.Attachments; } set { _dynamicVirtualContainerInfo.Attachments = value; } }
        public StatusItem[] AvailableStatuses { get { return _dynamicVirtualContainerInfo.AvailableStatuses; } set { _dynamicVirtualContainerInfo.AvailableStatuses = value; } }

        public CustomFieldDetail[] CustomFields { get { return _dynamicVirtualContainerInfo.CustomFields; } set { _dynamicVirtualContainerInfo.CustomFields = value; } }

        public OperationResult LastOperationResult { get { return _lastOperationResult; } }


        #endregion
    }//class sdkdynamicvirtualcontainer

}//ns
