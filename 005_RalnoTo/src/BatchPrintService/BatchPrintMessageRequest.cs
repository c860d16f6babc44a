namespace RalnoTo.BatchPrintService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="BatchPrintMessageRequest", WrapperNamespace="http://api.4projects.com/2009/06", IsWrapped=true)]
    public class BatchPrintMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/06")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/06", Order=0)]
        public BatchPrintInfo[] BatchPrintInfos;
        
        public BatchPrintMessageRequest() {
        }
        
        public BatchPrintMessageRequest(string Token, BatchPrintInfo[] BatchPrintInfos) {
            this.Token = Token;
            this.BatchPrintInfos = BatchPrintInfos;
        }
    }
}
