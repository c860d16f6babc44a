// The IssueService contracts the SDK files call that the generated proxies beside them lack, with
// the members those files use.
namespace RalnoTo.IssueService {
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

    [System.Runtime.Serialization.DataContractAttribute(Name="StatusItem", Namespace="http://api.4projects.com/2009/03")]
    public partial class StatusItem : RalnoTo.Contracts.StatusItem {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Attachment", Namespace="http://api.4projects.com/2009/03")]
    public partial class Attachment : InfoBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Url", Namespace="http://api.4projects.com/2009/03")]
    public partial class Url : InfoBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="DistributionAttachment", Namespace="http://api.4projects.com/2009/03")]
    public partial class DistributionAttachment : Attachment {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="IssueRevisionInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class IssueRevisionInfo : InfoBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="IssueInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class IssueInfo : InfoBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DistributionAttachment[] Attachments { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public StatusItem[] AvailableStatuses { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CurrentVersion { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool EmailInternalRecipients { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ExpiryDaysForExternalRecipients { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsPrivate { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UserItem Owner { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ParentID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RetrievalType RetrievalTypeRequested { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IssueRevisionInfo[] Revisions { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SendEmail { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public StatusItem Status { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime TimeStamp { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Url[] Urls { get; set; }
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

    [System.ServiceModel.MessageContractAttribute(WrapperName="IDMessageRequestWithRetrievalType", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class IDMessageRequestWithRetrievalType {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextType;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public System.Collections.Generic.KeyValuePair<System.Guid, RetrievalType>[] IDs;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="IssueMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class IssueMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextType;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public IssueInfo[] IssueInfos;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="IssueMessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class IssueMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public IssueInfo[] IssueInfos;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class IssueClient : System.ServiceModel.ClientBase<IIssue>, IIssue {
        
        public IssueClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public IssueClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        MessageResponse IIssue.Create(IssueMessageRequest request) {
            return base.Channel.Create(request);
        }
        
        public OperationResult[] Create(string ContextID, string ContextType, string Token, IssueInfo[] IssueInfos) {
            IssueMessageRequest inValue = new IssueMessageRequest();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.IssueInfos = IssueInfos;
            MessageResponse retVal = ((IIssue)(this)).Create(inValue);
            return retVal.OperationResults;
        }
        
        IssueMessageResponse IIssue.Retrieve(IDMessageRequestWithRetrievalType request) {
            return base.Channel.Retrieve(request);
        }
        
        public OperationResult[] Retrieve(string ContextID, string ContextType, string Token, System.Collections.Generic.KeyValuePair<System.Guid, RetrievalType>[] IDs, out IssueInfo[] IssueInfos) {
            IDMessageRequestWithRetrievalType inValue = new IDMessageRequestWithRetrievalType();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.IDs = IDs;
            IssueMessageResponse retVal = ((IIssue)(this)).Retrieve(inValue);
            IssueInfos = retVal.IssueInfos;
            return retVal.OperationResults;
        }
        
        MessageResponse IIssue.Update(IssueMessageRequest request) {
            return base.Channel.Update(request);
        }
        
        public OperationResult[] Update(string ContextID, string ContextType, string Token, IssueInfo[] IssueInfos) {
            IssueMessageRequest inValue = new IssueMessageRequest();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.IssueInfos = IssueInfos;
            MessageResponse retVal = ((IIssue)(this)).Update(inValue);
            return retVal.OperationResults;
        }
        
        MessageResponse IIssue.Revise(IssueMessageRequest request) {
            return base.Channel.Revise(request);
        }
        
        public OperationResult[] Revise(string ContextID, string ContextType, string Token, IssueInfo[] IssueInfos) {
            IssueMessageRequest inValue = new IssueMessageRequest();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.IssueInfos = IssueInfos;
            MessageResponse retVal = ((IIssue)(this)).Revise(inValue);
            return retVal.OperationResults;
        }
        
        MessageResponse IIssue.Delete(IDMessageRequest request) {
            return base.Channel.Delete(request);
        }
        
        public OperationResult[] Delete(string ContextID, string ContextType, string Token, System.Guid[] IDs) {
            IDMessageRequest inValue = new IDMessageRequest();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.IDs = IDs;
            MessageResponse retVal = ((IIssue)(this)).Delete(inValue);
            return retVal.OperationResults;
        }
        
        IssueMessageResponse IIssue.RetrieveDefaultInfo(IDMessageRequest request) {
            return base.Channel.RetrieveDefaultInfo(request);
        }
        
        public OperationResult[] RetrieveDefaultInfo(string ContextID, string ContextType, string Token, System.Guid[] IDs, out IssueInfo[] IssueInfos) {
            IDMessageRequest inValue = new IDMessageRequest();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.IDs = IDs;
            IssueMessageResponse retVal = ((IIssue)(this)).RetrieveDefaultInfo(inValue);
            IssueInfos = retVal.IssueInfos;
            return retVal.OperationResults;
        }
    }
}
