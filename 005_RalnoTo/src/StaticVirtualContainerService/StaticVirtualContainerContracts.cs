// The StaticVirtualContainerService contracts the SDK files call that the generated proxies beside them lack, with
// the members those files use.
namespace RalnoTo.StaticVirtualContainerService {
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

    [System.Runtime.Serialization.DataContractAttribute(Name="KeywordItem", Namespace="http://api.4projects.com/2009/03")]
    public partial class KeywordItem : RalnoTo.Contracts.KeywordItem {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="StatusItem", Namespace="http://api.4projects.com/2009/03")]
    public partial class StatusItem : RalnoTo.Contracts.StatusItem {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Attachment", Namespace="http://api.4projects.com/2009/03")]
    public partial class Attachment : InfoBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualContainerInfoBase", Namespace="http://api.4projects.com/2009/03")]
    public partial class VirtualContainerInfoBase : InfoWithCFsStatusesAndKeywordsBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Attachment[] Attachments { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UserItem Owner { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ParentID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime TimeStamp { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="RevisionBasicInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class RevisionBasicInfo : InfoWithCFsStatusesAndKeywordsBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="StaticVirtualContainerInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class StaticVirtualContainerInfo : VirtualContainerInfoBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RevisionBasicInfo CurrentRevision { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public StaticVirtualContainerParentType ParentType { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RevisionBasicInfo[] Revisions { get; set; }
    }
}
