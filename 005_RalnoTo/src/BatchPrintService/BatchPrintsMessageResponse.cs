namespace RalnoTo.BatchPrintService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="BatchPrintsMessageResponse", WrapperNamespace="http://api.4projects.com/2009/06", IsWrapped=true)]
    public class BatchPrintsMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/06", Order=0)]
        public BatchPrintsInfo[] BatchPrintsInfos;
        
        public BatchPrintsMessageResponse() {
        }
        
        public BatchPrintsMessageResponse(OperationResult[] OperationResults, BatchPrintsInfo[] BatchPrintsInfos) {
            this.OperationResults = OperationResults;
            this.BatchPrintsInfos = BatchPrintsInfos;
        }
    }
}
