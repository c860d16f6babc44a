// The CustomFieldService contracts the SDK files call that the generated proxies beside them lack, with
// the members those files use.
namespace RalnoTo.CustomFieldService {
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
}
