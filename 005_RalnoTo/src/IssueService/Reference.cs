/*
 * Declares the WCF client contract for creating, retrieving, updating, revising and deleting
 * issues, plus the enums its messages use. Create, Update, Revise and Delete return a plain
 * MessageResponse. Retrieve and RetrieveDefaultInfo return IssueMessageResponse. Retrieve takes
 * IDMessageRequestWithRetrievalType, while Delete and RetrieveDefaultInfo take IDMessageRequest.
 * Each call goes out under the Action URI on its attribute, and a FaultInfo fault from the service
 * is thrown as FaultException<FaultInfo>.
 */
namespace RalnoTo.IssueService {
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// Numbered 0 to 5 in declaration order, unlike ObjectType. Project is 3 here but PROJECT is 4
    /// in ObjectType, so (ObjectType)ContainerType.Project gives SITE (3) and
    /// (ContainerType)ObjectType.PROJECT gives DocumentContainer (4). Map between the two by
    /// matching cases, not by cast.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ContainerType", Namespace="http://api.4projects.com/2009/03")]
    public enum ContainerType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PersonalContainer = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Enterprise = 1,
        
        /// <summary>
        /// The member name goes on the wire exactly as written, lowercase included. Changing its
        /// case changes the serialized text.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        site = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Project = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DocumentContainer = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TaskContainer = 5,
    }
    
    /// <summary>
    /// A client endpoint's contract attribute in configuration must equal this ConfigurationName
    /// for WCF to pair it with this interface.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://api.4projects.com/2009/03", ConfigurationName="IssueService.IIssue")]
    public interface IIssue {
        
        /// <summary>
        /// Create, Update and Revise all take IssueMessageRequest and return MessageResponse. Only
        /// their action URIs differ, so the operation called, not the request type, selects which
        /// of the three the service performs.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IIssue/Create", ReplyAction="http://api.4projects.com/2009/03/IIssue/CreateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://api.4projects.com/2009/03/IIssue/CreateFaultInfoFault", Name="FaultInfo")]
        MessageResponse Create(IssueMessageRequest request);
        
        /// <summary>
        /// The only operation here whose request type is IDMessageRequestWithRetrievalType. The
        /// other reads and Delete use IDMessageRequest.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IIssue/Retrieve", ReplyAction="http://api.4projects.com/2009/03/IIssue/RetrieveResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://api.4projects.com/2009/03/IIssue/RetrieveFaultInfoFault", Name="FaultInfo")]
        IssueMessageResponse Retrieve(IDMessageRequestWithRetrievalType request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IIssue/Update", ReplyAction="http://api.4projects.com/2009/03/IIssue/UpdateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://api.4projects.com/2009/03/IIssue/UpdateFaultInfoFault", Name="FaultInfo")]
        MessageResponse Update(IssueMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IIssue/Revise", ReplyAction="http://api.4projects.com/2009/03/IIssue/ReviseResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://api.4projects.com/2009/03/IIssue/ReviseFaultInfoFault", Name="FaultInfo")]
        MessageResponse Revise(IssueMessageRequest request);
        
        /// <summary>
        /// Takes the same IDMessageRequest type as RetrieveDefaultInfo. Calling the wrong one of
        /// the two is not caught by the compiler.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IIssue/Delete", ReplyAction="http://api.4projects.com/2009/03/IIssue/DeleteResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://api.4projects.com/2009/03/IIssue/DeleteFaultInfoFault", Name="FaultInfo")]
        MessageResponse Delete(IDMessageRequest request);
        
        /// <summary>
        /// Returns the same IssueMessageResponse as Retrieve, so callers handle both replies
        /// through one type.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IIssue/RetrieveDefaultInfo", ReplyAction="http://api.4projects.com/2009/03/IIssue/RetrieveDefaultInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://api.4projects.com/2009/03/IIssue/RetrieveDefaultInfoFaultInfoFault", Name="FaultInfo")]
        IssueMessageResponse RetrieveDefaultInfo(IDMessageRequest request);
    }
    
    /// <summary>
    /// Has more members than the other ObjectType copies shown. Past UNREGISTEREDDOCUMENT = 105 it
    /// adds GROUP, DISTRIBUTIONGROUP, FORM, CONTRACTEVENT, FORMTEMPLATE, FORMTASKITEM, CONTRACT and
    /// SIMPLEDOCUMENT. A value such as FORM (89) or CONTRACT (129) cast into a copy that lacks it
    /// becomes a number with no member, which the serializer refuses.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ObjectType", Namespace="http://api.4projects.com/2009/03")]
    public enum ObjectType : int {
        
        /// <summary>
        /// default(ObjectType) is PROFILE (0), not UNDEFINED (-1), so an unassigned value is sent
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
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NOTIFICATION = 61,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ISSUE = 57,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BATCHPRINT = 103,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BATCHPRINTCONTAINER = 104,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNREGISTEREDDOCUMENT = 105,
        
        /// <summary>
        /// The members added after UNREGISTEREDDOCUMENT are not in numeric order (16, 19, 89, 130,
        /// 82, 91, 129, 123). Some fill gaps between older ones, as GROUP 16 does between FILE 15
        /// and PERSONALFOLDER 18.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GROUP = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DISTRIBUTIONGROUP = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FORM = 89,
        
        /// <summary>
        /// At 130 this is the highest ObjectType value in this copy, above CONTRACT at 129.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTRACTEVENT = 130,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FORMTEMPLATE = 82,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FORMTASKITEM = 91,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTRACT = 129,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SIMPLEDOCUMENT = 123,
    }
    
    /// <summary>
    /// Value 4 is named RetrieveHeaderInfoOnly here but RetrieveBasicInfoOnly in the
    /// DocumentService copy. Casting between the two keeps the number and changes the name that is
    /// serialized.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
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
        
        /// <summary>
        /// A DocumentService RetrievalType cast to this enum at value 4 is sent as
        /// RetrieveHeaderInfoOnly.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RetrieveHeaderInfoOnly = 4,
    }
}
