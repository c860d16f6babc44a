namespace RalnoTo.NotificationService {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="NotificationMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class NotificationMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public RalnoTo.NotificationService.NotificationInfo[] NotificationInfos;
        
        public NotificationMessageRequest() {
        }
        
        public NotificationMessageRequest(string Token, RalnoTo.NotificationService.NotificationInfo[] NotificationInfos) {
            this.Token = Token;
            this.NotificationInfos = NotificationInfos;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class MessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public RalnoTo.NotificationService.OperationResult[] OperationResults;
        
        public MessageResponse() {
        }
        
        public MessageResponse(RalnoTo.NotificationService.OperationResult[] OperationResults) {
            this.OperationResults = OperationResults;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="IDMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class IDMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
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

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="NotificationMessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class NotificationMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public RalnoTo.NotificationService.OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public RalnoTo.NotificationService.NotificationInfo[] NotificationInfos;
        
        public NotificationMessageResponse() {
        }
        
        public NotificationMessageResponse(RalnoTo.NotificationService.OperationResult[] OperationResults, RalnoTo.NotificationService.NotificationInfo[] NotificationInfos) {
            this.OperationResults = OperationResults;
            this.NotificationInfos = NotificationInfos;
        }
    }
}

namespace RalnoTo.NotificationService
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class NotificationClient : System.ServiceModel.ClientBase<INotification>, INotification {
        public NotificationClient() {
        }
        
        public NotificationClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public NotificationClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public NotificationClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public NotificationClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.NotificationService.MessageResponse RalnoTo.NotificationService.INotification.Create(RalnoTo.NotificationService.NotificationMessageRequest request) {
            return base.Channel.Create(request);
        }
        
        public RalnoTo.NotificationService.OperationResult[] Create(string Token, RalnoTo.NotificationService.NotificationInfo[] NotificationInfos) {
            RalnoTo.NotificationService.NotificationMessageRequest inValue = new RalnoTo.NotificationService.NotificationMessageRequest();
            inValue.Token = Token;
            inValue.NotificationInfos = NotificationInfos;
            RalnoTo.NotificationService.MessageResponse retVal = ((RalnoTo.NotificationService.INotification)(this)).Create(inValue);
            return retVal.OperationResults;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.NotificationService.NotificationMessageResponse RalnoTo.NotificationService.INotification.Retrieve(RalnoTo.NotificationService.IDMessageRequest request) {
            return base.Channel.Retrieve(request);
        }
        
        public RalnoTo.NotificationService.OperationResult[] Retrieve(string Token, System.Guid[] IDs, out RalnoTo.NotificationService.NotificationInfo[] NotificationInfos) {
            RalnoTo.NotificationService.IDMessageRequest inValue = new RalnoTo.NotificationService.IDMessageRequest();
            inValue.Token = Token;
            inValue.IDs = IDs;
            RalnoTo.NotificationService.NotificationMessageResponse retVal = ((RalnoTo.NotificationService.INotification)(this)).Retrieve(inValue);
            NotificationInfos = retVal.NotificationInfos;
            return retVal.OperationResults;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.NotificationService.NotificationMessageResponse RalnoTo.NotificationService.INotification.RetrieveDefaultInfo(RalnoTo.NotificationService.IDMessageRequest request) {
            return base.Channel.RetrieveDefaultInfo(request);
        }
        
        public RalnoTo.NotificationService.OperationResult[] RetrieveDefaultInfo(string Token, System.Guid[] IDs, out RalnoTo.NotificationService.NotificationInfo[] NotificationInfos) {
            RalnoTo.NotificationService.IDMessageRequest inValue = new RalnoTo.NotificationService.IDMessageRequest();
            inValue.Token = Token;
            inValue.IDs = IDs;
            RalnoTo.NotificationService.NotificationMessageResponse retVal = ((RalnoTo.NotificationService.INotification)(this)).RetrieveDefaultInfo(inValue);
            NotificationInfos = retVal.NotificationInfos;
            return retVal.OperationResults;
        }
    }
}
