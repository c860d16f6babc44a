namespace RalnoTo.PersonalContainerService {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PersonalContainerMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class PersonalContainerMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public RalnoTo.PersonalContainerService.PersonalContainerInfo[] PersonalContainerInfos;
        
        public PersonalContainerMessageRequest() {
        }
        
        public PersonalContainerMessageRequest(string Token, RalnoTo.PersonalContainerService.PersonalContainerInfo[] PersonalContainerInfos) {
            this.Token = Token;
            this.PersonalContainerInfos = PersonalContainerInfos;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class MessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public RalnoTo.PersonalContainerService.OperationResult[] OperationResults;
        
        public MessageResponse() {
        }
        
        public MessageResponse(RalnoTo.PersonalContainerService.OperationResult[] OperationResults) {
            this.OperationResults = OperationResults;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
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
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PersonalContainerMessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class PersonalContainerMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public RalnoTo.PersonalContainerService.OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public RalnoTo.PersonalContainerService.PersonalContainerInfo[] PersonalContainerInfos;
        
        public PersonalContainerMessageResponse() {
        }
        
        public PersonalContainerMessageResponse(RalnoTo.PersonalContainerService.OperationResult[] OperationResults, RalnoTo.PersonalContainerService.PersonalContainerInfo[] PersonalContainerInfos) {
            this.OperationResults = OperationResults;
            this.PersonalContainerInfos = PersonalContainerInfos;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class PersonalContainerClient : System.ServiceModel.ClientBase<IPersonalContainer>, IPersonalContainer {
        
        public PersonalContainerClient() {
        }
        
        public PersonalContainerClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public PersonalContainerClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PersonalContainerClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PersonalContainerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.PersonalContainerService.MessageResponse IPersonalContainer.Create(RalnoTo.PersonalContainerService.PersonalContainerMessageRequest request) {
            return base.Channel.Create(request);
        }
        
        public RalnoTo.PersonalContainerService.OperationResult[] Create(string Token, RalnoTo.PersonalContainerService.PersonalContainerInfo[] PersonalContainerInfos) {
            RalnoTo.PersonalContainerService.PersonalContainerMessageRequest inValue = new RalnoTo.PersonalContainerService.PersonalContainerMessageRequest();
            inValue.Token = Token;
            inValue.PersonalContainerInfos = PersonalContainerInfos;
            RalnoTo.PersonalContainerService.MessageResponse retVal = ((RalnoTo.PersonalContainerService.IPersonalContainer)(this)).Create(inValue);
            return retVal.OperationResults;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.PersonalContainerService.PersonalContainerMessageResponse RalnoTo.PersonalContainerService.IPersonalContainer.Retrieve(RalnoTo.PersonalContainerService.IDMessageRequest request) {
            return base.Channel.Retrieve(request);
        }
        
        public RalnoTo.PersonalContainerService.OperationResult[] Retrieve(string Token, System.Guid[] IDs, out RalnoTo.PersonalContainerService.PersonalContainerInfo[] PersonalContainerInfos) {
            RalnoTo.PersonalContainerService.IDMessageRequest inValue = new RalnoTo.PersonalContainerService.IDMessageRequest();
            inValue.Token = Token;
            inValue.IDs = IDs;
            RalnoTo.PersonalContainerService.PersonalContainerMessageResponse retVal = ((RalnoTo.PersonalContainerService.IPersonalContainer)(this)).Retrieve(inValue);
            PersonalContainerInfos = retVal.PersonalContainerInfos;
            return retVal.OperationResults;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.PersonalContainerService.MessageResponse IPersonalContainer.Update(RalnoTo.PersonalContainerService.PersonalContainerMessageRequest request) {
            return base.Channel.Update(request);
        }
        
        public RalnoTo.PersonalContainerService.OperationResult[] Update(string Token, RalnoTo.PersonalContainerService.PersonalContainerInfo[] PersonalContainerInfos) {
            RalnoTo.PersonalContainerService.PersonalContainerMessageRequest inValue = new RalnoTo.PersonalContainerService.PersonalContainerMessageRequest();
            inValue.Token = Token;
            inValue.PersonalContainerInfos = PersonalContainerInfos;
            RalnoTo.PersonalContainerService.MessageResponse retVal = ((RalnoTo.PersonalContainerService.IPersonalContainer)(this)).Update(inValue);
            return retVal.OperationResults;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.PersonalContainerService.MessageResponse IPersonalContainer.Delete(RalnoTo.PersonalContainerService.IDMessageRequest request) {
            return base.Channel.Delete(request);
        }
        
        public RalnoTo.PersonalContainerService.OperationResult[] Delete(string Token, System.Guid[] IDs) {
            RalnoTo.PersonalContainerService.IDMessageRequest inValue = new RalnoTo.PersonalContainerService.IDMessageRequest();
            inValue.Token = Token;
            inValue.IDs = IDs;
            RalnoTo.PersonalContainerService.MessageResponse retVal = ((RalnoTo.PersonalContainerService.IPersonalContainer)(this)).Delete(inValue);
            return retVal.OperationResults;
        }
    }
}
