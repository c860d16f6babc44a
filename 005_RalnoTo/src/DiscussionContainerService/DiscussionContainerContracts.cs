// The DiscussionContainerService contracts the SDK files call that the generated proxies beside them lack, with
// the members those files use.
namespace RalnoTo.DiscussionContainerService {
    [System.Runtime.Serialization.DataContractAttribute(Name="InfoBase", Namespace="http://api.4projects.com/2009/03")]
    public partial class InfoBase : RalnoTo.Contracts.InfoBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class FaultInfo : RalnoTo.Contracts.FaultInfo {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="OperationResult", Namespace="http://api.4projects.com/2009/03")]
    public partial class OperationResult : RalnoTo.Contracts.OperationResult {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CustomFieldDetail", Namespace="http://api.4projects.com/2009/03")]
    public partial class CustomFieldDetail : RalnoTo.Contracts.CustomFieldDetail {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="UserItem", Namespace="http://api.4projects.com/2009/03")]
    public partial class UserItem : RalnoTo.Contracts.UserItem {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="ContainerInfoBase", Namespace="http://api.4projects.com/2009/03")]
    public partial class ContainerInfoBase : InfoWithCustFieldsBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ParentID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime TimeStamp { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Url[] Urls { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Url", Namespace="http://api.4projects.com/2009/03")]
    public partial class Url : InfoBase {
    }
}
