// The TaskPostService contracts the SDK files call that the generated proxies beside them lack, with
// the members those files use.
namespace RalnoTo.TaskPostService {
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

    [System.Runtime.Serialization.DataContractAttribute(Name="Attachment", Namespace="http://api.4projects.com/2009/03")]
    public partial class Attachment : InfoBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="LinkedContainer", Namespace="http://api.4projects.com/2009/03")]
    public partial class LinkedContainer : InfoBase {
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

    [System.Runtime.Serialization.DataContractAttribute(Name="Url", Namespace="http://api.4projects.com/2009/03")]
    public partial class Url : InfoBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="TaskPostInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class TaskPostInfo : InfoBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Attachment[] Attachments { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Content { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DatePosted { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LinkedContainer[] LinkedContainers { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ParentID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PercentageComplete { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UserItem PostedBy { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Reference { get; set; }
        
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

    [System.ServiceModel.MessageContractAttribute(WrapperName="DeletionMessageRequestMultiple", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class DeletionMessageRequestMultiple {
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="MessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class MessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="TaskPostMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class TaskPostMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextType;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public TaskPostInfo[] TaskPostInfos;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="TaskMessageRequestRetrieval", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class TaskMessageRequestRetrieval {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextType;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public IDMessageRequestParentChildMultiple[] TaskAndTaskPostIDs;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="TaskPostMessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class TaskPostMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public TaskPostInfo[] TaskPostInfos;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class TaskPostClient : System.ServiceModel.ClientBase<ITaskPost>, ITaskPost {
        
        public TaskPostClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public TaskPostClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        MessageResponse ITaskPost.Create(TaskPostMessageRequest request) {
            return base.Channel.Create(request);
        }
        
        public OperationResult[] Create(string ContextID, string ContextType, string Token, TaskPostInfo[] TaskPostInfos) {
            TaskPostMessageRequest inValue = new TaskPostMessageRequest();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.TaskPostInfos = TaskPostInfos;
            MessageResponse retVal = ((ITaskPost)(this)).Create(inValue);
            return retVal.OperationResults;
        }
        
        TaskPostMessageResponse ITaskPost.Retrieve(TaskMessageRequestRetrieval request) {
            return base.Channel.Retrieve(request);
        }
        
        public OperationResult[] Retrieve(string ContextID, string ContextType, string Token, IDMessageRequestParentChildMultiple[] TaskAndTaskPostIDs, out TaskPostInfo[] TaskPostInfos) {
            TaskMessageRequestRetrieval inValue = new TaskMessageRequestRetrieval();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.TaskAndTaskPostIDs = TaskAndTaskPostIDs;
            TaskPostMessageResponse retVal = ((ITaskPost)(this)).Retrieve(inValue);
            TaskPostInfos = retVal.TaskPostInfos;
            return retVal.OperationResults;
        }
        
        TaskPostMessageResponse ITaskPost.RetrieveDefaultInfo(IDMessageRequest request) {
            return base.Channel.RetrieveDefaultInfo(request);
        }
        
        public OperationResult[] RetrieveDefaultInfo(string ContextID, string ContextType, string Token, System.Guid[] IDs, out TaskPostInfo[] TaskPostInfos) {
            IDMessageRequest inValue = new IDMessageRequest();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.IDs = IDs;
            TaskPostMessageResponse retVal = ((ITaskPost)(this)).RetrieveDefaultInfo(inValue);
            TaskPostInfos = retVal.TaskPostInfos;
            return retVal.OperationResults;
        }
        
        MessageResponse ITaskPost.Update(TaskPostMessageRequest request) {
            return base.Channel.Update(request);
        }
        
        public OperationResult[] Update(string ContextID, string ContextType, string Token, TaskPostInfo[] TaskPostInfos) {
            TaskPostMessageRequest inValue = new TaskPostMessageRequest();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.TaskPostInfos = TaskPostInfos;
            MessageResponse retVal = ((ITaskPost)(this)).Update(inValue);
            return retVal.OperationResults;
        }
        
        MessageResponse ITaskPost.Delete(DeletionMessageRequestMultiple request) {
            return base.Channel.Delete(request);
        }
    }
}
