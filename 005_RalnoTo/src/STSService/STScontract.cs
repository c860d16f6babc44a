namespace RalnoTo.STSService {
    using System;
    
    
    /// <summary>
    ///Generated web service proxy.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://schemas.4projects.com/2008/12/STS", ConfigurationName="STSService.STScontract")]
    public interface STScontract {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.4projects.com/2008/12/STS/STScontract/Issue", ReplyAction="http://schemas.4projects.com/2008/12/STS/STScontract/IssueResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://schemas.4projects.com/2008/12/STS/STScontract/IssueFaultInfoFault", Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
        string Issue(string Username, string Password, string Digest, System.Guid ApplicationID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.4projects.com/2008/12/STS/STScontract/Validate", ReplyAction="http://schemas.4projects.com/2008/12/STS/STScontract/ValidateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://schemas.4projects.com/2008/12/STS/STScontract/ValidateFaultInfoFault", Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
        bool Validate(string STSToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.4projects.com/2008/12/STS/STScontract/Renew", ReplyAction="http://schemas.4projects.com/2008/12/STS/STScontract/RenewResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://schemas.4projects.com/2008/12/STS/STScontract/RenewFaultInfoFault", Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
        void Renew(string STSToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.4projects.com/2008/12/STS/STScontract/Cancel", ReplyAction="http://schemas.4projects.com/2008/12/STS/STScontract/CancelResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://schemas.4projects.com/2008/12/STS/STScontract/CancelFaultInfoFault", Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
        void Cancel(string STSToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.4projects.com/2008/12/STS/STScontract/RetrieveUserProfileInfo", ReplyAction="http://schemas.4projects.com/2008/12/STS/STScontract/RetrieveUserProfileInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://schemas.4projects.com/2008/12/STS/STScontract/RetrieveUserProfileInfoFaultInfoFault" +
            "", Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
        UserInfo RetrieveUserProfileInfo(string STSToken);
    }
}
