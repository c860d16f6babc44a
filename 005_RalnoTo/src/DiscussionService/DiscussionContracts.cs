// The DiscussionService contracts the SDK files call that the generated proxies beside them lack, with
// the members those files use.
namespace RalnoTo.DiscussionService {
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

    [System.Runtime.Serialization.DataContractAttribute(Name="UserItem", Namespace="http://api.4projects.com/2009/03")]
    public partial class UserItem : RalnoTo.Contracts.UserItem {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="LinkedContainer", Namespace="http://api.4projects.com/2009/03")]
    public partial class LinkedContainer : InfoBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Url", Namespace="http://api.4projects.com/2009/03")]
    public partial class Url : InfoBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="MessageRequestBase", Namespace="http://schemas.datacontract.org/2004/07/")]
    public partial class MessageRequestBase : RalnoTo.Contracts.DataContractBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="IDMessageRequestParentChildMultiple", Namespace="http://schemas.datacontract.org/2004/07/")]
    public partial class IDMessageRequestParentChildMultiple : MessageRequestBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid[] ChildIDs { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RetrievalType RetrievalType { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="DiscussionPostInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class DiscussionPostInfo : InfoBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="DiscussionInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class DiscussionInfo : InfoWithCustFieldsBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid CurrentThreadID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DateCreated { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DateDue { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DiscussionPostInfo[] DiscussionPosts { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FullPath { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UserItem[] InternalRecipients { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LinkedContainer[] LinkedContainers { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool NoDueDate { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ParentID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PriorityEnum Priority { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Private { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RetrievalType RetrievalTypeRequested { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SendEmail { get; set; }
        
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

    [System.Runtime.Serialization.DataContractAttribute(Name="DeletionMessageRequestSingle", Namespace="http://schemas.datacontract.org/2004/07/")]
    public partial class DeletionMessageRequestSingle : RalnoTo.Contracts.DeletionMessageRequestSingle {
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="DeletionMessageRequestMultiple", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class DeletionMessageRequestMultiple {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextType;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public DeletionMessageRequestSingle[] IDs;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="MessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class MessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="DiscussionMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class DiscussionMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextType;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public DiscussionInfo[] DiscussionInfos;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="DiscussionMessageRequestRetrieval", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class DiscussionMessageRequestRetrieval {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextType;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public IDMessageRequestParentChildMultiple[] DiscussionAndDiscussionPostIDs;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="DiscussionMessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class DiscussionMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public DiscussionInfo[] DiscussionInfos;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class DiscussionClient : System.ServiceModel.ClientBase<IDiscussion>, IDiscussion {
        
        public DiscussionClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DiscussionClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        MessageResponse IDiscussion.Create(DiscussionMessageRequest request) {
            return base.Channel.Create(request);
        }
        
        public OperationResult[] Create(string ContextID, string ContextType, string Token, DiscussionInfo[] DiscussionInfos) {
            DiscussionMessageRequest inValue = new DiscussionMessageRequest();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.DiscussionInfos = DiscussionInfos;
            MessageResponse retVal = ((IDiscussion)(this)).Create(inValue);
            return retVal.OperationResults;
        }
        
        DiscussionMessageResponse IDiscussion.Retrieve(DiscussionMessageRequestRetrieval request) {
            return base.Channel.Retrieve(request);
        }
        
        public OperationResult[] Retrieve(string ContextID, string ContextType, string Token, IDMessageRequestParentChildMultiple[] DiscussionAndDiscussionPostIDs, out DiscussionInfo[] DiscussionInfos) {
            DiscussionMessageRequestRetrieval inValue = new DiscussionMessageRequestRetrieval();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.DiscussionAndDiscussionPostIDs = DiscussionAndDiscussionPostIDs;
            DiscussionMessageResponse retVal = ((IDiscussion)(this)).Retrieve(inValue);
            DiscussionInfos = retVal.DiscussionInfos;
            return retVal.OperationResults;
        }
        
        MessageResponse IDiscussion.Update(DiscussionMessageRequest request) {
            return base.Channel.Update(request);
        }
        
        public OperationResult[] Update(string ContextID, string ContextType, string Token, DiscussionInfo[] DiscussionInfos) {
            DiscussionMessageRequest inValue = new DiscussionMessageRequest();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.DiscussionInfos = DiscussionInfos;
            MessageResponse retVal = ((IDiscussion)(this)).Update(inValue);
            return retVal.OperationResults;
        }
        
        MessageResponse IDiscussion.Delete(DeletionMessageRequestMultiple request) {
            return base.Channel.Delete(request);
        }
        
        public OperationResult[] Delete(string ContextID, string ContextType, string Token, DeletionMessageRequestSingle[] IDs) {
            DeletionMessageRequestMultiple inValue = new DeletionMessageRequestMultiple();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.IDs = IDs;
            MessageResponse retVal = ((IDiscussion)(this)).Delete(inValue);
            return retVal.OperationResults;
        }
        
        DiscussionMessageResponse IDiscussion.RetrieveDefaultInfo(IDMessageRequest request) {
            return base.Channel.RetrieveDefaultInfo(request);
        }
        
        public OperationResult[] RetrieveDefaultInfo(string ContextID, string ContextType, string Token, System.Guid[] IDs, out DiscussionInfo[] DiscussionInfos) {
            IDMessageRequest inValue = new IDMessageRequest();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.IDs = IDs;
            DiscussionMessageResponse retVal = ((IDiscussion)(this)).RetrieveDefaultInfo(inValue);
            DiscussionInfos = retVal.DiscussionInfos;
            return retVal.OperationResults;
        }
    }
}
