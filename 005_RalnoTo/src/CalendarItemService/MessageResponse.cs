namespace RalnoTo.CalendarItemService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MessageResponse", WrapperNamespace="http://api.4projects.com/2009/11", IsWrapped=true)]
    public class MessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public RalnoTo.CalendarItemService.OperationResult[] OperationResults;
        
        public MessageResponse() {
        }
        
        public MessageResponse(RalnoTo.CalendarItemService.OperationResult[] OperationResults) {
            this.OperationResults = OperationResults;
        }
    }
}
