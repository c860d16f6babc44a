namespace RalnoTo.DiscussionPostService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="IDMessageRequestParentChildMultiple", Namespace="http://schemas.datacontract.org/2004/07/")]
    public class IDMessageRequestParentChildMultiple : RalnoTo.DiscussionPostService.MessageRequestBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid[] ChildIDsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private RalnoTo.DiscussionPostService.RetrievalType RetrievalTypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid[] ChildIDs {
            get {
                return this.ChildIDsField;
            }
            set {
                if ((object.ReferenceEquals(this.ChildIDsField, value) != true)) {
                    this.ChildIDsField = value;
                    this.RaisePropertyChanged("ChildIDs");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ID {
            get {
                return this.IDField;
            }
            set {
                if ((this.IDField.Equals(value) != true)) {
                    this.IDField = value;
                    this.RaisePropertyChanged("ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RalnoTo.DiscussionPostService.RetrievalType RetrievalType {
            get {
                return this.RetrievalTypeField;
            }
            set {
                if ((this.RetrievalTypeField.Equals(value) != true)) {
                    this.RetrievalTypeField = value;
                    this.RaisePropertyChanged("RetrievalType");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DiscussionPostMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class DiscussionPostMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public RalnoTo.DiscussionPostService.DiscussionPostInfo[] DiscussionPostInfos;
        
        public DiscussionPostMessageRequest() {
        }
        
        public DiscussionPostMessageRequest(string Token, RalnoTo.DiscussionPostService.DiscussionPostInfo[] DiscussionPostInfos) {
            this.Token = Token;
            this.DiscussionPostInfos = DiscussionPostInfos;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class MessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public RalnoTo.DiscussionPostService.OperationResult[] OperationResults;
        
        public MessageResponse() {
        }
        
        public MessageResponse(RalnoTo.DiscussionPostService.OperationResult[] OperationResults) {
            this.OperationResults = OperationResults;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DiscussionMessageRequestRetrieval", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class DiscussionMessageRequestRetrieval {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public RalnoTo.DiscussionPostService.IDMessageRequestParentChildMultiple[] DiscussionAndDiscussionPostIDs;
        
        public DiscussionMessageRequestRetrieval() {
        }
        
        public DiscussionMessageRequestRetrieval(string Token, RalnoTo.DiscussionPostService.IDMessageRequestParentChildMultiple[] DiscussionAndDiscussionPostIDs) {
            this.Token = Token;
            this.DiscussionAndDiscussionPostIDs = DiscussionAndDiscussionPostIDs;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DiscussionPostMessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class DiscussionPostMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public RalnoTo.DiscussionPostService.OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public RalnoTo.DiscussionPostService.DiscussionPostInfo[] DiscussionPostInfos;
        
        public DiscussionPostMessageResponse() {
        }
        
        public DiscussionPostMessageResponse(RalnoTo.DiscussionPostService.OperationResult[] OperationResults, RalnoTo.DiscussionPostService.DiscussionPostInfo[] DiscussionPostInfos) {
            this.OperationResults = OperationResults;
            this.DiscussionPostInfos = DiscussionPostInfos;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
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
    public class DiscussionPostClient : System.ServiceModel.ClientBase<RalnoTo.DiscussionPostService.IDiscussionPost>, RalnoTo.DiscussionPostService.IDiscussionPost {
        
        public DiscussionPostClient() {
        }
        
        public DiscussionPostClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DiscussionPostClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DiscussionPostClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DiscussionPostClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.DiscussionPostService.MessageResponse RalnoTo.DiscussionPostService.IDiscussionPost.Create(RalnoTo.DiscussionPostService.DiscussionPostMessageRequest request) {
            return base.Channel.Create(request);
        }
        
        public RalnoTo.DiscussionPostService.OperationResult[] Create(string Token, RalnoTo.DiscussionPostService.DiscussionPostInfo[] DiscussionPostInfos) {
            RalnoTo.DiscussionPostService.DiscussionPostMessageRequest inValue = new RalnoTo.DiscussionPostService.DiscussionPostMessageRequest();
            inValue.Token = Token;
            inValue.DiscussionPostInfos = DiscussionPostInfos;
            RalnoTo.DiscussionPostService.MessageResponse retVal = ((RalnoTo.DiscussionPostService.IDiscussionPost)(this)).Create(inValue);
            return retVal.OperationResults;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.DiscussionPostService.DiscussionPostMessageResponse RalnoTo.DiscussionPostService.IDiscussionPost.Retrieve(RalnoTo.DiscussionPostService.DiscussionMessageRequestRetrieval request) {
            return base.Channel.Retrieve(request);
        }
        
        public RalnoTo.DiscussionPostService.OperationResult[] Retrieve(string Token, RalnoTo.DiscussionPostService.IDMessageRequestParentChildMultiple[] DiscussionAndDiscussionPostIDs, out RalnoTo.DiscussionPostService.DiscussionPostInfo[] DiscussionPostInfos) {
            RalnoTo.DiscussionPostService.DiscussionMessageRequestRetrieval inValue = new RalnoTo.DiscussionPostService.DiscussionMessageRequestRetrieval();
            inValue.Token = Token;
            inValue.DiscussionAndDiscussionPostIDs = DiscussionAndDiscussionPostIDs;
            RalnoTo.DiscussionPostService.DiscussionPostMessageResponse retVal = ((RalnoTo.DiscussionPostService.IDiscussionPost)(this)).Retrieve(inValue);
            DiscussionPostInfos = retVal.DiscussionPostInfos;
            return retVal.OperationResults;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.DiscussionPostService.DiscussionPostMessageResponse RalnoTo.DiscussionPostService.IDiscussionPost.RetrieveDefaultInfo(RalnoTo.DiscussionPostService.IDMessageRequest request) {
            return base.Channel.RetrieveDefaultInfo(request);
        }
        
        public RalnoTo.DiscussionPostService.OperationResult[] RetrieveDefaultInfo(string Token, System.Guid[] IDs, out RalnoTo.DiscussionPostService.DiscussionPostInfo[] DiscussionPostInfos) {
            RalnoTo.DiscussionPostService.IDMessageRequest inValue = new RalnoTo.DiscussionPostService.IDMessageRequest();
            inValue.Token = Token;
            inValue.IDs = IDs;
            RalnoTo.DiscussionPostService.DiscussionPostMessageResponse retVal = ((RalnoTo.DiscussionPostService.IDiscussionPost)(this)).RetrieveDefaultInfo(inValue);
            DiscussionPostInfos = retVal.DiscussionPostInfos;
            return retVal.OperationResults;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.DiscussionPostService.MessageResponse RalnoTo.DiscussionPostService.IDiscussionPost.Update(RalnoTo.DiscussionPostService.DiscussionPostMessageRequest request) {
            return base.Channel.Update(request);
        }
        
        public RalnoTo.DiscussionPostService.OperationResult[] Update(string Token, RalnoTo.DiscussionPostService.DiscussionPostInfo[] DiscussionPostInfos) {
            RalnoTo.DiscussionPostService.DiscussionPostMessageRequest inValue = new RalnoTo.DiscussionPostService.DiscussionPostMessageRequest();
            inValue.Token = Token;
            inValue.DiscussionPostInfos = DiscussionPostInfos;
            RalnoTo.DiscussionPostService.MessageResponse retVal = ((RalnoTo.DiscussionPostService.IDiscussionPost)(this)).Update(inValue);
            return retVal.OperationResults;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.DiscussionPostService.MessageResponse RalnoTo.DiscussionPostService.IDiscussionPost.Delete(RalnoTo.DiscussionPostService.IDMessageRequest request) {
            return base.Channel.Delete(request);
        }
        
        public RalnoTo.DiscussionPostService.OperationResult[] Delete(string Token, System.Guid[] IDs) {
            RalnoTo.DiscussionPostService.IDMessageRequest inValue = new RalnoTo.DiscussionPostService.IDMessageRequest();
            inValue.Token = Token;
            inValue.IDs = IDs;
            RalnoTo.DiscussionPostService.MessageResponse retVal = ((RalnoTo.DiscussionPostService.IDiscussionPost)(this)).Delete(inValue);
            return retVal.OperationResults;
        }
    }
}
