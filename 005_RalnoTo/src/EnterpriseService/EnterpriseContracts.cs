// The EnterpriseService contracts the SDK files call that the generated proxies beside them lack, with
// the members those files use.
namespace RalnoTo.EnterpriseService {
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

    [System.Runtime.Serialization.DataContractAttribute(Name="InfoWithCustFieldsBase", Namespace="http://api.4projects.com/2009/03")]
    public partial class InfoWithCustFieldsBase : InfoBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CustomFieldDetail[] CustomFields { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="ContainerInfoBase", Namespace="http://api.4projects.com/2009/03")]
    public partial class ContainerInfoBase : InfoWithCustFieldsBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExternalUrl { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public GeoTag GeoTag { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ParentID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime TimeStamp { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="GeoTag", Namespace="http://api.4projects.com/2009/03")]
    public partial class GeoTag : RalnoTo.Contracts.GeoTag {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="EnterpriseInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class EnterpriseInfo : ContainerInfoBase {
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="IDMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class IDMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public System.Guid[] IDs;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="EnterpriseMessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class EnterpriseMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public EnterpriseInfo[] EnterpriseInfos;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class EnterpriseClient : System.ServiceModel.ClientBase<IEnterprise>, IEnterprise {
        
        public EnterpriseClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public EnterpriseClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        EnterpriseMessageResponse IEnterprise.Retrieve(IDMessageRequest request) {
            return base.Channel.Retrieve(request);
        }
        
        public OperationResult[] Retrieve(string Token, System.Guid[] IDs, out EnterpriseInfo[] EnterpriseInfos) {
            IDMessageRequest inValue = new IDMessageRequest();
            inValue.Token = Token;
            inValue.IDs = IDs;
            EnterpriseMessageResponse retVal = ((IEnterprise)(this)).Retrieve(inValue);
            EnterpriseInfos = retVal.EnterpriseInfos;
            return retVal.OperationResults;
        }
    }
}
