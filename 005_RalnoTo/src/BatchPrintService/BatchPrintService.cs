#pragma warning disable 1591

namespace RalnoTo.BatchPrintService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://api.4projects.com/2009/06", ConfigurationName="BatchPrintService.IBatchPrint")]
    public interface IBatchPrint {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/06/IBatchPrint/Create", ReplyAction="http://api.4projects.com/2009/06/IBatchPrint/CreateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://api.4projects.com/2009/06/IBatchPrint/CreateFaultInfoFault", Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
        MessageResponse Create(BatchPrintMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/06/IBatchPrint/Retrieve", ReplyAction="http://api.4projects.com/2009/06/IBatchPrint/RetrieveResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://api.4projects.com/2009/06/IBatchPrint/RetrieveFaultInfoFault", Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
        BatchPrintMessageResponse Retrieve(IDMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/06/IBatchPrint/Update", ReplyAction="http://api.4projects.com/2009/06/IBatchPrint/UpdateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://api.4projects.com/2009/06/IBatchPrint/UpdateFaultInfoFault", Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
        MessageResponse Update(BatchPrintMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/06/IBatchPrint/ListBatchPrints", ReplyAction="http://api.4projects.com/2009/06/IBatchPrint/ListBatchPrintsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://api.4projects.com/2009/06/IBatchPrint/ListBatchPrintsFaultInfoFault", Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
        BatchPrintsMessageResponse ListBatchPrints(MessageRequestBase request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/06/IBatchPrint/IsPublished", ReplyAction="http://api.4projects.com/2009/06/IBatchPrint/IsPublishedResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://api.4projects.com/2009/06/IBatchPrint/IsPublishedFaultInfoFault", Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
        MessageResponse IsPublished(IDMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/06/IBatchPrint/Publish", ReplyAction="http://api.4projects.com/2009/06/IBatchPrint/PublishResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://api.4projects.com/2009/06/IBatchPrint/PublishFaultInfoFault", Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
        MessageResponse Publish(IDMessageRequest request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ObjectType", Namespace="http://api.4projects.com/2009/03")]
    public enum ObjectType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNDEFINED = -1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PROFILE = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ENTERPRISE = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SITE = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PROJECT = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DOCUMENT = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DOCUMENTFOLDER = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DOCUMENTREVISION = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ORGANISATIION = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FILE = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PERSONALFOLDER = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TASKFOLDER = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DISCUSSIONFOLDER = 26,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TASKITEM = 27,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DISCUSSIONITEM = 28,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CUSTOMFIELD = 47,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MARKUP = 52,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        REVISIONSTATUS = 53,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MARKUPREVISION = 54,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNREGISTEREDFILE = 67,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WORKFLOW = 72,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PERSONALCALENDAR = 78,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTAINERCALENDAR = 79,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CALENDARITEM = 80,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DYNAMICVIRTUALCONTAINER = 58,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        STATICVIRTUALCONTAINERREVISION = 62,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NOTIFICATION = 61,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ISSUE = 57,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BATCHPRINT = 103,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BATCHPRINTCONTAINER = 104,
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class BatchPrintClient : System.ServiceModel.ClientBase<IBatchPrint>, IBatchPrint {

        public BatchPrintClient() {
        }

        public BatchPrintClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
        }

        public BatchPrintClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
        }

        public BatchPrintClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
        }

        public BatchPrintClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MessageResponse IBatchPrint.Create(BatchPrintMessageRequest request) {
            return base.Channel.Create(request);
        }

        public OperationResult[] Create(string Token, BatchPrintInfo[] BatchPrintInfos) {
            BatchPrintMessageRequest inValue = new BatchPrintMessageRequest();
            inValue.Token = Token;
            inValue.BatchPrintInfos = BatchPrintInfos;
            MessageResponse retVal = ((IBatchPrint)(this)).Create(inValue);
            return retVal.OperationResults;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BatchPrintMessageResponse IBatchPrint.Retrieve(IDMessageRequest request) {
            return base.Channel.Retrieve(request);
        }

        public OperationResult[] Retrieve(string Token, System.Guid[] IDs, out BatchPrintInfo[] BatchPrintInfos) {
            IDMessageRequest inValue = new IDMessageRequest();
            inValue.Token = Token;
            inValue.IDs = IDs;
            BatchPrintMessageResponse retVal = ((IBatchPrint)(this)).Retrieve(inValue);
            BatchPrintInfos = retVal.BatchPrintInfos;
            return retVal.OperationResults;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MessageResponse IBatchPrint.Update(BatchPrintMessageRequest request) {
            return base.Channel.Update(request);
        }

        public OperationResult[] Update(string Token, BatchPrintInfo[] BatchPrintInfos) {
            BatchPrintMessageRequest inValue = new BatchPrintMessageRequest();
            inValue.Token = Token;
            inValue.BatchPrintInfos = BatchPrintInfos;
            MessageResponse retVal = ((IBatchPrint)(this)).Update(inValue);
            return retVal.OperationResults;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BatchPrintsMessageResponse IBatchPrint.ListBatchPrints(MessageRequestBase request) {
            return base.Channel.ListBatchPrints(request);
        }

        public OperationResult[] ListBatchPrints(string Token, out BatchPrintsInfo[] BatchPrintsInfos) {
            MessageRequestBase inValue = new MessageRequestBase();
            inValue.Token = Token;
            BatchPrintsMessageResponse retVal = ((IBatchPrint)(this)).ListBatchPrints(inValue);
            BatchPrintsInfos = retVal.BatchPrintsInfos;
            return retVal.OperationResults;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MessageResponse IBatchPrint.IsPublished(IDMessageRequest request) {
            return base.Channel.IsPublished(request);
        }

        public OperationResult[] IsPublished(string Token, System.Guid[] IDs) {
            IDMessageRequest inValue = new IDMessageRequest();
            inValue.Token = Token;
            inValue.IDs = IDs;
            MessageResponse retVal = ((IBatchPrint)(this)).IsPublished(inValue);
            return retVal.OperationResults;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MessageResponse IBatchPrint.Publish(IDMessageRequest request) {
            return base.Channel.Publish(request);
        }

        public OperationResult[] Publish(string Token, System.Guid[] IDs) {
            IDMessageRequest inValue = new IDMessageRequest();
            inValue.Token = Token;
            inValue.IDs = IDs;
            MessageResponse retVal = ((IBatchPrint)(this)).Publish(inValue);
            return retVal.OperationResults;
        }
    }
}
#pragma warning restore 1591
