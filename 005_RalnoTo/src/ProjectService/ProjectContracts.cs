// The ProjectService contracts the SDK files call that the generated proxies beside them lack, with
// the members those files use.
namespace RalnoTo.ProjectService {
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

    [System.Runtime.Serialization.DataContractAttribute(Name="ProjectInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class ProjectInfo : ContainerInfoBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ProjectParentType ParentType { get; set; }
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

    [System.ServiceModel.MessageContractAttribute(WrapperName="ProjectMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class ProjectMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public ProjectInfo[] ProjectInfos;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="ProjectIDMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class ProjectIDMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public System.Collections.Generic.KeyValuePair<System.Guid, ProjectParentType>[] IDs;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="ProjectMessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class ProjectMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public ProjectInfo[] ProjectInfos;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class ProjectClient : System.ServiceModel.ClientBase<IProject>, IProject {
        
        public ProjectClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ProjectClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        MessageResponse IProject.Create(ProjectMessageRequest request) {
            return base.Channel.Create(request);
        }
        
        public OperationResult[] Create(string Token, ProjectInfo[] ProjectInfos) {
            ProjectMessageRequest inValue = new ProjectMessageRequest();
            inValue.Token = Token;
            inValue.ProjectInfos = ProjectInfos;
            MessageResponse retVal = ((IProject)(this)).Create(inValue);
            return retVal.OperationResults;
        }
        
        ProjectMessageResponse IProject.Retrieve(IDMessageRequest request) {
            return base.Channel.Retrieve(request);
        }
        
        public OperationResult[] Retrieve(string Token, System.Guid[] IDs, out ProjectInfo[] ProjectInfos) {
            IDMessageRequest inValue = new IDMessageRequest();
            inValue.Token = Token;
            inValue.IDs = IDs;
            ProjectMessageResponse retVal = ((IProject)(this)).Retrieve(inValue);
            ProjectInfos = retVal.ProjectInfos;
            return retVal.OperationResults;
        }
        
        MessageResponse IProject.Update(ProjectMessageRequest request) {
            return base.Channel.Update(request);
        }
        
        public OperationResult[] Update(string Token, ProjectInfo[] ProjectInfos) {
            ProjectMessageRequest inValue = new ProjectMessageRequest();
            inValue.Token = Token;
            inValue.ProjectInfos = ProjectInfos;
            MessageResponse retVal = ((IProject)(this)).Update(inValue);
            return retVal.OperationResults;
        }
        
        MessageResponse IProject.Delete(IDMessageRequest request) {
            return base.Channel.Delete(request);
        }
        
        public OperationResult[] Delete(string Token, System.Guid[] IDs) {
            IDMessageRequest inValue = new IDMessageRequest();
            inValue.Token = Token;
            inValue.IDs = IDs;
            MessageResponse retVal = ((IProject)(this)).Delete(inValue);
            return retVal.OperationResults;
        }
        
        ProjectMessageResponse IProject.RetrieveDefaultInfo(ProjectIDMessageRequest request) {
            return base.Channel.RetrieveDefaultInfo(request);
        }
        
        public OperationResult[] RetrieveDefaultInfo(string Token, System.Collections.Generic.KeyValuePair<System.Guid, ProjectParentType>[] IDs, out ProjectInfo[] ProjectInfos) {
            ProjectIDMessageRequest inValue = new ProjectIDMessageRequest();
            inValue.Token = Token;
            inValue.IDs = IDs;
            ProjectMessageResponse retVal = ((IProject)(this)).RetrieveDefaultInfo(inValue);
            ProjectInfos = retVal.ProjectInfos;
            return retVal.OperationResults;
        }
    }
}
