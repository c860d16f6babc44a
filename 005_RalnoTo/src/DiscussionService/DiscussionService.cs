namespace RalnoTo.DiscussionService {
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="PriorityEnum", Namespace="http://api.4projects.com/2009/03")]
    public enum PriorityEnum {
        
        [EnumMember()]
        High=0,
        
        [EnumMember()]
        Medium=1,
        
        [EnumMember()]
        Low=2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://api.4projects.com/2009/03", ConfigurationName="DiscussionService.IDiscussion")]
    public interface IDiscussion {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IDiscussion/Create", ReplyAction="http://api.4projects.com/2009/03/IDiscussion/CreateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RalnoTo.DiscussionService.FaultInfo), Action="http://api.4projects.com/2009/03/IDiscussion/CreateFaultInfoFault", Name="FaultInfo")]
        RalnoTo.DiscussionService.MessageResponse Create(RalnoTo.DiscussionService.DiscussionMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IDiscussion/Retrieve", ReplyAction="http://api.4projects.com/2009/03/IDiscussion/RetrieveResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RalnoTo.DiscussionService.FaultInfo), Action="http://api.4projects.com/2009/03/IDiscussion/RetrieveFaultInfoFault", Name="FaultInfo")]
        RalnoTo.DiscussionService.DiscussionMessageResponse Retrieve(RalnoTo.DiscussionService.DiscussionMessageRequestRetrieval request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IDiscussion/Update", ReplyAction="http://api.4projects.com/2009/03/IDiscussion/UpdateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RalnoTo.DiscussionService.FaultInfo), Action="http://api.4projects.com/2009/03/IDiscussion/UpdateFaultInfoFault", Name="FaultInfo")]
        RalnoTo.DiscussionService.MessageResponse Update(RalnoTo.DiscussionService.DiscussionMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IDiscussion/Delete", ReplyAction="http://api.4projects.com/2009/03/IDiscussion/DeleteResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RalnoTo.DiscussionService.FaultInfo), Action="http://api.4projects.com/2009/03/IDiscussion/DeleteFaultInfoFault", Name="FaultInfo")]
        RalnoTo.DiscussionService.MessageResponse Delete(RalnoTo.DiscussionService.DeletionMessageRequestMultiple request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IDiscussion/RetrieveDefaultInfo", ReplyAction="http://api.4projects.com/2009/03/IDiscussion/RetrieveDefaultInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RalnoTo.DiscussionService.FaultInfo), Action="http://api.4projects.com/2009/03/IDiscussion/RetrieveDefaultInfoFaultInfoFault", Name="FaultInfo")]
        RalnoTo.DiscussionService.DiscussionMessageResponse RetrieveDefaultInfo(RalnoTo.DiscussionService.IDMessageRequest request);
    }
}
