// The DiscussionPostService contracts the SDK files call that the generated proxies beside them lack, with
// the members those files use.
namespace RalnoTo.DiscussionPostService {
    [System.Runtime.Serialization.DataContractAttribute(Name="InfoBase", Namespace="http://api.4projects.com/2009/03")]
    public partial class InfoBase : RalnoTo.Contracts.InfoBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class FaultInfo : RalnoTo.Contracts.FaultInfo {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="OperationResult", Namespace="http://api.4projects.com/2009/03")]
    public partial class OperationResult : RalnoTo.Contracts.OperationResult {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="MessageRequestBase", Namespace="http://schemas.datacontract.org/2004/07/")]
    public partial class MessageRequestBase : RalnoTo.Contracts.DataContractBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="UserItem", Namespace="http://api.4projects.com/2009/03")]
    public partial class UserItem : RalnoTo.Contracts.UserItem {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Attachment", Namespace="http://api.4projects.com/2009/03")]
    public partial class Attachment : InfoBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="LinkedContainer", Namespace="http://api.4projects.com/2009/03")]
    public partial class LinkedContainer : InfoBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Url", Namespace="http://api.4projects.com/2009/03")]
    public partial class Url : InfoBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="DiscussionPostInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class DiscussionPostInfo : InfoBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Attachment[] Attachments { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Content { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DatePosted { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LinkedContainer[] LinkedContainers { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ParentID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UserItem PostedBy { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Reference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime TimeStamp { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Url[] Urls { get; set; }
    }
}
