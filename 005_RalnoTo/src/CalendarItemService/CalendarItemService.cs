#pragma warning disable 1591

namespace RalnoTo.CalendarItemService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CalendarType", Namespace="http://api.4projects.com/2009/11")]
    public enum CalendarType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PERSONAL_CALENDAR = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PROJECT_CALENDAR = 1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://api.4projects.com/2009/11", ConfigurationName="CalendarItemService.ICalendarItem")]
    public interface ICalendarItem {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/11/ICalendarItem/Create", ReplyAction="http://api.4projects.com/2009/11/ICalendarItem/CreateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://api.4projects.com/2009/11/ICalendarItem/CreateFaultInfoFault", Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
        MessageResponse Create(CalendarItemMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/11/ICalendarItem/Retrieve", ReplyAction="http://api.4projects.com/2009/11/ICalendarItem/RetrieveResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://api.4projects.com/2009/11/ICalendarItem/RetrieveFaultInfoFault", Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
        CalendarItemMessageResponse Retrieve(CalendarItemMessageRequestRetrieval request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/11/ICalendarItem/Update", ReplyAction="http://api.4projects.com/2009/11/ICalendarItem/UpdateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://api.4projects.com/2009/11/ICalendarItem/UpdateFaultInfoFault", Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
        MessageResponse Update(CalendarItemMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/11/ICalendarItem/Delete", ReplyAction="http://api.4projects.com/2009/11/ICalendarItem/DeleteResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://api.4projects.com/2009/11/ICalendarItem/DeleteFaultInfoFault", Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
        MessageResponse Delete(DeletionMessageRequestParentChildMultiple request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/11/ICalendarItem/RetrieveDefaultInfo", ReplyAction="http://api.4projects.com/2009/11/ICalendarItem/RetrieveDefaultInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://api.4projects.com/2009/11/ICalendarItem/RetrieveDefaultInfoFaultInfoFault" +
            "", Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
        CalendarItemMessageResponse RetrieveDefaultInfo(IDMessageRequest request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ObjectType", Namespace="http://api.4projects.com/2009/03")]
    public enum ObjectType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNDEFINED = -1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PROFILE = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ENTERPRISE = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SITE = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PROJECT = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DOCUMENT = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DOCUMENTFOLDER = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DOCUMENTREVISION = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ORGANISATIION = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FILE = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PERSONALFOLDER = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TASKFOLDER = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DISCUSSIONFOLDER = 26,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TASKITEM = 27,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DISCUSSIONITEM = 28,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CUSTOMFIELD = 47,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MARKUP = 52,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        REVISIONSTATUS = 53,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MARKUPREVISION = 54,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNREGISTEREDFILE = 67,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WORKFLOW = 72,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PERSONALCALENDAR = 78,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTAINERCALENDAR = 79,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CALENDARITEM = 80,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DYNAMICVIRTUALCONTAINER = 58,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        STATICVIRTUALCONTAINERREVISION = 62,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NOTIFICATION = 61,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ISSUE = 57,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BATCHPRINT = 103,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BATCHPRINTCONTAINER = 104,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PriorityEnum", Namespace="http://api.4projects.com/2009/03")]
    public enum PriorityEnum : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        High = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Medium = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Low = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RetrievalType", Namespace="http://api.4projects.com/2009/03")]
    public enum RetrievalType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RetrieveParentInfoOnly = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RetrieveParentAndAllChildrenInfo = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RetrieveParentChildInfoForCurrentRevision = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RetrieveParentAndAllChildrenInfoForSuppliedChildIDs = 3,
    }
}
#pragma warning restore 1591
