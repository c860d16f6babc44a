// The DocumentService contracts the SDK files call that the generated proxies beside them lack, with
// the members those files and the program's Viewpoint code (a revision's Files) use.
namespace RalnoTo.DocumentService {
    [System.Runtime.Serialization.DataContractAttribute(Name="InfoBase", Namespace="http://api.4projects.com/2009/03")]
    public partial class InfoBase : RalnoTo.Contracts.InfoBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class FaultInfo : RalnoTo.Contracts.FaultInfo {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="OperationResult", Namespace="http://api.4projects.com/2009/03")]
    public partial class OperationResult : RalnoTo.Contracts.OperationResult {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="UserItem", Namespace="http://api.4projects.com/2009/03")]
    public partial class UserItem : RalnoTo.Contracts.UserItem {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="LinkedContainer", Namespace="http://api.4projects.com/2009/03")]
    public partial class LinkedContainer : InfoBase {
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

    [System.Runtime.Serialization.DataContractAttribute(Name="ServiceBase", Namespace="http://schemas.datacontract.org/2004/07/")]
    public partial class ServiceBase : RalnoTo.Contracts.DataContractBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Url", Namespace="http://api.4projects.com/2009/03")]
    public partial class Url : InfoBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Location", Namespace="http://api.4projects.com/2009/03")]
    public partial class Location : InfoBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="RevisionInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class RevisionInfo : InfoBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RalnoTo.RevisionService.FileInfo[] Files { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ParentID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Reference { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="DocumentInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class DocumentInfo : InfoBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UserItem CreatedBy { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid CurrentRevisionID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FullPath { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LinkedContainer[] LinkedContainers { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Location[] Locations { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UserItem ModifiedBy { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Notes { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Number { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UserItem Owner { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ParentID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RetrievalType RetrievalTypeRequested { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RevisionInfo[] Revisions { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public StatusItem Status { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Url[] Urls { get; set; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="DocumentCheckOutInRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class DocumentCheckOutInRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public int CheckoutDays;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=1)]
        public System.Guid DocumentID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=2)]
        public System.Guid RevisionID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=3)]
        public string Notes;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class DocumentClient : System.ServiceModel.ClientBase<IDocument>, IDocument {
        
        public DocumentClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DocumentClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        MessageResponse IDocument.Create(DocumentMessageRequest request) {
            return base.Channel.Create(request);
        }
        
        public OperationResult[] Create(string Token, DocumentInfo[] DocumentInfos) {
            DocumentMessageRequest inValue = new DocumentMessageRequest();
            inValue.Token = Token;
            inValue.DocumentInfos = DocumentInfos;
            MessageResponse retVal = ((IDocument)(this)).Create(inValue);
            return retVal.OperationResults;
        }
        
        DocumentMessageResponse IDocument.RetrieveDocumentInfo(DocumentMessageRequestRetrieval request) {
            return base.Channel.RetrieveDocumentInfo(request);
        }
        
        public OperationResult[] RetrieveDocumentInfo(string Token, IDMessageRequestParentChildMultiple[] DocumentAndRevisionIDs, out DocumentInfo[] DocumentInfos) {
            DocumentMessageRequestRetrieval inValue = new DocumentMessageRequestRetrieval();
            inValue.Token = Token;
            inValue.DocumentAndRevisionIDs = DocumentAndRevisionIDs;
            DocumentMessageResponse retVal = ((IDocument)(this)).RetrieveDocumentInfo(inValue);
            DocumentInfos = retVal.DocumentInfos;
            return retVal.OperationResults;
        }
        
        MessageResponse IDocument.Update(DocumentMessageRequest request) {
            return base.Channel.Update(request);
        }
        
        public OperationResult[] Update(string Token, DocumentInfo[] DocumentInfos) {
            DocumentMessageRequest inValue = new DocumentMessageRequest();
            inValue.Token = Token;
            inValue.DocumentInfos = DocumentInfos;
            MessageResponse retVal = ((IDocument)(this)).Update(inValue);
            return retVal.OperationResults;
        }
        
        MessageResponse IDocument.Delete(DeletionMessageRequestMultiple request) {
            return base.Channel.Delete(request);
        }
        
        public OperationResult[] Delete(string Token, DeletionMessageRequestSingle[] IDs) {
            DeletionMessageRequestMultiple inValue = new DeletionMessageRequestMultiple();
            inValue.Token = Token;
            inValue.IDs = IDs;
            MessageResponse retVal = ((IDocument)(this)).Delete(inValue);
            return retVal.OperationResults;
        }
        
        MessageResponse IDocument.Checkout(DocumentCheckOutInRequest request) {
            return base.Channel.Checkout(request);
        }
        
        public OperationResult[] Checkout(string Token, int CheckoutDays, System.Guid DocumentID, System.Guid RevisionID, string Notes) {
            DocumentCheckOutInRequest inValue = new DocumentCheckOutInRequest();
            inValue.Token = Token;
            inValue.CheckoutDays = CheckoutDays;
            inValue.DocumentID = DocumentID;
            inValue.RevisionID = RevisionID;
            inValue.Notes = Notes;
            MessageResponse retVal = ((IDocument)(this)).Checkout(inValue);
            return retVal.OperationResults;
        }
        
        MessageResponse IDocument.Checkin(DocumentCheckOutInRequest request) {
            return base.Channel.Checkin(request);
        }
        
        public OperationResult[] Checkin(string Token, int CheckoutDays, System.Guid DocumentID, System.Guid RevisionID, string Notes) {
            DocumentCheckOutInRequest inValue = new DocumentCheckOutInRequest();
            inValue.Token = Token;
            inValue.CheckoutDays = CheckoutDays;
            inValue.DocumentID = DocumentID;
            inValue.RevisionID = RevisionID;
            inValue.Notes = Notes;
            MessageResponse retVal = ((IDocument)(this)).Checkin(inValue);
            return retVal.OperationResults;
        }
        
        MessageResponse IDocument.CancelCheckout(DocumentCheckOutInRequest request) {
            return base.Channel.CancelCheckout(request);
        }
        
        public OperationResult[] CancelCheckout(string Token, int CheckoutDays, System.Guid DocumentID, System.Guid RevisionID, string Notes) {
            DocumentCheckOutInRequest inValue = new DocumentCheckOutInRequest();
            inValue.Token = Token;
            inValue.CheckoutDays = CheckoutDays;
            inValue.DocumentID = DocumentID;
            inValue.RevisionID = RevisionID;
            inValue.Notes = Notes;
            MessageResponse retVal = ((IDocument)(this)).CancelCheckout(inValue);
            return retVal.OperationResults;
        }
    }
}
