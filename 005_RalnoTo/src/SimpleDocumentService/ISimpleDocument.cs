namespace RalnoTo.SimpleDocumentService {
    using System;
    
    
    /// <summary>
    ///Generated web service proxy.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://api.4projects.com/2010/07", ConfigurationName="SimpleDocumentService.ISimpleDocument")]
    public interface ISimpleDocument {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2010/07/ISimpleDocument/Create", ReplyAction="http://api.4projects.com/2010/07/ISimpleDocument/CreateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://api.4projects.com/2010/07/ISimpleDocument/CreateFaultInfoFault", Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
        SimpleDocumentMessageResponse Create(SimpleDocumentMessageRequest request);
    }
}
