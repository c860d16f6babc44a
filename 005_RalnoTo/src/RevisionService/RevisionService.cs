namespace RalnoTo.RevisionService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="IDMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class IDMessageRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public System.Guid[] IDs;

        public IDMessageRequest() {
        }

        public IDMessageRequest(string Token, System.Guid[] IDs) {
            this.Token = Token;
            this.IDs = IDs;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DocumentFileContentMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class DocumentFileContentMessageRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public System.Guid DocumentID;

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public FileInfo FileInfo;

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public System.Guid RevisionID;

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public System.IO.Stream FileByteStream;

        public DocumentFileContentMessageRequest() {
        }

        public DocumentFileContentMessageRequest(System.Guid DocumentID, RalnoTo.RevisionService.FileInfo FileInfo, System.Guid RevisionID, string Token, System.IO.Stream FileByteStream) {
            this.DocumentID = DocumentID;
            this.FileInfo = FileInfo;
            this.RevisionID = RevisionID;
            this.Token = Token;
            this.FileByteStream = FileByteStream;
        }
    }
}
