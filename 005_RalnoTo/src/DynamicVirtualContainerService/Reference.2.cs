/*
 * Declares the client-side WCF contract for the dynamic virtual container service, together with
 * the enums its messages use. A proxy or ChannelFactory built on IDynamicVirtualContainer sends
 * each call as a SOAP message with the operation's Action URI and expects the reply under its
 * ReplyAction. Retrieve takes an IDMessageRequest and RetrieveDefaultInfo a
 * DynamicVirtualContainerIDMessageRequest. Both return DynamicVirtualContainerMessageResponse. A
 * service fault carrying FaultInfo detail reaches the caller as FaultException<FaultInfo>, not as
 * a response.
 */
namespace RalnoTo.DynamicVirtualContainerService {
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// Each number equals that of an ObjectType member: PROJECT 4, DYNAMICVIRTUALCONTAINER 58 and
    /// STATICVIRTUALCONTAINERREVISION 62 keep their names. DOCUMENTCONTAINER 6, TASKCONTAINER 25
    /// and DISCUSSIONCONTAINER 26 share numbers with DOCUMENTFOLDER, TASKFOLDER and
    /// DISCUSSIONFOLDER. So (DynamicVirtualContainerParentType)ObjectType.TASKFOLDER yields
    /// TASKCONTAINER, and the name sent changes with it. ObjectType.DOCUMENT (5) casts to a number
    /// with no member here, which cannot be serialized.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DynamicVirtualContainerParentType", Namespace="http://api.4projects.com/2009/03")]
    public enum DynamicVirtualContainerParentType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PROJECT = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DYNAMICVIRTUALCONTAINER = 58,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DISCUSSIONCONTAINER = 26,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TASKCONTAINER = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        STATICVIRTUALCONTAINERREVISION = 62,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DOCUMENTCONTAINER = 6,
    }
    
    /// <summary>
    /// ConfigurationName is the value a client endpoint's contract attribute in configuration must
    /// name. Changing it without changing the configuration stops WCF from finding the endpoint for
    /// this interface.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://api.4projects.com/2009/03", ConfigurationName="DynamicVirtualContainerService.IDynamicVirtualContainer")]
    public interface IDynamicVirtualContainer {
        
        /// <summary>
        /// Action and ReplyAction follow the pattern namespace/interface/operation, with Response
        /// appended for the reply. They must match the service's strings exactly, and a mismatch
        /// only shows when the call is made, not at compile time.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IDynamicVirtualContainer/Retrieve", ReplyAction="http://api.4projects.com/2009/03/IDynamicVirtualContainer/RetrieveResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://api.4projects.com/2009/03/IDynamicVirtualContainer/RetrieveFaultInfoFault", Name="FaultInfo")]
        DynamicVirtualContainerMessageResponse Retrieve(IDMessageRequest request);
        
        /// <summary>
        /// Shares its reply type with Retrieve, so both results are read through the same response
        /// shape. Only the request type differs.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IDynamicVirtualContainer/RetrieveDefaultInfo", ReplyAction="http://api.4projects.com/2009/03/IDynamicVirtualContainer/RetrieveDefaultInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://api.4projects.com/2009/03/IDynamicVirtualContainer/RetrieveDefaultInfoFaultInfoFault", Name="FaultInfo")]
        DynamicVirtualContainerMessageResponse RetrieveDefaultInfo(DynamicVirtualContainerIDMessageRequest request);
    }
    
    /// <summary>
    /// Has the same data contract name and namespace as the ObjectType copies in the other service
    /// namespaces, so all of them serialize as the same XML type. Each is still its own CLR type
    /// and converts to another only by cast, which matches by number. This copy ends at
    /// BATCHPRINTCONTAINER = 104.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ObjectType", Namespace="http://api.4projects.com/2009/03")]
    public enum ObjectType : int {
        
        /// <summary>
        /// default(ObjectType) is PROFILE (0), not UNDEFINED (-1), so an unassigned field
        /// serializes as PROFILE.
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
        
        /// <summary>
        /// Declared after CALENDARITEM = 80 although smaller. Declaration order carries no meaning
        /// here, only names on the wire and numbers in casts.
        /// </summary>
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
}
