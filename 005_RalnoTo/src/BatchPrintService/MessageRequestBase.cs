namespace RalnoTo.BatchPrintService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MessageRequestBase", WrapperNamespace="http://api.4projects.com/2009/06", IsWrapped=true)]
    public class MessageRequestBase {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/06")]
        public string Token;
        
        public MessageRequestBase() {
        }
        
        public MessageRequestBase(string Token) {
            this.Token = Token;
        }
    }
}
