using RalnoTo.PersonalFileService;
namespace Talnelia.Viewpoint.Soap.FileContentService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FileType", Namespace="http://api.4projects.com/2009/03")]
    public enum FileType : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PersonalFile = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RegisteredFile = 1,
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://api.4projects.com/2009/03", ConfigurationName="Talnelia.Viewpoint.Soap.FileContentService.IFileContent")]
    public interface IFileContent {

        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IFileContent/Create", ReplyAction="http://api.4projects.com/2009/03/IFileContent/CreateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://api.4projects.com/2009/03/IFileContent/CreateFaultInfoFault", Name="FaultInfo")]
        MessageResponse Create(FileContentMessageRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IFileContent/Create", ReplyAction="http://api.4projects.com/2009/03/IFileContent/CreateResponse")]
        System.Threading.Tasks.Task<MessageResponse> CreateAsync(FileContentMessageRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IFileContent/Retrieve", ReplyAction="http://api.4projects.com/2009/03/IFileContent/RetrieveResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://api.4projects.com/2009/03/IFileContent/RetrieveFaultInfoFault", Name="FaultInfo")]
        FileContentMessageResponse Retrieve(IDMessageRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IFileContent/Retrieve", ReplyAction="http://api.4projects.com/2009/03/IFileContent/RetrieveResponse")]
        System.Threading.Tasks.Task<FileContentMessageResponse> RetrieveAsync(IDMessageRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IFileContent/Update", ReplyAction="http://api.4projects.com/2009/03/IFileContent/UpdateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultInfo), Action="http://api.4projects.com/2009/03/IFileContent/UpdateFaultInfoFault", Name="FaultInfo")]
        MessageResponse Update(FileContentMessageRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2009/03/IFileContent/Update", ReplyAction="http://api.4projects.com/2009/03/IFileContent/UpdateResponse")]
        System.Threading.Tasks.Task<MessageResponse> UpdateAsync(FileContentMessageRequest request);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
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
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNREGISTEREDDOCUMENT = 105,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GROUP = 16,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DISTRIBUTIONGROUP = 19,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FORM = 89,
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
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KEYWORD = 117,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CUSTOMFIELDGROUP = 44,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SECURITYGROUP = 16,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BIMCONTAINER = 168,
    }
}
