namespace RalnoTo.DiscussionContainerService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContract(Name="ObjectType", Namespace="http://api.4projects.com/2009/03")]
    public enum ObjectType {
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://api.4projects.com/2009/03", ConfigurationName="DiscussionContainerService.IDiscussionContainer")]
    public interface IDiscussionContainer {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IDiscussionContainer/Create", ReplyAction="http://api.4projects.com/2009/03/IDiscussionContainer/CreateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RalnoTo.DiscussionContainerService.FaultInfo), Action="http://api.4projects.com/2009/03/IDiscussionContainer/CreateFaultInfoFault", Name="FaultInfo")]
        RalnoTo.DiscussionContainerService.MessageResponse Create(RalnoTo.DiscussionContainerService.DiscussionContainerMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IDiscussionContainer/Retrieve", ReplyAction="http://api.4projects.com/2009/03/IDiscussionContainer/RetrieveResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RalnoTo.DiscussionContainerService.FaultInfo), Action="http://api.4projects.com/2009/03/IDiscussionContainer/RetrieveFaultInfoFault", Name="FaultInfo")]
        RalnoTo.DiscussionContainerService.DiscussionContainerMessageResponse Retrieve(RalnoTo.DiscussionContainerService.IDMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IDiscussionContainer/Update", ReplyAction="http://api.4projects.com/2009/03/IDiscussionContainer/UpdateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RalnoTo.DiscussionContainerService.FaultInfo), Action="http://api.4projects.com/2009/03/IDiscussionContainer/UpdateFaultInfoFault", Name="FaultInfo")]
        RalnoTo.DiscussionContainerService.MessageResponse Update(RalnoTo.DiscussionContainerService.DiscussionContainerMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IDiscussionContainer/Delete", ReplyAction="http://api.4projects.com/2009/03/IDiscussionContainer/DeleteResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RalnoTo.DiscussionContainerService.FaultInfo), Action="http://api.4projects.com/2009/03/IDiscussionContainer/DeleteFaultInfoFault", Name="FaultInfo")]
        RalnoTo.DiscussionContainerService.MessageResponse Delete(RalnoTo.DiscussionContainerService.IDMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IDiscussionContainer/RetrieveDefaultInfo", ReplyAction="http://api.4projects.com/2009/03/IDiscussionContainer/RetrieveDefaultInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RalnoTo.DiscussionContainerService.FaultInfo), Action="http://api.4projects.com/2009/03/IDiscussionContainer/RetrieveDefaultInfoFaultInfoFault", Name="FaultInfo")]
        RalnoTo.DiscussionContainerService.DiscussionContainerMessageResponse RetrieveDefaultInfo(RalnoTo.DiscussionContainerService.DiscussionContainerIDMessageRequest request);
    }
}
