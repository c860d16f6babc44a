// The UnregisteredDocumentService contracts the SDK files call that the generated proxies beside them lack, with
// the members those files use.
namespace RalnoTo.UnregisteredDocumentService {
    [System.Runtime.Serialization.DataContractAttribute(Name="InfoBase", Namespace="http://api.4projects.com/2009/03")]
    public partial class InfoBase : RalnoTo.Contracts.InfoBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class FaultInfo : RalnoTo.Contracts.FaultInfo {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="OperationResult", Namespace="http://api.4projects.com/2009/03")]
    public partial class OperationResult : RalnoTo.Contracts.OperationResult {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="FileInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class FileInfo : InfoBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FileType FileType { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ParentID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool PrimaryFile { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long SizeInBytes { get; set; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="MessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class MessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="FileContentMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class FileContentMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public FileInfo FileInfo;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public bool Unzip;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public System.IO.Stream FileByteStream;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="FileInfoMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class FileInfoMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public FileInfo FileInfo;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="FileContentMessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class FileContentMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public System.IO.Stream FileByteStream;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="UnregisteredDocumentMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class UnregisteredDocumentMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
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
