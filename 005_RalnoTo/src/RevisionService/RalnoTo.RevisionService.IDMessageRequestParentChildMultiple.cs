namespace RalnoTo.RevisionService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="IDMessageRequestParentChildMultiple", Namespace="http://schemas.datacontract.org/2004/07/")]
    public class IDMessageRequestParentChildMultiple : MessageRequestBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid[] ChildIDsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private RetrievalType RetrievalTypeField;
        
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
        public RetrievalType RetrievalType {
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
}
