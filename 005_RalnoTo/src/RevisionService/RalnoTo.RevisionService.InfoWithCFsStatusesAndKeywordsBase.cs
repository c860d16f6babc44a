namespace RalnoTo.RevisionService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="InfoWithCFsStatusesAndKeywordsBase", Namespace="http://api.4projects.com/2009/03")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RevisionBasicInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RevisionInfo))]
    public class InfoWithCFsStatusesAndKeywordsBase : InfoWithCustFieldsBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private StatusItem[] AvailableStatusesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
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
}
