namespace RalnoTo.DocumentService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContract(Name="FileType", Namespace="http://api.4projects.com/2009/03")]
    public enum FileType {
        
        [EnumMember()]
        PersonalFile=0,
        
        [EnumMember()]
        RegisteredFile=1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://api.4projects.com/2009/03", ConfigurationName="DocumentService.IDocument")]
    public interface IDocument {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IDocument/Create", ReplyAction="http://api.4projects.com/2009/03/IDocument/CreateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RalnoTo.DocumentService.FaultInfo), Action="http://api.4projects.com/2009/03/IDocument/CreateFaultInfoFault", Name="FaultInfo")]
        RalnoTo.DocumentService.MessageResponse Create(RalnoTo.DocumentService.DocumentMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IDocument/RetrieveDocumentInfo", ReplyAction="http://api.4projects.com/2009/03/IDocument/RetrieveDocumentInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RalnoTo.DocumentService.FaultInfo), Action="http://api.4projects.com/2009/03/IDocument/RetrieveDocumentInfoFaultInfoFault", Name="FaultInfo")]
        RalnoTo.DocumentService.DocumentMessageResponse RetrieveDocumentInfo(RalnoTo.DocumentService.DocumentMessageRequestRetrieval request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IDocument/Update", ReplyAction="http://api.4projects.com/2009/03/IDocument/UpdateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RalnoTo.DocumentService.FaultInfo), Action="http://api.4projects.com/2009/03/IDocument/UpdateFaultInfoFault", Name="FaultInfo")]
        RalnoTo.DocumentService.MessageResponse Update(RalnoTo.DocumentService.DocumentMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IDocument/Delete", ReplyAction="http://api.4projects.com/2009/03/IDocument/DeleteResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RalnoTo.DocumentService.FaultInfo), Action="http://api.4projects.com/2009/03/IDocument/DeleteFaultInfoFault", Name="FaultInfo")]
        RalnoTo.DocumentService.MessageResponse Delete(RalnoTo.DocumentService.DeletionMessageRequestMultiple request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IDocument/Checkout", ReplyAction="http://api.4projects.com/2009/03/IDocument/CheckoutResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RalnoTo.DocumentService.FaultInfo), Action="http://api.4projects.com/2009/03/IDocument/CheckoutFaultInfoFault", Name="FaultInfo")]
        RalnoTo.DocumentService.MessageResponse Checkout(RalnoTo.DocumentService.DocumentCheckOutInRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IDocument/Checkin", ReplyAction="http://api.4projects.com/2009/03/IDocument/CheckinResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RalnoTo.DocumentService.FaultInfo), Action="http://api.4projects.com/2009/03/IDocument/CheckinFaultInfoFault", Name="FaultInfo")]
        RalnoTo.DocumentService.MessageResponse Checkin(RalnoTo.DocumentService.DocumentCheckOutInRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IDocument/CancelCheckout", ReplyAction="http://api.4projects.com/2009/03/IDocument/CancelCheckoutResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RalnoTo.DocumentService.FaultInfo), Action="http://api.4projects.com/2009/03/IDocument/CancelCheckoutFaultInfoFault", Name="FaultInfo")]
        RalnoTo.DocumentService.MessageResponse CancelCheckout(RalnoTo.DocumentService.DocumentCheckOutInRequest request);
    }
}
