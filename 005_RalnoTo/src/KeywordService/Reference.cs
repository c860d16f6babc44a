namespace RalnoTo.KeywordService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="KeywordMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class KeywordMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public System.Guid ContextID;
        
        public KeywordMessageRequest() {
        }
        
        public KeywordMessageRequest(string Token, System.Guid ContextID) {
            this.Token = Token;
            this.ContextID = ContextID;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="KeywordMessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class KeywordMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public KeywordItem[] KeywordItems;
        
        public KeywordMessageResponse() {
        }
        
        public KeywordMessageResponse(OperationResult[] OperationResults, KeywordItem[] KeywordItems) {
            this.OperationResults = OperationResults;
            this.KeywordItems = KeywordItems;
        }
    }
}
