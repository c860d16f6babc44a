// The STSService contracts the SDK files call that the generated proxies beside them lack, with
// the members those files use.
namespace RalnoTo.STSService {
    [System.Runtime.Serialization.DataContractAttribute(Name="InfoBase", Namespace="http://api.4projects.com/2009/03")]
    public partial class InfoBase : RalnoTo.Contracts.InfoBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class FaultInfo : RalnoTo.Contracts.FaultInfo {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="UserInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class UserInfo : InfoBase {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class STScontractClient : System.ServiceModel.ClientBase<STScontract>, STScontract {
        
        public STScontractClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public STScontractClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string Issue(string Username, string Password, string Digest, System.Guid ApplicationID) {
            return base.Channel.Issue(Username, Password, Digest, ApplicationID);
        }
        
        public bool Validate(string STSToken) {
            return base.Channel.Validate(STSToken);
        }
        
        public void Renew(string STSToken) {
            base.Channel.Renew(STSToken);
        }
        
        public void Cancel(string STSToken) {
            base.Channel.Cancel(STSToken);
        }
        
        public UserInfo RetrieveUserProfileInfo(string STSToken) {
            return base.Channel.RetrieveUserProfileInfo(STSToken);
        }
    }
}
