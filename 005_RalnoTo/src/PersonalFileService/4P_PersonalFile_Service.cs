namespace RalnoTo.PersonalFileService {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PersonalFileInfo", Namespace="http://api.4projects.com/2009/03")]
    [System.SerializableAttribute()]
    public class PersonalFileInfo : FileInfo {
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FileContentMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class FileContentMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public RalnoTo.PersonalFileService.FileInfo FileInfo;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public bool Unzip;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public System.IO.Stream FileByteStream;
        
        public FileContentMessageRequest() {
        }
        
        public FileContentMessageRequest(RalnoTo.PersonalFileService.FileInfo FileInfo, string Token, bool Unzip, System.IO.Stream FileByteStream) {
            this.FileInfo = FileInfo;
            this.Token = Token;
            this.Unzip = Unzip;
            this.FileByteStream = FileByteStream;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class MessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public RalnoTo.PersonalFileService.OperationResult[] OperationResults;
        
        public MessageResponse() {
        }
        
        public MessageResponse(RalnoTo.PersonalFileService.OperationResult[] OperationResults) {
            this.OperationResults = OperationResults;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="IDMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class IDMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public System.Guid[] IDs;
        
        public IDMessageRequest() {
        }
        
        public IDMessageRequest(string Token, System.Guid[] IDs) {
            this.Token = Token;
            this.IDs = IDs;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PersonalFileMessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class PersonalFileMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public RalnoTo.PersonalFileService.OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public PersonalFileInfo[] PersonalFileInfos;
        
        public PersonalFileMessageResponse() {
        }
        
        public PersonalFileMessageResponse(RalnoTo.PersonalFileService.OperationResult[] OperationResults, PersonalFileInfo[] PersonalFileInfos) {
            this.OperationResults = OperationResults;
            this.PersonalFileInfos = PersonalFileInfos;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FileInfoMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class FileInfoMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public RalnoTo.PersonalFileService.FileInfo FileInfo;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        public FileInfoMessageRequest() {
        }
        
        public FileInfoMessageRequest(RalnoTo.PersonalFileService.FileInfo FileInfo, string Token) {
            this.FileInfo = FileInfo;
            this.Token = Token;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FileContentMessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class FileContentMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public RalnoTo.PersonalFileService.OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public System.IO.Stream FileByteStream;
        
        public FileContentMessageResponse() {
        }
        
        public FileContentMessageResponse(RalnoTo.PersonalFileService.OperationResult[] OperationResults, System.IO.Stream FileByteStream) {
            this.OperationResults = OperationResults;
            this.FileByteStream = FileByteStream;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PersonalFileMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class PersonalFileMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public PersonalFileInfo[] PersonalFileInfos;
        
        public PersonalFileMessageRequest() {
        }
        
        public PersonalFileMessageRequest(string Token, PersonalFileInfo[] PersonalFileInfos) {
            this.Token = Token;
            this.PersonalFileInfos = PersonalFileInfos;
        }
    }
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class PersonalFileClient : System.ServiceModel.ClientBase<RalnoTo.PersonalFileService.IPersonalFile>, RalnoTo.PersonalFileService.IPersonalFile {
        
        public PersonalFileClient() {
        }

        public PersonalFileClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public PersonalFileClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PersonalFileClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public PersonalFileClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }


        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.PersonalFileService.MessageResponse RalnoTo.PersonalFileService.IPersonalFile.Create(RalnoTo.PersonalFileService.FileContentMessageRequest request) {
            return base.Channel.Create(request);
        }

        public RalnoTo.PersonalFileService.OperationResult[] Create(RalnoTo.PersonalFileService.FileInfo FileInfo, string Token, bool Unzip, System.IO.Stream FileByteStream) {
            RalnoTo.PersonalFileService.FileContentMessageRequest inValue = new RalnoTo.PersonalFileService.FileContentMessageRequest();
            inValue.FileInfo = FileInfo;
            inValue.Token = Token;
            inValue.Unzip = Unzip;
            inValue.FileByteStream = FileByteStream;
            RalnoTo.PersonalFileService.MessageResponse retVal = ((RalnoTo.PersonalFileService.IPersonalFile)(this)).Create(inValue);
            return retVal.OperationResults;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.PersonalFileService.PersonalFileMessageResponse RalnoTo.PersonalFileService.IPersonalFile.RetrieveFileInfo(RalnoTo.PersonalFileService.IDMessageRequest request) {
            return base.Channel.RetrieveFileInfo(request);
        }

        public RalnoTo.PersonalFileService.OperationResult[] RetrieveFileInfo(string Token, System.Guid[] IDs, out RalnoTo.PersonalFileService.PersonalFileInfo[] PersonalFileInfos) {
            RalnoTo.PersonalFileService.IDMessageRequest inValue = new RalnoTo.PersonalFileService.IDMessageRequest();
            inValue.Token = Token;
            inValue.IDs = IDs;
            RalnoTo.PersonalFileService.PersonalFileMessageResponse retVal = ((RalnoTo.PersonalFileService.IPersonalFile)(this)).RetrieveFileInfo(inValue);
            PersonalFileInfos = retVal.PersonalFileInfos;
            return retVal.OperationResults;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.PersonalFileService.FileContentMessageResponse RalnoTo.PersonalFileService.IPersonalFile.RetrieveFile(RalnoTo.PersonalFileService.FileInfoMessageRequest request) {
            return base.Channel.RetrieveFile(request);
        }
        
        public RalnoTo.PersonalFileService.OperationResult[] RetrieveFile(RalnoTo.PersonalFileService.FileInfo FileInfo, string Token, out System.IO.Stream FileByteStream) {
            RalnoTo.PersonalFileService.FileInfoMessageRequest inValue = new RalnoTo.PersonalFileService.FileInfoMessageRequest();
            inValue.FileInfo = FileInfo;
            inValue.Token = Token;
            RalnoTo.PersonalFileService.FileContentMessageResponse retVal = ((RalnoTo.PersonalFileService.IPersonalFile)(this)).RetrieveFile(inValue);
            FileByteStream = retVal.FileByteStream;
            return retVal.OperationResults;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.PersonalFileService.MessageResponse RalnoTo.PersonalFileService.IPersonalFile.UpdateFileInfo(RalnoTo.PersonalFileService.PersonalFileMessageRequest request) {
            return base.Channel.UpdateFileInfo(request);
        }
        
        public RalnoTo.PersonalFileService.OperationResult[] UpdateFileInfo(string Token, RalnoTo.PersonalFileService.PersonalFileInfo[] PersonalFileInfos) {
            RalnoTo.PersonalFileService.PersonalFileMessageRequest inValue = new RalnoTo.PersonalFileService.PersonalFileMessageRequest();
            inValue.Token = Token;
            inValue.PersonalFileInfos = PersonalFileInfos;
            RalnoTo.PersonalFileService.MessageResponse retVal = ((RalnoTo.PersonalFileService.IPersonalFile)(this)).UpdateFileInfo(inValue);
            return retVal.OperationResults;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RalnoTo.PersonalFileService.MessageResponse RalnoTo.PersonalFileService.IPersonalFile.Delete(RalnoTo.PersonalFileService.PersonalFileMessageRequest request) {
            return base.Channel.Delete(request);
        }
        
        public RalnoTo.PersonalFileService.OperationResult[] Delete(string Token, RalnoTo.PersonalFileService.PersonalFileInfo[] PersonalFileInfos) {
            RalnoTo.PersonalFileService.PersonalFileMessageRequest inValue = new RalnoTo.PersonalFileService.PersonalFileMessageRequest();
            inValue.Token = Token;
            inValue.PersonalFileInfos = PersonalFileInfos;
            RalnoTo.PersonalFileService.MessageResponse retVal = ((RalnoTo.PersonalFileService.IPersonalFile)(this)).Delete(inValue);
            return retVal.OperationResults;
        }
    }
}
