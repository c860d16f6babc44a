#pragma warning disable 1591

namespace RalnoTo.DiscussionContainerService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DiscussionContainerParentType", Namespace="http://api.4projects.com/2009/03")]
    public enum DiscussionContainerParentType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PROJECT = 4,
    }
}
#pragma warning restore 1591
