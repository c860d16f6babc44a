namespace RalnoTo.BatchPrintService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BatchPrintsInfo", Namespace="http://api.4projects.com/2009/06")]
    public class BatchPrintsInfo : InfoBase {
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Collections.Generic.KeyValuePair<System.Guid, string>[] BatchPrintsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.KeyValuePair<System.Guid, string>[] BatchPrints {
            get {
                return this.BatchPrintsField;
            }
            set {
                if ((object.ReferenceEquals(this.BatchPrintsField, value) != true)) {
                    this.BatchPrintsField = value;
                    this.RaisePropertyChanged("BatchPrints");
                }
            }
        }
    }
}
