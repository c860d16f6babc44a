namespace RalnoTo.NotificationService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DistributionAttachment", Namespace="http://api.caltefen.com/2009/03")]
    public class DistributionAttachment : RalnoTo.NotificationService.Attachment {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private RalnoTo.NotificationService.MessagedRecipient[] InternalRecipientsField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RalnoTo.NotificationService.MessagedRecipient[] InternalRecipients {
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
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="InfoWithCustFieldsBase", Namespace="http://api.caltefen.com/2009/03")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RalnoTo.NotificationService.InfoWithCFsStatusesAndKeywordsBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RalnoTo.NotificationService.VirtualContainerInfoBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RalnoTo.NotificationService.NotificationInfo))]
    public class InfoWithCustFieldsBase : RalnoTo.NotificationService.InfoBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private RalnoTo.NotificationService.CustomFieldDetail[] CustomFieldsField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RalnoTo.NotificationService.CustomFieldDetail[] CustomFields {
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="InfoWithCFsStatusesAndKeywordsBase", Namespace="http://api.caltefen.com/2009/03")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RalnoTo.NotificationService.VirtualContainerInfoBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RalnoTo.NotificationService.NotificationInfo))]
    public class InfoWithCFsStatusesAndKeywordsBase : RalnoTo.NotificationService.InfoWithCustFieldsBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private RalnoTo.NotificationService.StatusItem[] AvailableStatusesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private RalnoTo.NotificationService.KeywordItem[] KeywordsField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RalnoTo.NotificationService.StatusItem[] AvailableStatuses {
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RalnoTo.NotificationService.KeywordItem[] Keywords {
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
}
