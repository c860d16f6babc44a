namespace RalnoTo.RevisionService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RevisionMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class RevisionMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public RevisionInfo[] RevisionInfos;
        
        public RevisionMessageRequest() {
        }
        
        public RevisionMessageRequest(string Token, RevisionInfo[] RevisionInfos) {
            this.Token = Token;
            this.RevisionInfos = RevisionInfos;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class MessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
        
        public MessageResponse() {
        }
        
        public MessageResponse(OperationResult[] OperationResults) {
            this.OperationResults = OperationResults;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DocumentMessageRequestRetrieval", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class DocumentMessageRequestRetrieval {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public IDMessageRequestParentChildMultiple[] DocumentAndRevisionIDs;
        
        public DocumentMessageRequestRetrieval() {
        }
        
        public DocumentMessageRequestRetrieval(string Token, IDMessageRequestParentChildMultiple[] DocumentAndRevisionIDs) {
            this.Token = Token;
            this.DocumentAndRevisionIDs = DocumentAndRevisionIDs;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RevisionMessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class RevisionMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public RevisionInfo[] RevisionInfos;
        
        public RevisionMessageResponse() {
        }
        
        public RevisionMessageResponse(OperationResult[] OperationResults, RevisionInfo[] RevisionInfos) {
            this.OperationResults = OperationResults;
            this.RevisionInfos = RevisionInfos;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RevisionFileMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class RevisionFileMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public System.Guid ChildID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public System.Guid FileID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public System.Guid ParentID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        public RevisionFileMessageRequest() {
        }
        
        public RevisionFileMessageRequest(System.Guid ChildID, System.Guid FileID, System.Guid ParentID, string Token) {
            this.ChildID = ChildID;
            this.FileID = FileID;
            this.ParentID = ParentID;
            this.Token = Token;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FileContentMessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class FileContentMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public System.IO.Stream FileByteStream;
        
        public FileContentMessageResponse() {
        }
        
        public FileContentMessageResponse(OperationResult[] OperationResults, System.IO.Stream FileByteStream) {
            this.OperationResults = OperationResults;
            this.FileByteStream = FileByteStream;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DocumentMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class DocumentMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public DocumentInfo[] DocumentInfos;
        
        public DocumentMessageRequest() {
        }
        
        public DocumentMessageRequest(string Token, DocumentInfo[] DocumentInfos) {
            this.Token = Token;
            this.DocumentInfos = DocumentInfos;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeletionMessageRequestMultiple", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class DeletionMessageRequestMultiple {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public DeletionMessageRequestSingle[] IDs;
        
        public DeletionMessageRequestMultiple() {
        }
        
        public DeletionMessageRequestMultiple(string Token, DeletionMessageRequestSingle[] IDs) {
            this.Token = Token;
            this.IDs = IDs;
        }
    }
}
