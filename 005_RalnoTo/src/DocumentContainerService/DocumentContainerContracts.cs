// The DocumentContainerService contracts the SDK files call that the generated proxies beside them lack, with
// the members those files use.
namespace RalnoTo.DocumentContainerService {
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

    [System.Runtime.Serialization.DataContractAttribute(Name="InfoWithCustFieldsBase", Namespace="http://api.4projects.com/2009/03")]
    public partial class InfoWithCustFieldsBase : InfoBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CustomFieldDetail[] CustomFields { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="ContainerInfoBase", Namespace="http://api.4projects.com/2009/03")]
    public partial class ContainerInfoBase : InfoWithCustFieldsBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ParentID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime TimeStamp { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Url[] Urls { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Url", Namespace="http://api.4projects.com/2009/03")]
    public partial class Url : InfoBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="StatusItem", Namespace="http://api.4projects.com/2009/03")]
    public partial class StatusItem : RalnoTo.Contracts.StatusItem {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="DocumentContainerInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class DocumentContainerInfo : ContainerInfoBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public StatusItem DefaultStatus { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DocumentContainerParentType ParentType { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CustomFieldDetail[] Settings { get; set; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="IDMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class IDMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextType;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public System.Guid[] IDs;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="MessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class MessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="DocumentContainerMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class DocumentContainerMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextType;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public DocumentContainerInfo[] DocumentContainerInfos;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="DocumentContainerIDMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class DocumentContainerIDMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextType;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public System.Collections.Generic.KeyValuePair<System.Guid, DocumentContainerParentType>[] IDs;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="DocumentContainerMessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class DocumentContainerMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public DocumentContainerInfo[] DocumentContainerInfos;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class DocumentContainerClient : System.ServiceModel.ClientBase<IDocumentContainer>, IDocumentContainer {
        
        public DocumentContainerClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DocumentContainerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        MessageResponse IDocumentContainer.Create(DocumentContainerMessageRequest request) {
            return base.Channel.Create(request);
        }
        
        public OperationResult[] Create(string ContextID, string ContextType, string Token, DocumentContainerInfo[] DocumentContainerInfos) {
            DocumentContainerMessageRequest inValue = new DocumentContainerMessageRequest();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.DocumentContainerInfos = DocumentContainerInfos;
            MessageResponse retVal = ((IDocumentContainer)(this)).Create(inValue);
            return retVal.OperationResults;
        }
        
        DocumentContainerMessageResponse IDocumentContainer.Retrieve(IDMessageRequest request) {
            return base.Channel.Retrieve(request);
        }
        
        public OperationResult[] Retrieve(string ContextID, string ContextType, string Token, System.Guid[] IDs, out DocumentContainerInfo[] DocumentContainerInfos) {
            IDMessageRequest inValue = new IDMessageRequest();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.IDs = IDs;
            DocumentContainerMessageResponse retVal = ((IDocumentContainer)(this)).Retrieve(inValue);
            DocumentContainerInfos = retVal.DocumentContainerInfos;
            return retVal.OperationResults;
        }
        
        MessageResponse IDocumentContainer.Update(DocumentContainerMessageRequest request) {
            return base.Channel.Update(request);
        }
        
        public OperationResult[] Update(string ContextID, string ContextType, string Token, DocumentContainerInfo[] DocumentContainerInfos) {
            DocumentContainerMessageRequest inValue = new DocumentContainerMessageRequest();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.DocumentContainerInfos = DocumentContainerInfos;
            MessageResponse retVal = ((IDocumentContainer)(this)).Update(inValue);
            return retVal.OperationResults;
        }
        
        MessageResponse IDocumentContainer.Delete(IDMessageRequest request) {
            return base.Channel.Delete(request);
        }
        
        public OperationResult[] Delete(string ContextID, string ContextType, string Token, System.Guid[] IDs) {
            IDMessageRequest inValue = new IDMessageRequest();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.IDs = IDs;
            MessageResponse retVal = ((IDocumentContainer)(this)).Delete(inValue);
            return retVal.OperationResults;
        }
        
        DocumentContainerMessageResponse IDocumentContainer.RetrieveDefaultInfo(DocumentContainerIDMessageRequest request) {
            return base.Channel.RetrieveDefaultInfo(request);
        }
        
        public OperationResult[] RetrieveDefaultInfo(string ContextID, string ContextType, string Token, System.Collections.Generic.KeyValuePair<System.Guid, DocumentContainerParentType>[] IDs, out DocumentContainerInfo[] DocumentContainerInfos) {
            DocumentContainerIDMessageRequest inValue = new DocumentContainerIDMessageRequest();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.IDs = IDs;
            DocumentContainerMessageResponse retVal = ((IDocumentContainer)(this)).RetrieveDefaultInfo(inValue);
            DocumentContainerInfos = retVal.DocumentContainerInfos;
            return retVal.OperationResults;
        }
    }
}
