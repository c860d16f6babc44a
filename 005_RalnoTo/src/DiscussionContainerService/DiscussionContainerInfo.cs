namespace RalnoTo.DiscussionContainerService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DiscussionContainerInfo", Namespace="http://api.4projects.com/2009/03")]
    public class DiscussionContainerInfo : RalnoTo.DiscussionContainerService.ThreadContainerBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private RalnoTo.DiscussionContainerService.DiscussionContainerParentType ParentTypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RalnoTo.DiscussionContainerService.DiscussionContainerParentType ParentType {
            get {
                return this.ParentTypeField;
            }
            set {
                if ((this.ParentTypeField.Equals(value) != true)) {
                    this.ParentTypeField = value;
                    this.RaisePropertyChanged("ParentType");
                }
            }
        }
    }
}
