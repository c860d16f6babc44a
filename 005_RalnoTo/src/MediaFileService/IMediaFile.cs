/*
 * Declares the WCF client contract for media file upload under the 2010/07 namespace. Upload sends
 * a MediaFileMessageRequest and returns a MediaFileMessageResponse.
 */
namespace RalnoTo.MediaFileService {
    using RalnoTo;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://api.4projects.com/2010/07", ConfigurationName="MediaFileService.IMediaFile")]
    public interface IMediaFile {
        
        /// <summary>
        /// The fault detail is declared in the 2009/03 namespace, not 2010/07, so FaultInfo faults
        /// are matched under that older namespace.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://api.4projects.com/2010/07/IMediaFile/Upload", ReplyAction="http://api.4projects.com/2010/07/IMediaFile/UploadResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RalnoTo.MediaFileService.FaultInfo), Action="http://api.4projects.com/2010/07/IMediaFile/UploadFaultInfoFault", Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
        RalnoTo.MediaFileService.MediaFileMessageResponse Upload(RalnoTo.MediaFileService.MediaFileMessageRequest request);
    }
}
