using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.IO;
using RalnoTo.DocumentContainerService;

namespace RalnoTo
{
    public class SdkDocumentContainer
    {
        #region Singletons
        private static DocumentContainerClient _proxy = SdkUtilities.GetDocumentContainerProxy();
        private static DocumentContainerClient Proxy() => SdkUtilities.Renewed(ref _proxy, SdkUtilities.GetDocumentContainerProxy);
        #endregion

        #region Members
        private string _token;
        private DocumentContainerInfo _docContainerInfo = null;
        private OperationResult _lastOperationResult = null;
        #endregion

        #region Constructors
        public SdkDocumentContainer(string token)
        {//new instance for creating new
            _token = token;
            _docContainerInfo = new DocumentContainerInfo() { ParentType = DocumentContainerParentType.PROJECT };
        }//new
        public enum IDType
        {
            ExistingDocContainer = 0,
            NewDocContainerParentIsEnterprise = 2,
            NewDocContainerParentIsSite = 3,
            NewDocContainerParentIsProject = 4,
            NewDocContainerParentIsDocContainer = 6
        }
        public SdkDocumentContainer(Guid documentContainerID, IDType type, string token)
        {
            _token = token;
            Guid[] ids = { documentContainerID };
            DocumentContainerInfo[] dcs = new DocumentContainerInfo[1];
            OperationResult[] opResult = new OperationResult[1];

            switch (type)
            {
                case IDType.ExistingDocContainer:
                    opResult = Proxy().Retrieve("", "", token, ids, out dcs);
                    break;
                case IDType.NewDocContainerParentIsEnterprise:
                case IDType.NewDocContainerParentIsSite:
                case IDType.NewDocContainerParentIsProject:
                case IDType.NewDocContainerParentIsDocContainer:
                    KeyValuePair<Guid, DocumentContainerParentType>[] parentIds =
                        { new KeyValuePair<Guid, DocumentContainerParentType>(documentContainerID, (DocumentContainerParentType)type) };
                    opResult = Proxy().RetrieveDefaultInfo("", "", token, parentIds, out dcs);
                    break;
            }

            _docContainerInfo = opResult[0].Success ? dcs[0] : null;
            _lastOperationResult = opResult[0];
        }//new
        #endregion

        #region Methods

        #region statics and wrappers



        public static List<SdkResult> RetrieveDefaultInfo(string token, List<KeyValuePair<Guid, DocumentContainerParentType>> IDs)
        {
            List<SdkResult> results = new List<SdkResult>();

            DocumentContainerInfo[] RetrievedContainers;

            OperationResult[] RetrieveResults =
                Proxy().RetrieveDefaultInfo("", "", token, IDs.ToArray(), out RetrievedContainers);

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


        public static List<SdkResult> Retrieve(string token, List<Guid> IDs)
        {
            List<SdkResult> results = new List<SdkResult>();

            DocumentContainerInfo[] RetrievedContainers;

            OperationResult[] RetrieveResults =
                Proxy().Retrieve("", "", token, IDs.ToArray(), out RetrievedContainers);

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

        public static List<SdkResult> Delete(string token, List<Guid> IDs)
        {
            List<SdkResult> results = new List<SdkResult>();

            OperationResult[] DeleteResults =
                Proxy().Delete("", "", token, IDs.ToArray());

            foreach (OperationResult op in DeleteResults)
            {
                results.Add(new SdkResult()
                {
                    ID = op.ID,
                    IndexInBatch = op.IndexInBatch,
                    Message = op.Message,
                    ObjectID = op.ObjectID,
                    Success = op.Success                    
                });
            }

            return results;

        }//stat

  
        public static List<SdkResult> Create(string token, List<DocumentContainerInfo> DocumentContainers)
        {
            List<SdkResult> results = new List<SdkResult>();

            OperationResult[] createResults =
                Proxy().Create("", "", token, DocumentContainers.ToArray());

            foreach (OperationResult opRes in createResults)
            {
                results.Add(new SdkResult()
                    {
                        ID = opRes.ID,
                        IndexInBatch = opRes.IndexInBatch,
                        Message = opRes.Message,
                        ObjectID = opRes.ObjectID,
                        Success = opRes.Success
                    });
            }
            return results;
        }//stat
  
        public static List<SdkResult> Update(string token, List<DocumentContainerInfo> DocumentContainer)
        {
            List<SdkResult> results = new List<SdkResult>();


            OperationResult[] updateResults =
                Proxy().Update("", "", token, DocumentContainer.ToArray());

            foreach (OperationResult opRes in updateResults)
            {
                results.Add(new SdkResult()
                    {
                        ID = opRes.ID,
                        IndexInBatch = opRes.IndexInBatch,
                        Message = opRes.Message,
                        ObjectID = opRes.ObjectID,
                        Success = opRes.Success
                    });
            }
            return results;
        }//stat
       
        #endregion

        public SdkResult Retrieve()
        {
            Guid[] ids = { _docContainerInfo.ID };
            DocumentContainerInfo[] dcs = new DocumentContainerInfo[1];
            OperationResult[] opResult = 
                Proxy().Retrieve("", "", _token, ids, out dcs);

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
                _docContainerInfo = dcs[0];
            }
            _lastOperationResult = opResult[0];

            return result;
        }

        public SdkResult Create()
        {
            DocumentContainerInfo[] createParms = { _docContainerInfo };

            OperationResult[] createResults =
                Proxy().Create("", "", _token, createParms);

            SdkResult result = new SdkResult()
            {
                ID = createResults[0].ID,
                IndexInBatch = createResults[0].IndexInBatch,
                Message = createResults[0].Message,
                ObjectID = createResults[0].ObjectID,
                Success = createResults[0].Success
            };

            if (createResults[0].Success)
            {//update local with new ID
                _docContainerInfo.ID = createResults[0].ObjectID;
            }

            _lastOperationResult = createResults[0];

            return result;
        }//Create

        public SdkResult Save()
        {
            DocumentContainerInfo[] saveParms = { _docContainerInfo };

            bool NewDC = false;
            if (_docContainerInfo.ID == Guid.Empty)
            {
                NewDC = true;
            }

            OperationResult[] saveResults;
            if (NewDC)
            {//create a new one
                saveResults = Proxy().Create("", "", _token, saveParms);
            }//create a new one
            else
            {//update existing
                saveResults = Proxy().Update("", "", _token, saveParms);
            }//update existing

            SdkResult result = new SdkResult()
            {
                ID = saveResults[0].ID,
                IndexInBatch = saveResults[0].IndexInBatch,
                Message = saveResults[0].Message,
                ObjectID = saveResults[0].ObjectID,
                Success = saveResults[0].Success
            };

            if (NewDC)
            {//update local with new ID
                _docContainerInfo.ID = result.ObjectID;
            }

            _lastOperationResult = saveResults[0];

            return result;
        }//save

        public SdkResult Delete()
        {
            Guid[] deleteParms = { _docContainerInfo.ID };

            OperationResult[] deleteResult =
                Proxy().Delete("", "", _token, deleteParms);

            SdkResult result = new SdkResult()
            {
                ID = deleteResult[0].ID,
                IndexInBatch = deleteResult[0].IndexInBatch,
                Message = deleteResult[0].Message,
                ObjectID = deleteResult[0].ObjectID,
                Success = deleteResult[0].Success
            };


            if (deleteResult[0].Success)
            {//update local with empty ID : it no longer exists on the db
                _docContainerInfo.ID = Guid.Empty;
            }

            _lastOperationResult = deleteResult[0];

            return result;
        }//delete
        #endregion

        #region Properties
        public DocumentContainerInfo DocumentContainerInformation { get { return _docContainerInfo; } }

        public Guid ID { get { return _docContainerInfo.ID; } set { _docContainerInfo.ID = value; } }
        public string Name { get { return _docContainerInfo.Name; } set { _docContainerInfo.Name = value; } }
        public string Description { get { return _docContainerInfo.Description; } set { _docContainerInfo.Description = value; } }
        public CustomFieldDetail[] CustomFields { get { return _docContainerInfo.CustomFields; } set { _docContainerInfo.CustomFields = value; } }
        public Guid ParentID { get { return _docContainerInfo.ParentID; } set { _docContainerInfo.ParentID = value; } }
        public DocumentContainerParentType ParentType { get { return _docContainerInfo.ParentType; } set { _docContainerInfo.ParentType = value; } }
        public DateTime LastModified { get { return _docContainerInfo.TimeStamp; } }
        public OperationResult LastOperationResult { get { return _lastOperationResult; } }
        public Url[] Urls { get { return _docContainerInfo.Urls; } set { _docContainerInfo.Urls = value; } }

        public CustomFieldDetail[] Settings { get { return _docContainerInfo.Settings; } }
        public StatusItem DefaultStatus { get { return _docContainerInfo.DefaultStatus; } set { _docContainerInfo.DefaultStatus = value; } }
        #endregion
    }//class SdkDocumentContainer
}//namespace RalnoTo
