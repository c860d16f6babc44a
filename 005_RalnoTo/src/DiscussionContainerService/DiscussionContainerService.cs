namespace RalnoTo.DiscussionContainerService {
    using System.Runtime.Serialization;
    using System;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GeoTag", Namespace="http://api.4projects.com/2009/03")]
    [System.SerializableAttribute()]
    public partial class GeoTag : RalnoTo.DiscussionContainerService.InfoBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double LatitudeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double LongitudeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Latitude {
            get {
                return this.LatitudeField;
            }
            set {
                if ((this.LatitudeField.Equals(value) != true)) {
                    this.LatitudeField = value;
                    this.RaisePropertyChanged("Latitude");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Longitude {
            get {
                return this.LongitudeField;
            }
            set {
                if ((this.LongitudeField.Equals(value) != true)) {
                    this.LongitudeField = value;
                    this.RaisePropertyChanged("Longitude");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="InfoWithCustFieldsBase", Namespace="http://api.4projects.com/2009/03")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RalnoTo.DiscussionContainerService.ContainerInfoBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RalnoTo.DiscussionContainerService.ThreadContainerBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RalnoTo.DiscussionContainerService.DiscussionContainerInfo))]
    [System.SerializableAttribute()]
    public partial class InfoWithCustFieldsBase : RalnoTo.DiscussionContainerService.InfoBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private RalnoTo.DiscussionContainerService.CustomFieldDetail[] CustomFieldsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RalnoTo.DiscussionContainerService.CustomFieldDetail[] CustomFields {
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

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ThreadContainerBase", Namespace="http://api.4projects.com/2009/03")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RalnoTo.DiscussionContainerService.DiscussionContainerInfo))]
    [System.SerializableAttribute()]
    public partial class ThreadContainerBase : RalnoTo.DiscussionContainerService.ContainerInfoBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int DaysFromField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private RalnoTo.DiscussionContainerService.UserItem[] InternalRecipientsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool PrivateField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DaysFrom {
            get {
                return this.DaysFromField;
            }
            set {
                if ((this.DaysFromField.Equals(value) != true)) {
                    this.DaysFromField = value;
                    this.RaisePropertyChanged("DaysFrom");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RalnoTo.DiscussionContainerService.UserItem[] InternalRecipients {
            get {
                return this.InternalRecipientsField;
            }
            set {
                if ((object.ReferenceEquals(this.InternalRecipientsField, value) != true)) {
                    this.InternalRecipientsField = value;
                    this.RaisePropertyChanged("InternalRecipients");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Private {
            get {
                return this.PrivateField;
            }
            set {
                if ((this.PrivateField.Equals(value) != true)) {
                    this.PrivateField = value;
                    this.RaisePropertyChanged("Private");
                }
            }
        }
    }
}

namespace RalnoTo.DiscussionContainerService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DiscussionContainerMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class DiscussionContainerMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public RalnoTo.DiscussionContainerService.DiscussionContainerInfo[] DiscussionContainerInfos;
        
        public DiscussionContainerMessageRequest() {
        }
        
        public DiscussionContainerMessageRequest(string Token, RalnoTo.DiscussionContainerService.DiscussionContainerInfo[] DiscussionContainerInfos) {
            this.Token = Token;
            this.DiscussionContainerInfos = DiscussionContainerInfos;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class MessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public RalnoTo.DiscussionContainerService.OperationResult[] OperationResults;
        
        public MessageResponse() {
        }
        
        public MessageResponse(RalnoTo.DiscussionContainerService.OperationResult[] OperationResults) {
            this.OperationResults = OperationResults;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="IDMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class IDMessageRequest {
        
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
    [System.ServiceModel.MessageContractAttribute(WrapperName="DiscussionContainerMessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class DiscussionContainerMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public RalnoTo.DiscussionContainerService.OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public RalnoTo.DiscussionContainerService.DiscussionContainerInfo[] DiscussionContainerInfos;
        
        public DiscussionContainerMessageResponse() {
        }
        
        public DiscussionContainerMessageResponse(RalnoTo.DiscussionContainerService.OperationResult[] OperationResults, RalnoTo.DiscussionContainerService.DiscussionContainerInfo[] DiscussionContainerInfos) {
            this.OperationResults = OperationResults;
            this.DiscussionContainerInfos = DiscussionContainerInfos;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DiscussionContainerIDMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class DiscussionContainerIDMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public System.Collections.Generic.KeyValuePair<System.Guid, RalnoTo.DiscussionContainerService.DiscussionContainerParentType>[] IDs;
        
        public DiscussionContainerIDMessageRequest() {
        }
        
        public DiscussionContainerIDMessageRequest(string Token, System.Collections.Generic.KeyValuePair<System.Guid, RalnoTo.DiscussionContainerService.DiscussionContainerParentType>[] IDs) {
            this.Token = Token;
            this.IDs = IDs;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class DiscussionContainerClient : System.ServiceModel.ClientBase<IDiscussionContainer>, IDiscussionContainer {
        
        public DiscussionContainerClient() {
        }
        
        public DiscussionContainerClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DiscussionContainerClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DiscussionContainerClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DiscussionContainerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.DiscussionContainerService.MessageResponse RalnoTo.DiscussionContainerService.IDiscussionContainer.Create(RalnoTo.DiscussionContainerService.DiscussionContainerMessageRequest request) {
            return base.Channel.Create(request);
        }
        
        public RalnoTo.DiscussionContainerService.OperationResult[] Create(string Token, RalnoTo.DiscussionContainerService.DiscussionContainerInfo[] DiscussionContainerInfos) {
            RalnoTo.DiscussionContainerService.DiscussionContainerMessageRequest inValue = new RalnoTo.DiscussionContainerService.DiscussionContainerMessageRequest();
            inValue.Token = Token;
            inValue.DiscussionContainerInfos = DiscussionContainerInfos;
            RalnoTo.DiscussionContainerService.MessageResponse retVal = ((RalnoTo.DiscussionContainerService.IDiscussionContainer)(this)).Create(inValue);
            return retVal.OperationResults;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.DiscussionContainerService.DiscussionContainerMessageResponse RalnoTo.DiscussionContainerService.IDiscussionContainer.Retrieve(RalnoTo.DiscussionContainerService.IDMessageRequest request) {
            return base.Channel.Retrieve(request);
        }
        
        public RalnoTo.DiscussionContainerService.OperationResult[] Retrieve(string Token, System.Guid[] IDs, out RalnoTo.DiscussionContainerService.DiscussionContainerInfo[] DiscussionContainerInfos) {
            RalnoTo.DiscussionContainerService.IDMessageRequest inValue = new RalnoTo.DiscussionContainerService.IDMessageRequest();
            inValue.Token = Token;
            inValue.IDs = IDs;
            RalnoTo.DiscussionContainerService.DiscussionContainerMessageResponse retVal = ((RalnoTo.DiscussionContainerService.IDiscussionContainer)(this)).Retrieve(inValue);
            DiscussionContainerInfos = retVal.DiscussionContainerInfos;
            return retVal.OperationResults;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.DiscussionContainerService.MessageResponse RalnoTo.DiscussionContainerService.IDiscussionContainer.Update(RalnoTo.DiscussionContainerService.DiscussionContainerMessageRequest request) {
            return base.Channel.Update(request);
        }
        
        public RalnoTo.DiscussionContainerService.OperationResult[] Update(string Token, RalnoTo.DiscussionContainerService.DiscussionContainerInfo[] DiscussionContainerInfos) {
            RalnoTo.DiscussionContainerService.DiscussionContainerMessageRequest inValue = new RalnoTo.DiscussionContainerService.DiscussionContainerMessageRequest();
            inValue.Token = Token;
            inValue.DiscussionContainerInfos = DiscussionContainerInfos;
            RalnoTo.DiscussionContainerService.MessageResponse retVal = ((RalnoTo.DiscussionContainerService.IDiscussionContainer)(this)).Update(inValue);
            return retVal.OperationResults;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.DiscussionContainerService.MessageResponse RalnoTo.DiscussionContainerService.IDiscussionContainer.Delete(RalnoTo.DiscussionContainerService.IDMessageRequest request) {
            return base.Channel.Delete(request);
        }
        
        public RalnoTo.DiscussionContainerService.OperationResult[] Delete(string Token, System.Guid[] IDs) {
            RalnoTo.DiscussionContainerService.IDMessageRequest inValue = new RalnoTo.DiscussionContainerService.IDMessageRequest();
            inValue.Token = Token;
            inValue.IDs = IDs;
            RalnoTo.DiscussionContainerService.MessageResponse retVal = ((RalnoTo.DiscussionContainerService.IDiscussionContainer)(this)).Delete(inValue);
            return retVal.OperationResults;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.DiscussionContainerService.DiscussionContainerMessageResponse RalnoTo.DiscussionContainerService.IDiscussionContainer.RetrieveDefaultInfo(RalnoTo.DiscussionContainerService.DiscussionContainerIDMessageRequest request) {
            return base.Channel.RetrieveDefaultInfo(request);
        }
        
        public RalnoTo.DiscussionContainerService.OperationResult[] RetrieveDefaultInfo(string Token, System.Collections.Generic.KeyValuePair<System.Guid, RalnoTo.DiscussionContainerService.DiscussionContainerParentType>[] IDs, out RalnoTo.DiscussionContainerService.DiscussionContainerInfo[] DiscussionContainerInfos) {
            RalnoTo.DiscussionContainerService.DiscussionContainerIDMessageRequest inValue = new RalnoTo.DiscussionContainerService.DiscussionContainerIDMessageRequest();
            inValue.Token = Token;
            inValue.IDs = IDs;
            RalnoTo.DiscussionContainerService.DiscussionContainerMessageResponse retVal = ((RalnoTo.DiscussionContainerService.IDiscussionContainer)(this)).RetrieveDefaultInfo(inValue);
            DiscussionContainerInfos = retVal.DiscussionContainerInfos;
            return retVal.OperationResults;
        }
    }
}
