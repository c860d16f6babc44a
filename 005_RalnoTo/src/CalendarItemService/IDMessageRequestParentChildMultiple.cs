namespace RalnoTo.CalendarItemService {
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="IDMessageRequestParentChildMultiple", Namespace="http://schemas.datacontract.org/2004/07/")]
    public class IDMessageRequestParentChildMultiple : RalnoTo.CalendarItemService.MessageRequestBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid[] ChildIDsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private RalnoTo.CalendarItemService.RetrievalType RetrievalTypeField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public RalnoTo.CalendarItemService.RetrievalType RetrievalType {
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
        
        public IDMessageRequestParentChildMultiple() {
        }
    }
}
