namespace RalnoTo.StaticVirtualContainerService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="InfoWithCustFieldsBase", Namespace="http://api.4projects.com/2009/03")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(InfoWithCFsStatusesAndKeywordsBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RevisionBasicInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualContainerInfoBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(StaticVirtualContainerInfo))]
    public class InfoWithCustFieldsBase : InfoBase {
        
        [System.Runtime.Serialization.OptionalField()]
        private CustomFieldDetail[] CustomFieldsField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public CustomFieldDetail[] CustomFields {
            get {
                return this.CustomFieldsField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomFieldsField, value) != true)) {
                    this.CustomFieldsField = value;
                    this.RaisePropertyChanged("CustomFields");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="InfoWithCFsStatusesAndKeywordsBase", Namespace="http://api.4projects.com/2009/03")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RevisionBasicInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualContainerInfoBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(StaticVirtualContainerInfo))]
    public class InfoWithCFsStatusesAndKeywordsBase : InfoWithCustFieldsBase {
        
        [System.Runtime.Serialization.OptionalField()]
        private StatusItem[] AvailableStatusesField;
        
        [System.Runtime.Serialization.OptionalField()]
        private KeywordItem[] KeywordsField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public StatusItem[] AvailableStatuses {
            get {
                return this.AvailableStatusesField;
            }
            set {
                if ((object.ReferenceEquals(this.AvailableStatusesField, value) != true)) {
                    this.AvailableStatusesField = value;
                    this.RaisePropertyChanged("AvailableStatuses");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public KeywordItem[] Keywords {
            get {
                return this.KeywordsField;
            }
            set {
                if ((object.ReferenceEquals(this.KeywordsField, value) != true)) {
                    this.KeywordsField = value;
                    this.RaisePropertyChanged("Keywords");
                }
            }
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="StaticVirtualContainerMessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class StaticVirtualContainerMessageResponse {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public StaticVirtualContainerInfo[] StaticVirtualContainerInfos;
        
        public StaticVirtualContainerMessageResponse() {
        }
        
        public StaticVirtualContainerMessageResponse(OperationResult[] OperationResults, StaticVirtualContainerInfo[] StaticVirtualContainerInfos) {
            this.OperationResults = OperationResults;
            this.StaticVirtualContainerInfos = StaticVirtualContainerInfos;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="StaticVirtualContainerIDMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class StaticVirtualContainerIDMessageRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public System.Collections.Generic.KeyValuePair<System.Guid, StaticVirtualContainerParentType>[] IDs;
        
        public StaticVirtualContainerIDMessageRequest() {
        }
        
        public StaticVirtualContainerIDMessageRequest(string Token, System.Collections.Generic.KeyValuePair<System.Guid, StaticVirtualContainerParentType>[] IDs) {
            this.Token = Token;
            this.IDs = IDs;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class StaticVirtualContainerClient : System.ServiceModel.ClientBase<IStaticVirtualContainer>, IStaticVirtualContainer {
        
        public StaticVirtualContainerClient() {
        }
        
        public StaticVirtualContainerClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public StaticVirtualContainerClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public StaticVirtualContainerClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public StaticVirtualContainerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.StaticVirtualContainerService.StaticVirtualContainerMessageResponse RalnoTo.StaticVirtualContainerService.IStaticVirtualContainer.Retrieve(RalnoTo.StaticVirtualContainerService.IDMessageRequest request) {
            return base.Channel.Retrieve(request);
        }
        
        public RalnoTo.StaticVirtualContainerService.OperationResult[] Retrieve(string Token, System.Guid[] IDs, out RalnoTo.StaticVirtualContainerService.StaticVirtualContainerInfo[] StaticVirtualContainerInfos) {
            RalnoTo.StaticVirtualContainerService.IDMessageRequest inValue = new RalnoTo.StaticVirtualContainerService.IDMessageRequest();
            inValue.Token = Token;
            inValue.IDs = IDs;
            RalnoTo.StaticVirtualContainerService.StaticVirtualContainerMessageResponse retVal = ((RalnoTo.StaticVirtualContainerService.IStaticVirtualContainer)(this)).Retrieve(inValue);
            StaticVirtualContainerInfos = retVal.StaticVirtualContainerInfos;
            return retVal.OperationResults;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.StaticVirtualContainerService.StaticVirtualContainerMessageResponse RalnoTo.StaticVirtualContainerService.IStaticVirtualContainer.RetrieveDefaultInfo(RalnoTo.StaticVirtualContainerService.StaticVirtualContainerIDMessageRequest request) {
            return base.Channel.RetrieveDefaultInfo(request);
        }
        
        public RalnoTo.StaticVirtualContainerService.OperationResult[] RetrieveDefaultInfo(string Token, System.Collections.Generic.KeyValuePair<System.Guid, RalnoTo.StaticVirtualContainerService.StaticVirtualContainerParentType>[] IDs, out RalnoTo.StaticVirtualContainerService.StaticVirtualContainerInfo[] StaticVirtualContainerInfos) {
            RalnoTo.StaticVirtualContainerService.StaticVirtualContainerIDMessageRequest inValue = new RalnoTo.StaticVirtualContainerService.StaticVirtualContainerIDMessageRequest();
            inValue.Token = Token;
            inValue.IDs = IDs;
            RalnoTo.StaticVirtualContainerService.StaticVirtualContainerMessageResponse retVal = ((RalnoTo.StaticVirtualContainerService.IStaticVirtualContainer)(this)).RetrieveDefaultInfo(inValue);
            StaticVirtualContainerInfos = retVal.StaticVirtualContainerInfos;
            return retVal.OperationResults;
        }
    }
}
