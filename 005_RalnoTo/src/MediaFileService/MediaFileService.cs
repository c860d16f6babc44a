namespace RalnoTo.MediaFileService {
    using System;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MediaFileMessageRequest", WrapperNamespace="http://api.4projects.com/2010/07", IsWrapped=true)]
    public class MediaFileMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2010/07")]
        public string ContextID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2010/07")]
        public string ContextType;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2010/07")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public string MediaName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=1)]
        public byte[] NewImage;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=2)]
        public System.Guid UserID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=3)]
        public string timestamp;
        
        public MediaFileMessageRequest() {
        }
        
        public MediaFileMessageRequest(string ContextID, string ContextType, string Token, string MediaName, byte[] NewImage, System.Guid UserID, string timestamp) {
            this.ContextID = ContextID;
            this.ContextType = ContextType;
            this.Token = Token;
            this.MediaName = MediaName;
            this.NewImage = NewImage;
            this.UserID = UserID;
            this.timestamp = timestamp;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MediaFileMessageResponse", WrapperNamespace="http://api.4projects.com/2010/07", IsWrapped=true)]
    public class MediaFileMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public RalnoTo.MediaFileService.OperationResult[] OperationResults;
        
        public MediaFileMessageResponse() {
        }
        
        public MediaFileMessageResponse(RalnoTo.MediaFileService.OperationResult[] OperationResults) {
            this.OperationResults = OperationResults;
        }
    }
}

namespace RalnoTo.MediaFileService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class MediaFileClient : System.ServiceModel.ClientBase<IMediaFile>, IMediaFile {
        public MediaFileClient() {
        }
        
        public MediaFileClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MediaFileClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MediaFileClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MediaFileClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.MediaFileService.MediaFileMessageResponse RalnoTo.MediaFileService.IMediaFile.Upload(RalnoTo.MediaFileService.MediaFileMessageRequest request) {
            return base.Channel.Upload(request);
        }
        
        public RalnoTo.MediaFileService.OperationResult[] Upload(string ContextID, string ContextType, string Token, string MediaName, byte[] NewImage, System.Guid UserID, string timestamp) {
            RalnoTo.MediaFileService.MediaFileMessageRequest inValue = new RalnoTo.MediaFileService.MediaFileMessageRequest();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.MediaName = MediaName;
            inValue.NewImage = NewImage;
            inValue.UserID = UserID;
            inValue.timestamp = timestamp;
            RalnoTo.MediaFileService.MediaFileMessageResponse retVal = ((RalnoTo.MediaFileService.IMediaFile)(this)).Upload(inValue);
            return retVal.OperationResults;
        }
    }
}
