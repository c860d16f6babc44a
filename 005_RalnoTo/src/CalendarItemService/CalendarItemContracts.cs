// The CalendarItemService contracts the SDK files call that the generated proxies beside them lack, with
// the members those files use.
namespace RalnoTo.CalendarItemService {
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

    [System.Runtime.Serialization.DataContractAttribute(Name="CalendarItemInfo", Namespace="http://api.4projects.com/2009/11")]
    public partial class CalendarItemInfo : InfoBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="DeletionMessageRequestParentChildSingle", Namespace="http://schemas.datacontract.org/2004/07/")]
    public partial class DeletionMessageRequestParentChildSingle {
    }
}
