/*
 * Declares ContainerType, numbered 0 to 5 and serialized by member name in the 2009/03 namespace.
 * Its numbers differ from ObjectType: Project is 3 here while PROJECT is 4 there, so casting
 * between them yields the wrong kind.
 */
namespace RalnoTo.PersonalContainerService {
    using System.Runtime.Serialization;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ContainerType", Namespace="http://api.4projects.com/2009/03")]
    public enum ContainerType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PersonalContainer = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Enterprise = 1,
        
        /// <summary>
        /// The lowercase name is the exact text serialized for this member.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        site = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Project = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DocumentContainer = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TaskContainer = 5,
    }
}
