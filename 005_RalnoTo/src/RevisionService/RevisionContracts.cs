// The RevisionService contracts the SDK files call that the generated proxies beside them lack, with
// the members those files use.
namespace RalnoTo.RevisionService {
    [System.Runtime.Serialization.DataContractAttribute(Name="InfoBase", Namespace="http://api.4projects.com/2009/03")]
    public partial class InfoBase : RalnoTo.Contracts.InfoBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class FaultInfo : RalnoTo.Contracts.FaultInfo {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="OperationResult", Namespace="http://api.4projects.com/2009/03")]
    public partial class OperationResult : RalnoTo.Contracts.OperationResult {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CustomFieldDetail", Namespace="http://api.4projects.com/2009/03")]
    public partial class CustomFieldDetail : RalnoTo.Contracts.CustomFieldDetail {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="KeywordItem", Namespace="http://api.4projects.com/2009/03")]
    public partial class KeywordItem : RalnoTo.Contracts.KeywordItem {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="StatusItem", Namespace="http://api.4projects.com/2009/03")]
    public partial class StatusItem : RalnoTo.Contracts.StatusItem {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="MessageRequestBase", Namespace="http://schemas.datacontract.org/2004/07/")]
    public partial class MessageRequestBase : RalnoTo.Contracts.DataContractBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="DeletionMessageRequestSingle", Namespace="http://schemas.datacontract.org/2004/07/")]
    public partial class DeletionMessageRequestSingle : RalnoTo.Contracts.DeletionMessageRequestSingle {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="FileInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class FileInfo : InfoBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FileType FileType { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ParentID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool PrimaryFile { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long SizeInBytes { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="ServiceBase", Namespace="http://schemas.datacontract.org/2004/07/")]
    public partial class ServiceBase : RalnoTo.Contracts.DataContractBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="RevisionBasicInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class RevisionBasicInfo : InfoWithCFsStatusesAndKeywordsBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Reference { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="RevisionInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class RevisionInfo : RevisionBasicInfo {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ParentID { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="DocumentInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class DocumentInfo : InfoBase {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class RevisionClient : System.ServiceModel.ClientBase<IRevision>, IRevision {
        
        public RevisionClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public RevisionClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        MessageResponse IRevision.Create(RevisionMessageRequest request) {
            return base.Channel.Create(request);
        }
        
        public OperationResult[] Create(string Token, RevisionInfo[] RevisionInfos) {
            RevisionMessageRequest inValue = new RevisionMessageRequest();
            inValue.Token = Token;
            inValue.RevisionInfos = RevisionInfos;
            MessageResponse retVal = ((IRevision)(this)).Create(inValue);
            return retVal.OperationResults;
        }
        
        RevisionMessageResponse IRevision.RetrieveRevisionInfo(DocumentMessageRequestRetrieval request) {
            return base.Channel.RetrieveRevisionInfo(request);
        }
        
        public OperationResult[] RetrieveRevisionInfo(string Token, IDMessageRequestParentChildMultiple[] DocumentAndRevisionIDs, out RevisionInfo[] RevisionInfos) {
            DocumentMessageRequestRetrieval inValue = new DocumentMessageRequestRetrieval();
            inValue.Token = Token;
            inValue.DocumentAndRevisionIDs = DocumentAndRevisionIDs;
            RevisionMessageResponse retVal = ((IRevision)(this)).RetrieveRevisionInfo(inValue);
            RevisionInfos = retVal.RevisionInfos;
            return retVal.OperationResults;
        }
        
        FileContentMessageResponse IRevision.RetrieveRevisionFile(RevisionFileMessageRequest request) {
            return base.Channel.RetrieveRevisionFile(request);
        }
        
        public OperationResult[] RetrieveRevisionFile(System.Guid ChildID, System.Guid FileID, System.Guid ParentID, string Token, out System.IO.Stream FileByteStream) {
            RevisionFileMessageRequest inValue = new RevisionFileMessageRequest();
            inValue.ChildID = ChildID;
            inValue.FileID = FileID;
            inValue.ParentID = ParentID;
            inValue.Token = Token;
            FileContentMessageResponse retVal = ((IRevision)(this)).RetrieveRevisionFile(inValue);
            FileByteStream = retVal.FileByteStream;
            return retVal.OperationResults;
        }
        
        MessageResponse IRevision.Update(DocumentMessageRequest request) {
            return base.Channel.Update(request);
        }
        
        MessageResponse IRevision.Delete(DeletionMessageRequestMultiple request) {
            return base.Channel.Delete(request);
        }
        
        RevisionMessageResponse IRevision.RetrieveDefaultInfo(IDMessageRequest request) {
            return base.Channel.RetrieveDefaultInfo(request);
        }
        
        public OperationResult[] RetrieveDefaultInfo(string Token, System.Guid[] IDs, out RevisionInfo[] RevisionInfos) {
            IDMessageRequest inValue = new IDMessageRequest();
            inValue.Token = Token;
            inValue.IDs = IDs;
            RevisionMessageResponse retVal = ((IRevision)(this)).RetrieveDefaultInfo(inValue);
            RevisionInfos = retVal.RevisionInfos;
            return retVal.OperationResults;
        }
        
        MessageResponse IRevision.UploadFile(DocumentFileContentMessageRequest request) {
            return base.Channel.UploadFile(request);
        }
        
        public OperationResult[] UploadFile(System.Guid DocumentID, FileInfo FileInfo, System.Guid RevisionID, string Token, System.IO.Stream FileByteStream) {
            DocumentFileContentMessageRequest inValue = new DocumentFileContentMessageRequest();
            inValue.DocumentID = DocumentID;
            inValue.FileInfo = FileInfo;
            inValue.RevisionID = RevisionID;
            inValue.Token = Token;
            inValue.FileByteStream = FileByteStream;
            MessageResponse retVal = ((IRevision)(this)).UploadFile(inValue);
            return retVal.OperationResults;
        }
    }
}
