// The SiteService contracts the SDK files call that the generated proxies beside them lack, with
// the members those files use.
namespace RalnoTo.SiteService {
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
        public bool CreateDefaultSecurityGroups { get; set; }
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Url[] Urls { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Url", Namespace="http://api.4projects.com/2009/03")]
    public partial class Url : InfoBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="GeoTag", Namespace="http://api.4projects.com/2009/03")]
    public partial class GeoTag : RalnoTo.Contracts.GeoTag {
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="IDMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class IDMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public System.Guid[] IDs;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="MessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class MessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SiteMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class SiteMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public SiteInfo[] SiteInfos;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SiteMessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class SiteMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public SiteInfo[] SiteInfos;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class SiteClient : System.ServiceModel.ClientBase<ISite>, ISite {
        
        public SiteClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SiteClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        MessageResponse ISite.Create(SiteMessageRequest request) {
            return base.Channel.Create(request);
        }
        
        public OperationResult[] Create(string Token, SiteInfo[] SiteInfos) {
            SiteMessageRequest inValue = new SiteMessageRequest();
            inValue.Token = Token;
            inValue.SiteInfos = SiteInfos;
            MessageResponse retVal = ((ISite)(this)).Create(inValue);
            return retVal.OperationResults;
        }
        
        SiteMessageResponse ISite.Retrieve(IDMessageRequest request) {
            return base.Channel.Retrieve(request);
        }
        
        public OperationResult[] Retrieve(string Token, System.Guid[] IDs, out SiteInfo[] SiteInfos) {
            IDMessageRequest inValue = new IDMessageRequest();
            inValue.Token = Token;
            inValue.IDs = IDs;
            SiteMessageResponse retVal = ((ISite)(this)).Retrieve(inValue);
            SiteInfos = retVal.SiteInfos;
            return retVal.OperationResults;
        }
        
        MessageResponse ISite.Update(SiteMessageRequest request) {
            return base.Channel.Update(request);
        }
        
        public OperationResult[] Update(string Token, SiteInfo[] SiteInfos) {
            SiteMessageRequest inValue = new SiteMessageRequest();
            inValue.Token = Token;
            inValue.SiteInfos = SiteInfos;
            MessageResponse retVal = ((ISite)(this)).Update(inValue);
            return retVal.OperationResults;
        }
        
        MessageResponse ISite.Delete(IDMessageRequest request) {
            return base.Channel.Delete(request);
        }
        
        public OperationResult[] Delete(string Token, System.Guid[] IDs) {
            IDMessageRequest inValue = new IDMessageRequest();
            inValue.Token = Token;
            inValue.IDs = IDs;
            MessageResponse retVal = ((ISite)(this)).Delete(inValue);
            return retVal.OperationResults;
        }
        
        SiteMessageResponse ISite.RetrieveDefaultInfo(IDMessageRequest request) {
            return base.Channel.RetrieveDefaultInfo(request);
        }
        
        public OperationResult[] RetrieveDefaultInfo(string Token, System.Guid[] IDs, out SiteInfo[] SiteInfos) {
            IDMessageRequest inValue = new IDMessageRequest();
            inValue.Token = Token;
            inValue.IDs = IDs;
            SiteMessageResponse retVal = ((ISite)(this)).RetrieveDefaultInfo(inValue);
            SiteInfos = retVal.SiteInfos;
            return retVal.OperationResults;
        }
    }
}
