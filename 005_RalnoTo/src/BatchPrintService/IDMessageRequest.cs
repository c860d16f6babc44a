namespace RalnoTo.BatchPrintService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="IDMessageRequest", WrapperNamespace="http://api.4projects.com/2009/06", IsWrapped=true)]
    public class IDMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/06")]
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
}
