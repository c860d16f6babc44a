namespace RalnoTo.CalendarItemService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CalendarItemMessageResponse", WrapperNamespace="http://api.4projects.com/2009/11", IsWrapped=true)]
    public class CalendarItemMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public RalnoTo.CalendarItemService.OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public RalnoTo.CalendarItemService.CalendarItemInfo[] CalendarItemInfos;
        
        public CalendarItemMessageResponse() {
        }
        
        public CalendarItemMessageResponse(RalnoTo.CalendarItemService.OperationResult[] OperationResults, RalnoTo.CalendarItemService.CalendarItemInfo[] CalendarItemInfos) {
            this.OperationResults = OperationResults;
            this.CalendarItemInfos = CalendarItemInfos;
        }
    }
}
