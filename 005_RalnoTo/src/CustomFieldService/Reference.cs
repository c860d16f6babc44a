namespace RalnoTo.CustomFieldService {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomFieldInfo", Namespace="http://api.4projects.com/2009/03")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CustomFieldInfo : InfoBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CustomFieldDetail[] CustomFieldsInContextField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CustomFieldDetail[] CustomFieldsInContext {
            get {
                return this.CustomFieldsInContextField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomFieldsInContextField, value) != true)) {
                    this.CustomFieldsInContextField = value;
                    this.RaisePropertyChanged("CustomFieldsInContext");
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomFieldRequestInfo", Namespace="http://api.4projects.com/2009/03")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CustomFieldRequestInfo : InfoBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CustomFieldApplicableObjectType ObjectTypeField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CustomFieldApplicableObjectType ObjectType {
            get {
                return this.ObjectTypeField;
            }
            set {
                if ((this.ObjectTypeField.Equals(value) != true)) {
                    this.ObjectTypeField = value;
                    this.RaisePropertyChanged("ObjectType");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CustomFieldMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class CustomFieldMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public RalnoTo.CustomFieldService.CustomFieldRequestInfo CustomFieldRequestInfo;

        public CustomFieldMessageRequest() {
        }
        
        public CustomFieldMessageRequest(string Token, RalnoTo.CustomFieldService.CustomFieldRequestInfo CustomFieldRequestInfo) {
            this.Token = Token;
            this.CustomFieldRequestInfo = CustomFieldRequestInfo;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CustomFieldMessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class CustomFieldMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public RalnoTo.CustomFieldService.OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public RalnoTo.CustomFieldService.CustomFieldInfo CustomFieldInfo;

        public CustomFieldMessageResponse() {
        }
        
        public CustomFieldMessageResponse(RalnoTo.CustomFieldService.OperationResult[] OperationResults, RalnoTo.CustomFieldService.CustomFieldInfo CustomFieldInfo) {
            this.OperationResults = OperationResults;
            this.CustomFieldInfo = CustomFieldInfo;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class CustomFieldClient : System.ServiceModel.ClientBase<RalnoTo.CustomFieldService.ICustomField>, RalnoTo.CustomFieldService.ICustomField {
        
        public CustomFieldClient() {
        }
        
        public CustomFieldClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public CustomFieldClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CustomFieldClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CustomFieldClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.CustomFieldService.CustomFieldMessageResponse RalnoTo.CustomFieldService.ICustomField.RetrieveInContext(RalnoTo.CustomFieldService.CustomFieldMessageRequest request) {
            return base.Channel.RetrieveInContext(request);
        }
        
        public RalnoTo.CustomFieldService.OperationResult[] RetrieveInContext(string Token, RalnoTo.CustomFieldService.CustomFieldRequestInfo CustomFieldRequestInfo, out RalnoTo.CustomFieldService.CustomFieldInfo CustomFieldInfo) {
            RalnoTo.CustomFieldService.CustomFieldMessageRequest inValue = new RalnoTo.CustomFieldService.CustomFieldMessageRequest();
            inValue.Token = Token;
            inValue.CustomFieldRequestInfo = CustomFieldRequestInfo;
            RalnoTo.CustomFieldService.CustomFieldMessageResponse retVal = ((RalnoTo.CustomFieldService.ICustomField)(this)).RetrieveInContext(inValue);
            CustomFieldInfo = retVal.CustomFieldInfo;
            return retVal.OperationResults;
        }
    }
}
