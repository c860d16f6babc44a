// The NotificationService contracts the SDK files call that the generated proxies beside them lack, with
// the members those files use.
namespace RalnoTo.NotificationService {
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
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="MessagedRecipient", Namespace="http://api.4projects.com/2009/03")]
    public partial class MessagedRecipient : InfoBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="NotificationInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class NotificationInfo : VirtualContainerInfoBase {
    }
}
