namespace RalnoTo.CalendarItemService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeletionMessageRequestParentChildMultiple", WrapperNamespace="http://api.4projects.com/2009/11", IsWrapped=true)]
    public class DeletionMessageRequestParentChildMultiple {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/11")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/11", Order=0)]
        public RalnoTo.CalendarItemService.DeletionMessageRequestParentChildSingle[] IDs;
        
        public DeletionMessageRequestParentChildMultiple() {
        }
        
        public DeletionMessageRequestParentChildMultiple(string Token, RalnoTo.CalendarItemService.DeletionMessageRequestParentChildSingle[] IDs) {
            this.Token = Token;
            this.IDs = IDs;
        }
    }
}
