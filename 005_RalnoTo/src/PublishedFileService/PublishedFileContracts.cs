// The PublishedFileService contracts the SDK files call that the generated proxies beside them lack, with
// the members those files use.
namespace RalnoTo.PublishedFileService {
    [System.Runtime.Serialization.DataContractAttribute(Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class FaultInfo : RalnoTo.Contracts.FaultInfo {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="OperationResult", Namespace="http://api.4projects.com/2009/03")]
    public partial class OperationResult : RalnoTo.Contracts.OperationResult {
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="IDMessageRequestSingle", WrapperNamespace="http://api.4projects.com/2009/06", IsWrapped=true)]
    public partial class IDMessageRequestSingle {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/06")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public System.Guid ID;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="FileContentMessageResponse", WrapperNamespace="http://api.4projects.com/2009/06", IsWrapped=true)]
    public partial class FileContentMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public System.IO.Stream FileByteStream;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class PublishedFileClient : System.ServiceModel.ClientBase<IPublishedFile>, IPublishedFile {
        
        public PublishedFileClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public PublishedFileClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        FileContentMessageResponse IPublishedFile.RetrievePublishedFile(IDMessageRequestSingle request) {
            return base.Channel.RetrievePublishedFile(request);
        }
        
        public OperationResult[] RetrievePublishedFile(string Token, System.Guid ID, out System.IO.Stream FileByteStream) {
            IDMessageRequestSingle inValue = new IDMessageRequestSingle();
            inValue.Token = Token;
            inValue.ID = ID;
            FileContentMessageResponse retVal = ((IPublishedFile)(this)).RetrievePublishedFile(inValue);
            FileByteStream = retVal.FileByteStream;
            return retVal.OperationResults;
        }
    }
}
