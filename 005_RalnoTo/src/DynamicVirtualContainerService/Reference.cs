namespace RalnoTo.DynamicVirtualContainerService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="InfoWithCustFieldsBase", Namespace="http://api.4projects.com/2009/03")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RalnoTo.DynamicVirtualContainerService.InfoWithCFsStatusesAndKeywordsBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RalnoTo.DynamicVirtualContainerService.VirtualContainerInfoBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RalnoTo.DynamicVirtualContainerService.DynamicVirtualContainerInfo))]
    public class InfoWithCustFieldsBase : RalnoTo.DynamicVirtualContainerService.InfoBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private RalnoTo.DynamicVirtualContainerService.CustomFieldDetail[] CustomFieldsField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public RalnoTo.DynamicVirtualContainerService.CustomFieldDetail[] CustomFields {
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
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RalnoTo.DynamicVirtualContainerService.VirtualContainerInfoBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RalnoTo.DynamicVirtualContainerService.DynamicVirtualContainerInfo))]
    public class InfoWithCFsStatusesAndKeywordsBase : RalnoTo.DynamicVirtualContainerService.InfoWithCustFieldsBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private RalnoTo.DynamicVirtualContainerService.StatusItem[] AvailableStatusesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private RalnoTo.DynamicVirtualContainerService.KeywordItem[] KeywordsField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public RalnoTo.DynamicVirtualContainerService.StatusItem[] AvailableStatuses {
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public RalnoTo.DynamicVirtualContainerService.KeywordItem[] Keywords {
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
    [System.ServiceModel.MessageContractAttribute(WrapperName="DynamicVirtualContainerMessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class DynamicVirtualContainerMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public RalnoTo.DynamicVirtualContainerService.DynamicVirtualContainerInfo[] DynamicVirtualContainerInfos;
        
        public DynamicVirtualContainerMessageResponse() {
        }
        
        public DynamicVirtualContainerMessageResponse(OperationResult[] OperationResults, RalnoTo.DynamicVirtualContainerService.DynamicVirtualContainerInfo[] DynamicVirtualContainerInfos) {
            this.OperationResults = OperationResults;
            this.DynamicVirtualContainerInfos = DynamicVirtualContainerInfos;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DynamicVirtualContainerIDMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class DynamicVirtualContainerIDMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public System.Collections.Generic.KeyValuePair<System.Guid, RalnoTo.DynamicVirtualContainerService.DynamicVirtualContainerParentType>[] IDs;
        
        public DynamicVirtualContainerIDMessageRequest() {
        }
        
        public DynamicVirtualContainerIDMessageRequest(string Token, System.Collections.Generic.KeyValuePair<System.Guid, RalnoTo.DynamicVirtualContainerService.DynamicVirtualContainerParentType>[] IDs) {
            this.Token = Token;
            this.IDs = IDs;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class DynamicVirtualContainerClient : System.ServiceModel.ClientBase<RalnoTo.DynamicVirtualContainerService.IDynamicVirtualContainer>, RalnoTo.DynamicVirtualContainerService.IDynamicVirtualContainer {
        public DynamicVirtualContainerClient() {
        }
        
        public DynamicVirtualContainerClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DynamicVirtualContainerClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DynamicVirtualContainerClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DynamicVirtualContainerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.DynamicVirtualContainerService.DynamicVirtualContainerMessageResponse RalnoTo.DynamicVirtualContainerService.IDynamicVirtualContainer.Retrieve(RalnoTo.DynamicVirtualContainerService.IDMessageRequest request) {
            return base.Channel.Retrieve(request);
        }
        
        public OperationResult[] Retrieve(string Token, System.Guid[] IDs, out RalnoTo.DynamicVirtualContainerService.DynamicVirtualContainerInfo[] DynamicVirtualContainerInfos) {
            RalnoTo.DynamicVirtualContainerService.IDMessageRequest inValue = new RalnoTo.DynamicVirtualContainerService.IDMessageRequest();
            inValue.Token = Token;
            inValue.IDs = IDs;
            RalnoTo.DynamicVirtualContainerService.DynamicVirtualContainerMessageResponse retVal = ((RalnoTo.DynamicVirtualContainerService.IDynamicVirtualContainer)(this)).Retrieve(inValue);
            DynamicVirtualContainerInfos = retVal.DynamicVirtualContainerInfos;
            return retVal.OperationResults;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.DynamicVirtualContainerService.DynamicVirtualContainerMessageResponse RalnoTo.DynamicVirtualContainerService.IDynamicVirtualContainer.RetrieveDefaultInfo(RalnoTo.DynamicVirtualContainerService.DynamicVirtualContainerIDMessageRequest request) {
            return base.Channel.RetrieveDefaultInfo(request);
        }
        
        public OperationResult[] RetrieveDefaultInfo(string Token, System.Collections.Generic.KeyValuePair<System.Guid, RalnoTo.DynamicVirtualContainerService.DynamicVirtualContainerParentType>[] IDs, out RalnoTo.DynamicVirtualContainerService.DynamicVirtualContainerInfo[] DynamicVirtualContainerInfos) {
            RalnoTo.DynamicVirtualContainerService.DynamicVirtualContainerIDMessageRequest inValue = new RalnoTo.DynamicVirtualContainerService.DynamicVirtualContainerIDMessageRequest();
            inValue.Token = Token;
            inValue.IDs = IDs;
            RalnoTo.DynamicVirtualContainerService.DynamicVirtualContainerMessageResponse retVal = ((RalnoTo.DynamicVirtualContainerService.IDynamicVirtualContainer)(this)).RetrieveDefaultInfo(inValue);
            DynamicVirtualContainerInfos = retVal.DynamicVirtualContainerInfos;
            return retVal.OperationResults;
        }
    }
}
