// The PersonalContainerService contracts the SDK files call that the generated proxies beside them lack, with
// the members those files use.
namespace RalnoTo.PersonalContainerService {
    [System.Runtime.Serialization.DataContractAttribute(Name="InfoBase", Namespace="http://api.4projects.com/2009/03")]
    public partial class InfoBase : RalnoTo.Contracts.InfoBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class FaultInfo : RalnoTo.Contracts.FaultInfo {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="OperationResult", Namespace="http://api.4projects.com/2009/03")]
    public partial class OperationResult : RalnoTo.Contracts.OperationResult {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="FileInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class FileInfo : InfoBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FileType FileType { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ParentID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long SizeInBytes { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Url", Namespace="http://api.4projects.com/2009/03")]
    public partial class Url : InfoBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Container", Namespace="http://api.4projects.com/2009/03")]
    public partial class Container : InfoBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="PersonalContainerInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class PersonalContainerInfo : InfoBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FileInfo[] Files { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ParentID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Container[] SubContainers { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Url[] Urls { get; set; }
    }
}
