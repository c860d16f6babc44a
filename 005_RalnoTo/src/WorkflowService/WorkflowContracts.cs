// The WorkflowService contracts the SDK files call that the generated proxies beside them lack, with
// the members those files use.
namespace RalnoTo.WorkflowService {
    [System.Runtime.Serialization.DataContractAttribute(Name="InfoBase", Namespace="http://api.4projects.com/2009/03")]
    public partial class InfoBase : RalnoTo.Contracts.InfoBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class FaultInfo : RalnoTo.Contracts.FaultInfo {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="OperationResult", Namespace="http://api.4projects.com/2009/03")]
    public partial class OperationResult : RalnoTo.Contracts.OperationResult {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="WorkflowItem", Namespace="http://api.4projects.com/2009/03")]
    public partial class WorkflowItem : InfoBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ActivityStatus { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApplicableType { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CreatedBy { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid CreatedByID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DateCompleted { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DateStarted { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Mandatory { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WorkflowState State { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime TimeStamp { get; set; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="WorkflowMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class WorkflowMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextType;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public System.Guid ID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=1)]
        public ObjectType ObjectType;
        
        public WorkflowMessageRequest() {
        }
        
        public WorkflowMessageRequest(string ContextID, string ContextType, string Token, System.Guid ID, ObjectType ObjectType) {
            this.ContextID = ContextID;
            this.ContextType = ContextType;
            this.Token = Token;
            this.ID = ID;
            this.ObjectType = ObjectType;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="WorkflowMessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class WorkflowMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public WorkflowItem[] WorkflowItems;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class WorkflowClient : System.ServiceModel.ClientBase<IWorkflow>, IWorkflow {
        
        public WorkflowClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public WorkflowClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        WorkflowMessageResponse IWorkflow.RetrieveInContext(WorkflowMessageRequest request) {
            return base.Channel.RetrieveInContext(request);
        }
        
        public OperationResult[] RetrieveInContext(string ContextID, string ContextType, string Token, System.Guid ID, ObjectType ObjectType, out WorkflowItem[] WorkflowItems) {
            WorkflowMessageRequest inValue = new WorkflowMessageRequest();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.ID = ID;
            inValue.ObjectType = ObjectType;
            WorkflowMessageResponse retVal = ((IWorkflow)(this)).RetrieveInContext(inValue);
            WorkflowItems = retVal.WorkflowItems;
            return retVal.OperationResults;
        }
    }
}
