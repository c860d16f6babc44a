// The UnregisteredDocumentService contracts the SDK files call that the generated proxies beside them lack, with
// the members those files use.
namespace RalnoTo.UnregisteredDocumentService {
    [System.Runtime.Serialization.DataContractAttribute(Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class FaultInfo : RalnoTo.Contracts.FaultInfo {
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="MessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class MessageResponse {
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="FileContentMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class FileContentMessageRequest {
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="FileInfoMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class FileInfoMessageRequest {
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="FileContentMessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class FileContentMessageResponse {
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="UnregisteredDocumentMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class UnregisteredDocumentMessageRequest {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class UnregisteredDocumentClient : System.ServiceModel.ClientBase<IUnregisteredDocument>, IUnregisteredDocument {
        
        public UnregisteredDocumentClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public UnregisteredDocumentClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        MessageResponse IUnregisteredDocument.Create(FileContentMessageRequest request) {
            return base.Channel.Create(request);
        }
        
        MessageResponse IUnregisteredDocument.Delete(UnregisteredDocumentMessageRequest request) {
            return base.Channel.Delete(request);
        }
        
        FileContentMessageResponse IUnregisteredDocument.RetrieveFile(FileInfoMessageRequest request) {
            return base.Channel.RetrieveFile(request);
        }
    }
}
