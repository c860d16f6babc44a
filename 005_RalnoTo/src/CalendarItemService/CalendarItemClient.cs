namespace RalnoTo.CalendarItemService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class CalendarItemClient : System.ServiceModel.ClientBase<RalnoTo.CalendarItemService.ICalendarItem>, RalnoTo.CalendarItemService.ICalendarItem {
        
        public CalendarItemClient() {
        }
        
        public CalendarItemClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public CalendarItemClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CalendarItemClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CalendarItemClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.CalendarItemService.MessageResponse RalnoTo.CalendarItemService.ICalendarItem.Create(RalnoTo.CalendarItemService.CalendarItemMessageRequest request) {
            return base.Channel.Create(request);
        }
        
        public RalnoTo.CalendarItemService.OperationResult[] Create(string Token, RalnoTo.CalendarItemService.CalendarItemInfo[] CalendarItemInfos) {
            RalnoTo.CalendarItemService.CalendarItemMessageRequest inValue = new RalnoTo.CalendarItemService.CalendarItemMessageRequest();
            inValue.Token = Token;
            inValue.CalendarItemInfos = CalendarItemInfos;
            RalnoTo.CalendarItemService.MessageResponse retVal = ((RalnoTo.CalendarItemService.ICalendarItem)(this)).Create(inValue);
            return retVal.OperationResults;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.CalendarItemService.CalendarItemMessageResponse RalnoTo.CalendarItemService.ICalendarItem.Retrieve(RalnoTo.CalendarItemService.CalendarItemMessageRequestRetrieval request) {
            return base.Channel.Retrieve(request);
        }
        
        public RalnoTo.CalendarItemService.OperationResult[] Retrieve(string Token, RalnoTo.CalendarItemService.IDMessageRequestParentChildMultiple[] ContainerAndCalendarItemIDs, out RalnoTo.CalendarItemService.CalendarItemInfo[] CalendarItemInfos) {
            RalnoTo.CalendarItemService.CalendarItemMessageRequestRetrieval inValue = new RalnoTo.CalendarItemService.CalendarItemMessageRequestRetrieval();
            inValue.Token = Token;
            inValue.ContainerAndCalendarItemIDs = ContainerAndCalendarItemIDs;
            RalnoTo.CalendarItemService.CalendarItemMessageResponse retVal = ((RalnoTo.CalendarItemService.ICalendarItem)(this)).Retrieve(inValue);
            CalendarItemInfos = retVal.CalendarItemInfos;
            return retVal.OperationResults;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.CalendarItemService.MessageResponse RalnoTo.CalendarItemService.ICalendarItem.Update(RalnoTo.CalendarItemService.CalendarItemMessageRequest request) {
            return base.Channel.Update(request);
        }
        
        public RalnoTo.CalendarItemService.OperationResult[] Update(string Token, RalnoTo.CalendarItemService.CalendarItemInfo[] CalendarItemInfos) {
            RalnoTo.CalendarItemService.CalendarItemMessageRequest inValue = new RalnoTo.CalendarItemService.CalendarItemMessageRequest();
            inValue.Token = Token;
            inValue.CalendarItemInfos = CalendarItemInfos;
            RalnoTo.CalendarItemService.MessageResponse retVal = ((RalnoTo.CalendarItemService.ICalendarItem)(this)).Update(inValue);
            return retVal.OperationResults;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.CalendarItemService.MessageResponse RalnoTo.CalendarItemService.ICalendarItem.Delete(RalnoTo.CalendarItemService.DeletionMessageRequestParentChildMultiple request) {
            return base.Channel.Delete(request);
        }
        
        public RalnoTo.CalendarItemService.OperationResult[] Delete(string Token, RalnoTo.CalendarItemService.DeletionMessageRequestParentChildSingle[] IDs) {
            RalnoTo.CalendarItemService.DeletionMessageRequestParentChildMultiple inValue = new RalnoTo.CalendarItemService.DeletionMessageRequestParentChildMultiple();
            inValue.Token = Token;
            inValue.IDs = IDs;
            RalnoTo.CalendarItemService.MessageResponse retVal = ((RalnoTo.CalendarItemService.ICalendarItem)(this)).Delete(inValue);
            return retVal.OperationResults;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.CalendarItemService.CalendarItemMessageResponse RalnoTo.CalendarItemService.ICalendarItem.RetrieveDefaultInfo(RalnoTo.CalendarItemService.IDMessageRequest request) {
            return base.Channel.RetrieveDefaultInfo(request);
        }
        
        public RalnoTo.CalendarItemService.OperationResult[] RetrieveDefaultInfo(string Token, System.Guid[] IDs, out RalnoTo.CalendarItemService.CalendarItemInfo[] CalendarItemInfos) {
            RalnoTo.CalendarItemService.IDMessageRequest inValue = new RalnoTo.CalendarItemService.IDMessageRequest();
            inValue.Token = Token;
            inValue.IDs = IDs;
            RalnoTo.CalendarItemService.CalendarItemMessageResponse retVal = ((RalnoTo.CalendarItemService.ICalendarItem)(this)).RetrieveDefaultInfo(inValue);
            CalendarItemInfos = retVal.CalendarItemInfos;
            return retVal.OperationResults;
        }
    }
}
