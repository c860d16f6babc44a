#pragma warning disable 1591

namespace RalnoTo.CustomFieldService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomFieldApplicableObjectType", Namespace="http://api.4projects.com/2009/03")]
    public enum CustomFieldApplicableObjectType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SITE = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PROJECT = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DOCUMENTREVISION = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DOCUMENTFOLDER = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TASKFOLDER = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DISCUSSIONFOLDER = 26,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TASKITEM = 27,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DISCUSSIONITEM = 28,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://api.4projects.com/2009/03", ConfigurationName="CustomFieldService.ICustomField")]
    public interface ICustomField {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/ICustomField/RetrieveInContext", ReplyAction="http://api.4projects.com/2009/03/ICustomField/RetrieveInContextResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://api.4projects.com/2009/03/ICustomField/RetrieveInContextFaultInfoFault", Name="FaultInfo")]
        CustomFieldMessageResponse RetrieveInContext(CustomFieldMessageRequest request);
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
}
#pragma warning restore 1591
