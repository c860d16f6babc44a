namespace RalnoTo.SiteService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SiteInfo", Namespace="http://api.4projects.com/2009/03")]
    public class SiteInfo : ContainerInfoBase {
    }
}
