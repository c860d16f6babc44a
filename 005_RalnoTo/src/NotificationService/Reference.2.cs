/*
 * Declares the WCF client contract for the notification service and a copy of the ObjectType enum.
 * Create sends a NotificationMessageRequest and returns a plain MessageResponse. Retrieve and
 * RetrieveDefaultInfo each send an IDMessageRequest and return NotificationMessageResponse. Every
 * call goes out under its Action URI, and a FaultInfo fault reply is thrown to the caller as
 * FaultException<FaultInfo>.
 */
namespace RalnoTo.NotificationService {
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// An endpoint's contract attribute in configuration must equal this ConfigurationName for WCF
    /// to use that endpoint with this interface.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://api.4projects.com/2009/03", ConfigurationName="NotificationService.INotification")]
    public interface INotification {
        
        /// <summary>
        /// Returns the generic MessageResponse rather than NotificationMessageResponse, so the
        /// reply has no notification-specific type.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/INotification/Create", ReplyAction="http://api.4projects.com/2009/03/INotification/CreateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://api.4projects.com/2009/03/INotification/CreateFaultInfoFault", Name="FaultInfo")]
        MessageResponse Create(NotificationMessageRequest request);
        
        /// <summary>
        /// Has the same request and reply types as RetrieveDefaultInfo. Only the Action URI tells
        /// the service which one is meant, and the compiler cannot catch a call to the wrong one.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/INotification/Retrieve", ReplyAction="http://api.4projects.com/2009/03/INotification/RetrieveResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://api.4projects.com/2009/03/INotification/RetrieveFaultInfoFault", Name="FaultInfo")]
        NotificationMessageResponse Retrieve(IDMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/INotification/RetrieveDefaultInfo", ReplyAction="http://api.4projects.com/2009/03/INotification/RetrieveDefaultInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://api.4projects.com/2009/03/INotification/RetrieveDefaultInfoFaultInfoFault", Name="FaultInfo")]
        NotificationMessageResponse RetrieveDefaultInfo(IDMessageRequest request);
    }
    
    /// <summary>
    /// Serialized as the same XML type as the other ObjectType copies, but converted to them only
    /// by numeric cast. This copy ends at BATCHPRINTCONTAINER = 104 and has no
    /// UNREGISTEREDDOCUMENT.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ObjectType", Namespace="http://api.4projects.com/2009/03")]
    public enum ObjectType : int {
        
        /// <summary>
        /// default(ObjectType) is PROFILE (0), not UNDEFINED (-1), so an unassigned field is sent
        /// as PROFILE.
        /// </summary>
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
        
        /// <summary>
        /// Declared after STATICVIRTUALCONTAINERREVISION = 62 though smaller. Numbers here matter
        /// only for casts, since names are what travel.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NOTIFICATION = 61,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ISSUE = 57,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BATCHPRINT = 103,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BATCHPRINTCONTAINER = 104,
    }
}
