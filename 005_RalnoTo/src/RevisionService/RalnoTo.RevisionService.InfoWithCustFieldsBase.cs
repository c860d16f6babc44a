namespace RalnoTo.RevisionService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="InfoWithCustFieldsBase", Namespace="http://api.4projects.com/2009/03")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(InfoWithCFsStatusesAndKeywordsBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RevisionBasicInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RevisionInfo))]
    public class InfoWithCustFieldsBase : InfoBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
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
}
