// The SimpleDocumentService contracts the SDK files call that the generated proxies beside them lack, with
// the members those files use.
namespace RalnoTo.SimpleDocumentService {
    [System.Runtime.Serialization.DataContractAttribute(Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class FaultInfo : RalnoTo.Contracts.FaultInfo {
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SimpleDocumentMessageRequest", WrapperNamespace="http://api.4projects.com/2010/07", IsWrapped=true)]
    public partial class SimpleDocumentMessageRequest {
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SimpleDocumentMessageResponse", WrapperNamespace="http://api.4projects.com/2010/07", IsWrapped=true)]
    public partial class SimpleDocumentMessageResponse {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class SimpleDocumentClient : System.ServiceModel.ClientBase<ISimpleDocument>, ISimpleDocument {
        
        public SimpleDocumentClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SimpleDocumentClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        SimpleDocumentMessageResponse ISimpleDocument.Create(SimpleDocumentMessageRequest request) {
            return base.Channel.Create(request);
        }
    }
}
