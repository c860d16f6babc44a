// The KeywordService contracts the SDK files call that the generated proxies beside them lack, with
// the members those files use.
namespace RalnoTo.KeywordService {
    [System.Runtime.Serialization.DataContractAttribute(Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class FaultInfo : RalnoTo.Contracts.FaultInfo {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="OperationResult", Namespace="http://api.4projects.com/2009/03")]
    public partial class OperationResult : RalnoTo.Contracts.OperationResult {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="KeywordItem", Namespace="http://api.4projects.com/2009/03")]
    public partial class KeywordItem : RalnoTo.Contracts.KeywordItem {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class KeywordClient : System.ServiceModel.ClientBase<IKeyword>, IKeyword {
        
        public KeywordClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public KeywordClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        KeywordMessageResponse IKeyword.RetrieveInContext(KeywordMessageRequest request) {
            return base.Channel.RetrieveInContext(request);
        }
        
        public OperationResult[] RetrieveInContext(string Token, System.Guid ContextID, out KeywordItem[] KeywordItems) {
            KeywordMessageRequest inValue = new KeywordMessageRequest();
            inValue.Token = Token;
            inValue.ContextID = ContextID;
            KeywordMessageResponse retVal = ((IKeyword)(this)).RetrieveInContext(inValue);
            KeywordItems = retVal.KeywordItems;
            return retVal.OperationResults;
        }
    }
}
