// The TaskContainerService contracts the SDK files call that the generated proxies beside them lack, with
// the members those files use.
namespace RalnoTo.TaskContainerService {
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

    [System.Runtime.Serialization.DataContractAttribute(Name="TaskContainerInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class TaskContainerInfo : ContainerInfoBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UserItem[] InternalRecipients { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TaskContainerParentType ParentType { get; set; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="IDMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class IDMessageRequest {
        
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

    [System.ServiceModel.MessageContractAttribute(WrapperName="TaskContainerMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class TaskContainerMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public TaskContainerInfo[] TaskContainerInfos;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="TaskContainerIDMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class TaskContainerIDMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public System.Collections.Generic.KeyValuePair<System.Guid, TaskContainerParentType>[] IDs;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="TaskContainerMessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class TaskContainerMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public TaskContainerInfo[] TaskContainerInfos;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class TaskContainerClient : System.ServiceModel.ClientBase<ITaskContainer>, ITaskContainer {
        
        public TaskContainerClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public TaskContainerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        MessageResponse ITaskContainer.Create(TaskContainerMessageRequest request) {
            return base.Channel.Create(request);
        }
        
        public OperationResult[] Create(string Token, TaskContainerInfo[] TaskContainerInfos) {
            TaskContainerMessageRequest inValue = new TaskContainerMessageRequest();
            inValue.Token = Token;
            inValue.TaskContainerInfos = TaskContainerInfos;
            MessageResponse retVal = ((ITaskContainer)(this)).Create(inValue);
            return retVal.OperationResults;
        }
        
        TaskContainerMessageResponse ITaskContainer.Retrieve(IDMessageRequest request) {
            return base.Channel.Retrieve(request);
        }
        
        public OperationResult[] Retrieve(string Token, System.Guid[] IDs, out TaskContainerInfo[] TaskContainerInfos) {
            IDMessageRequest inValue = new IDMessageRequest();
            inValue.Token = Token;
            inValue.IDs = IDs;
            TaskContainerMessageResponse retVal = ((ITaskContainer)(this)).Retrieve(inValue);
            TaskContainerInfos = retVal.TaskContainerInfos;
            return retVal.OperationResults;
        }
        
        MessageResponse ITaskContainer.Update(TaskContainerMessageRequest request) {
            return base.Channel.Update(request);
        }
        
        public OperationResult[] Update(string Token, TaskContainerInfo[] TaskContainerInfos) {
            TaskContainerMessageRequest inValue = new TaskContainerMessageRequest();
            inValue.Token = Token;
            inValue.TaskContainerInfos = TaskContainerInfos;
            MessageResponse retVal = ((ITaskContainer)(this)).Update(inValue);
            return retVal.OperationResults;
        }
        
        MessageResponse ITaskContainer.Delete(IDMessageRequest request) {
            return base.Channel.Delete(request);
        }
        
        public OperationResult[] Delete(string Token, System.Guid[] IDs) {
            IDMessageRequest inValue = new IDMessageRequest();
            inValue.Token = Token;
            inValue.IDs = IDs;
            MessageResponse retVal = ((ITaskContainer)(this)).Delete(inValue);
            return retVal.OperationResults;
        }
        
        TaskContainerMessageResponse ITaskContainer.RetrieveDefaultInfo(TaskContainerIDMessageRequest request) {
            return base.Channel.RetrieveDefaultInfo(request);
        }
        
        public OperationResult[] RetrieveDefaultInfo(string Token, System.Collections.Generic.KeyValuePair<System.Guid, TaskContainerParentType>[] IDs, out TaskContainerInfo[] TaskContainerInfos) {
            TaskContainerIDMessageRequest inValue = new TaskContainerIDMessageRequest();
            inValue.Token = Token;
            inValue.IDs = IDs;
            TaskContainerMessageResponse retVal = ((ITaskContainer)(this)).RetrieveDefaultInfo(inValue);
            TaskContainerInfos = retVal.TaskContainerInfos;
            return retVal.OperationResults;
        }
    }
}
