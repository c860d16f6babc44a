// The UserService contracts the SDK files call that the generated proxies beside them lack, with
// the members those files use.
namespace RalnoTo.UserService {
    [System.Runtime.Serialization.DataContractAttribute(Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class FaultInfo : RalnoTo.Contracts.FaultInfo {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="OperationResult", Namespace="http://api.4projects.com/2009/03")]
    public partial class OperationResult : RalnoTo.Contracts.OperationResult {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="UserItem", Namespace="http://api.4projects.com/2009/03")]
    public partial class UserItem : RalnoTo.Contracts.UserItem {
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="UserMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class UserMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public System.Guid ContextID;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="UserMessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class UserMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public UserItem[] UserItems;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class UserClient : System.ServiceModel.ClientBase<IUser>, IUser {
        
        public UserClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public UserClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        UserMessageResponse IUser.RetrieveInContext(UserMessageRequest request) {
            return base.Channel.RetrieveInContext(request);
        }
        
        public OperationResult[] RetrieveInContext(string Token, System.Guid ContextID, out UserItem[] UserItems) {
            UserMessageRequest inValue = new UserMessageRequest();
            inValue.Token = Token;
            inValue.ContextID = ContextID;
            UserMessageResponse retVal = ((IUser)(this)).RetrieveInContext(inValue);
            UserItems = retVal.UserItems;
            return retVal.OperationResults;
        }
    }
}
