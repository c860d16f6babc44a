namespace RalnoTo.DiscussionPostService {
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContract(Name="RetrievalType", Namespace="http://api.4projects.com/2009/03")]
    public enum RetrievalType {
        
        [EnumMember()]
        RetrieveParentInfoOnly=0,
        
        [EnumMember()]
        RetrieveParentAndAllChildrenInfo=1,
        
        [EnumMember()]
        RetrieveParentChildInfoForCurrentRevision=2,
        
        [EnumMember()]
        RetrieveParentAndAllChildrenInfoForSuppliedChildIDs=3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://api.4projects.com/2009/03", ConfigurationName="DiscussionPostService.IDiscussionPost")]
    public interface IDiscussionPost {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IDiscussionPost/Create", ReplyAction="http://api.4projects.com/2009/03/IDiscussionPost/CreateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RalnoTo.DiscussionPostService.FaultInfo), Action="http://api.4projects.com/2009/03/IDiscussionPost/CreateFaultInfoFault", Name="FaultInfo")]
        RalnoTo.DiscussionPostService.MessageResponse Create(RalnoTo.DiscussionPostService.DiscussionPostMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IDiscussionPost/Retrieve", ReplyAction="http://api.4projects.com/2009/03/IDiscussionPost/RetrieveResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RalnoTo.DiscussionPostService.FaultInfo), Action="http://api.4projects.com/2009/03/IDiscussionPost/RetrieveFaultInfoFault", Name="FaultInfo")]
        RalnoTo.DiscussionPostService.DiscussionPostMessageResponse Retrieve(RalnoTo.DiscussionPostService.DiscussionMessageRequestRetrieval request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IDiscussionPost/RetrieveDefaultInfo", ReplyAction="http://api.4projects.com/2009/03/IDiscussionPost/RetrieveDefaultInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RalnoTo.DiscussionPostService.FaultInfo), Action="http://api.4projects.com/2009/03/IDiscussionPost/RetrieveDefaultInfoFaultInfoFault", Name="FaultInfo")]
        RalnoTo.DiscussionPostService.DiscussionPostMessageResponse RetrieveDefaultInfo(RalnoTo.DiscussionPostService.IDMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IDiscussionPost/Update", ReplyAction="http://api.4projects.com/2009/03/IDiscussionPost/UpdateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RalnoTo.DiscussionPostService.FaultInfo), Action="http://api.4projects.com/2009/03/IDiscussionPost/UpdateFaultInfoFault", Name="FaultInfo")]
        RalnoTo.DiscussionPostService.MessageResponse Update(RalnoTo.DiscussionPostService.DiscussionPostMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IDiscussionPost/Delete", ReplyAction="http://api.4projects.com/2009/03/IDiscussionPost/DeleteResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RalnoTo.DiscussionPostService.FaultInfo), Action="http://api.4projects.com/2009/03/IDiscussionPost/DeleteFaultInfoFault", Name="FaultInfo")]
        RalnoTo.DiscussionPostService.MessageResponse Delete(RalnoTo.DiscussionPostService.IDMessageRequest request);
    }
}
