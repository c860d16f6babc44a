// The TaskService contracts the SDK files call that the generated proxies beside them lack, with
// the members those files use.
namespace RalnoTo.TaskService {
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
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="TaskInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class TaskInfo : InfoWithCustFieldsBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid AssignedTo { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid CurrentThreadID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DateCreated { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DateDue { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool DisableForwarding { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FullPath { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LinkedContainer[] LinkedContainers { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ParentID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PriorityEnum Priority { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Private { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ResponseRequired { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RetrievalType RetrievalTypeRequested { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SendEmail { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TaskPostInfo[] TaskPosts { get; set; }
        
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

    [System.ServiceModel.MessageContractAttribute(WrapperName="TaskMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class TaskMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextType;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public TaskInfo[] TaskInfos;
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

    [System.ServiceModel.MessageContractAttribute(WrapperName="TaskMessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class TaskMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public TaskInfo[] TaskInfos;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class TaskClient : System.ServiceModel.ClientBase<ITask>, ITask {
        
        public TaskClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public TaskClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        MessageResponse ITask.Create(TaskMessageRequest request) {
            return base.Channel.Create(request);
        }
        
        public OperationResult[] Create(string ContextID, string ContextType, string Token, TaskInfo[] TaskInfos) {
            TaskMessageRequest inValue = new TaskMessageRequest();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.TaskInfos = TaskInfos;
            MessageResponse retVal = ((ITask)(this)).Create(inValue);
            return retVal.OperationResults;
        }
        
        TaskMessageResponse ITask.Retrieve(TaskMessageRequestRetrieval request) {
            return base.Channel.Retrieve(request);
        }
        
        public OperationResult[] Retrieve(string ContextID, string ContextType, string Token, IDMessageRequestParentChildMultiple[] TaskAndTaskPostIDs, out TaskInfo[] TaskInfos) {
            TaskMessageRequestRetrieval inValue = new TaskMessageRequestRetrieval();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.TaskAndTaskPostIDs = TaskAndTaskPostIDs;
            TaskMessageResponse retVal = ((ITask)(this)).Retrieve(inValue);
            TaskInfos = retVal.TaskInfos;
            return retVal.OperationResults;
        }
        
        MessageResponse ITask.Update(TaskMessageRequest request) {
            return base.Channel.Update(request);
        }
        
        public OperationResult[] Update(string ContextID, string ContextType, string Token, TaskInfo[] TaskInfos) {
            TaskMessageRequest inValue = new TaskMessageRequest();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.TaskInfos = TaskInfos;
            MessageResponse retVal = ((ITask)(this)).Update(inValue);
            return retVal.OperationResults;
        }
        
        MessageResponse ITask.Delete(DeletionMessageRequestMultiple request) {
            return base.Channel.Delete(request);
        }
        
        public OperationResult[] Delete(string ContextID, string ContextType, string Token, DeletionMessageRequestSingle[] IDs) {
            DeletionMessageRequestMultiple inValue = new DeletionMessageRequestMultiple();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.IDs = IDs;
            MessageResponse retVal = ((ITask)(this)).Delete(inValue);
            return retVal.OperationResults;
        }
        
        TaskMessageResponse ITask.RetrieveDefaultInfo(IDMessageRequest request) {
            return base.Channel.RetrieveDefaultInfo(request);
        }
        
        public OperationResult[] RetrieveDefaultInfo(string ContextID, string ContextType, string Token, System.Guid[] IDs, out TaskInfo[] TaskInfos) {
            IDMessageRequest inValue = new IDMessageRequest();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.IDs = IDs;
            TaskMessageResponse retVal = ((ITask)(this)).RetrieveDefaultInfo(inValue);
            TaskInfos = retVal.TaskInfos;
            return retVal.OperationResults;
        }
    }
}
