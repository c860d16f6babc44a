// The StatusService contracts the SDK files call that the generated proxies beside them lack, with
// the members those files use.
namespace RalnoTo.StatusService {
    [System.Runtime.Serialization.DataContractAttribute(Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class FaultInfo : RalnoTo.Contracts.FaultInfo {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="OperationResult", Namespace="http://api.4projects.com/2009/03")]
    public partial class OperationResult : RalnoTo.Contracts.OperationResult {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="StatusItem", Namespace="http://api.4projects.com/2009/03")]
    public partial class StatusItem : RalnoTo.Contracts.StatusItem {
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="StatusMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class StatusMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextType;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public System.Guid ID;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="StatusMessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class StatusMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public StatusItem[] StatusItems;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class StatusClient : System.ServiceModel.ClientBase<IStatus>, IStatus {
        
        public StatusClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public StatusClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        StatusMessageResponse IStatus.RetrieveInContext(StatusMessageRequest request) {
            return base.Channel.RetrieveInContext(request);
        }
        
        public OperationResult[] RetrieveInContext(string ContextID, string ContextType, string Token, System.Guid ID, out StatusItem[] StatusItems) {
            StatusMessageRequest inValue = new StatusMessageRequest();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.ID = ID;
            StatusMessageResponse retVal = ((IStatus)(this)).RetrieveInContext(inValue);
            StatusItems = retVal.StatusItems;
            return retVal.OperationResults;
        }
    }
}
