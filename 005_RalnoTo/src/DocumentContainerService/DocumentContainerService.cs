namespace RalnoTo.DocumentContainerService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="ObjectType", Namespace="http://api.4projects.com/2009/03")]
    public enum ObjectType {
        [EnumMember()]
        CONTRACTEVENT=130,
        [EnumMember()]
        CONTRACT=129,
        [EnumMember()]
        SIMPLEDOCUMENT=123,
        [EnumMember()]
        DISTRIBUTIONGROUP=19,
        [EnumMember()]
        GROUP=16,
        [EnumMember()]
        FORM=89,
        [EnumMember()]
        FORMTEMPLATE=82,
        [EnumMember()]
        FORMTASKITEM=91,
        [EnumMember()]
        UNREGISTEREDDOCUMENT=105,
        
        [EnumMember()]
        UNDEFINED=-1,
        
        [EnumMember()]
        PROFILE=0,
        
        [EnumMember()]
        ENTERPRISE=2,
        
        [EnumMember()]
        SITE=3,
        
        [EnumMember()]
        PROJECT=4,
        
        [EnumMember()]
        DOCUMENT=5,
        
        [EnumMember()]
        DOCUMENTFOLDER=6,
        
        [EnumMember()]
        DOCUMENTREVISION=8,
        
        [EnumMember()]
        ORGANISATIION=9,
        
        [EnumMember()]
        FILE=15,
        
        [EnumMember()]
        PERSONALFOLDER=18,
        
        [EnumMember()]
        TASKFOLDER=25,
        
        [EnumMember()]
        DISCUSSIONFOLDER=26,
        
        [EnumMember()]
        TASKITEM=27,
        
        [EnumMember()]
        DISCUSSIONITEM=28,
        
        [EnumMember()]
        CUSTOMFIELD=47,
        
        [EnumMember()]
        MARKUP=52,
        
        [EnumMember()]
        REVISIONSTATUS=53,
        
        [EnumMember()]
        MARKUPREVISION=54,
        
        [EnumMember()]
        UNREGISTEREDFILE=67,
        
        [EnumMember()]
        WORKFLOW=72,
        
        [EnumMember()]
        PERSONALCALENDAR=78,
        
        [EnumMember()]
        CONTAINERCALENDAR=79,
        
        [EnumMember()]
        CALENDARITEM=80,
        
        [EnumMember()]
        DYNAMICVIRTUALCONTAINER=58,
        
        [EnumMember()]
        STATICVIRTUALCONTAINERREVISION=62,
        
        [EnumMember()]
        NOTIFICATION=61,
        
        [EnumMember()]
        ISSUE=57,
        
        [EnumMember()]
        BATCHPRINT=103,
        
        [EnumMember()]
        BATCHPRINTCONTAINER=104,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="DocumentContainerParentType", Namespace="http://api.4projects.com/2009/03")]
    public enum DocumentContainerParentType {
        
        [EnumMember()]
        ENTERPRISE=2,
        
        [EnumMember()]
        SITE=3,
        
        [EnumMember()]
        PROJECT=4,
        
        [EnumMember()]
        DOCUMENTFOLDER=6,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://api.4projects.com/2009/03", ConfigurationName="DocumentContainerService.IDocumentContainer")]
    public interface IDocumentContainer {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IDocumentContainer/Create", ReplyAction="http://api.4projects.com/2009/03/IDocumentContainer/CreateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RalnoTo.DocumentContainerService.FaultInfo), Action="http://api.4projects.com/2009/03/IDocumentContainer/CreateFaultInfoFault", Name="FaultInfo")]
        RalnoTo.DocumentContainerService.MessageResponse Create(RalnoTo.DocumentContainerService.DocumentContainerMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IDocumentContainer/Retrieve", ReplyAction="http://api.4projects.com/2009/03/IDocumentContainer/RetrieveResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RalnoTo.DocumentContainerService.FaultInfo), Action="http://api.4projects.com/2009/03/IDocumentContainer/RetrieveFaultInfoFault", Name="FaultInfo")]
        RalnoTo.DocumentContainerService.DocumentContainerMessageResponse Retrieve(RalnoTo.DocumentContainerService.IDMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IDocumentContainer/Update", ReplyAction="http://api.4projects.com/2009/03/IDocumentContainer/UpdateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RalnoTo.DocumentContainerService.FaultInfo), Action="http://api.4projects.com/2009/03/IDocumentContainer/UpdateFaultInfoFault", Name="FaultInfo")]
        RalnoTo.DocumentContainerService.MessageResponse Update(RalnoTo.DocumentContainerService.DocumentContainerMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IDocumentContainer/Delete", ReplyAction="http://api.4projects.com/2009/03/IDocumentContainer/DeleteResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RalnoTo.DocumentContainerService.FaultInfo), Action="http://api.4projects.com/2009/03/IDocumentContainer/DeleteFaultInfoFault", Name="FaultInfo")]
        RalnoTo.DocumentContainerService.MessageResponse Delete(RalnoTo.DocumentContainerService.IDMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IDocumentContainer/RetrieveDefaultInfo", ReplyAction="http://api.4projects.com/2009/03/IDocumentContainer/RetrieveDefaultInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RalnoTo.DocumentContainerService.FaultInfo), Action="http://api.4projects.com/2009/03/IDocumentContainer/RetrieveDefaultInfoFaultInfoFault", Name="FaultInfo")]
        RalnoTo.DocumentContainerService.DocumentContainerMessageResponse RetrieveDefaultInfo(RalnoTo.DocumentContainerService.DocumentContainerIDMessageRequest request);
    }
}
