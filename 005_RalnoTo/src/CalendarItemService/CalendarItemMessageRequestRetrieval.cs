namespace RalnoTo.CalendarItemService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CalendarItemMessageRequestRetrieval", WrapperNamespace="http://api.4projects.com/2009/11", IsWrapped=true)]
    public class CalendarItemMessageRequestRetrieval {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/11")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public RalnoTo.CalendarItemService.IDMessageRequestParentChildMultiple[] ContainerAndCalendarItemIDs;
        
        public CalendarItemMessageRequestRetrieval() {
        }
        
        public CalendarItemMessageRequestRetrieval(string Token, RalnoTo.CalendarItemService.IDMessageRequestParentChildMultiple[] ContainerAndCalendarItemIDs) {
            this.Token = Token;
            this.ContainerAndCalendarItemIDs = ContainerAndCalendarItemIDs;
        }
    }
}
