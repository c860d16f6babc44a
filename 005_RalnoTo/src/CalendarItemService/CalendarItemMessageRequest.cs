namespace RalnoTo.CalendarItemService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CalendarItemMessageRequest", WrapperNamespace="http://api.4projects.com/2009/11", IsWrapped=true)]
    public class CalendarItemMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/11")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public RalnoTo.CalendarItemService.CalendarItemInfo[] CalendarItemInfos;
        
        public CalendarItemMessageRequest() {
        }
        
        public CalendarItemMessageRequest(string Token, RalnoTo.CalendarItemService.CalendarItemInfo[] CalendarItemInfos) {
            this.Token = Token;
            this.CalendarItemInfos = CalendarItemInfos;
        }
    }
}
