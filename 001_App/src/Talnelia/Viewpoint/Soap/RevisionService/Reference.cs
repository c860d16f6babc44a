using RalnoTo.RevisionService;
#pragma warning disable 1591

namespace Talnelia.Viewpoint.Soap.RevisionService {
    
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeletionMessageRequestSingle", Namespace="http://schemas.datacontract.org/2004/07/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class DeletionMessageRequestSingle : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string deletionReasonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid iDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid iDToUseAsCurrentField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DeletionReason {
            get {
                return this.deletionReasonField;
            }
            set {
                if ((object.ReferenceEquals(this.deletionReasonField, value) != true)) {
                    this.deletionReasonField = value;
                    this.RaisePropertyChanged("DeletionReason");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ID {
            get {
                return this.iDField;
            }
            set {
                if ((this.iDField.Equals(value) != true)) {
                    this.iDField = value;
                    this.RaisePropertyChanged("ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid IDToUseAsCurrent {
            get {
                return this.iDToUseAsCurrentField;
            }
            set {
                if ((this.iDToUseAsCurrentField.Equals(value) != true)) {
                    this.iDToUseAsCurrentField = value;
                    this.RaisePropertyChanged("IDToUseAsCurrent");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RevisionMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class RevisionMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextType;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public RevisionInfo[] RevisionInfos;
        
        public RevisionMessageRequest() {
        }
        
        public RevisionMessageRequest(string ContextID, string ContextType, string Token, RevisionInfo[] RevisionInfos) {
            this.ContextID = ContextID;
            this.ContextType = ContextType;
            this.Token = Token;
            this.RevisionInfos = RevisionInfos;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class MessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
        
        public MessageResponse() {
        }
        
        public MessageResponse(OperationResult[] OperationResults) {
            this.OperationResults = OperationResults;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DocumentMessageRequestRetrieval", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class DocumentMessageRequestRetrieval {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextType;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public IDMessageRequestParentChildMultiple[] DocumentAndRevisionIDs;
        
        public DocumentMessageRequestRetrieval() {
        }
        
        public DocumentMessageRequestRetrieval(string ContextID, string ContextType, string Token, IDMessageRequestParentChildMultiple[] DocumentAndRevisionIDs) {
            this.ContextID = ContextID;
            this.ContextType = ContextType;
            this.Token = Token;
            this.DocumentAndRevisionIDs = DocumentAndRevisionIDs;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RevisionMessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class RevisionMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public RevisionInfo[] RevisionInfos;
        
        public RevisionMessageResponse() {
        }
        
        public RevisionMessageResponse(OperationResult[] OperationResults, RevisionInfo[] RevisionInfos) {
            this.OperationResults = OperationResults;
            this.RevisionInfos = RevisionInfos;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RevisionFileMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class RevisionFileMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public System.Guid ChildID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextType;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public System.Guid FileID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public System.Guid ParentID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        public RevisionFileMessageRequest() {
        }
        
        public RevisionFileMessageRequest(System.Guid ChildID, string ContextID, string ContextType, System.Guid FileID, System.Guid ParentID, string Token) {
            this.ChildID = ChildID;
            this.ContextID = ContextID;
            this.ContextType = ContextType;
            this.FileID = FileID;
            this.ParentID = ParentID;
            this.Token = Token;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FileContentMessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class FileContentMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public System.IO.Stream FileByteStream;
        
        public FileContentMessageResponse() {
        }
        
        public FileContentMessageResponse(OperationResult[] OperationResults, System.IO.Stream FileByteStream) {
            this.OperationResults = OperationResults;
            this.FileByteStream = FileByteStream;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DocumentMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class DocumentMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextType;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public DocumentInfo[] DocumentInfos;
        
        public DocumentMessageRequest() {
        }
        
        public DocumentMessageRequest(string ContextID, string ContextType, string Token, DocumentInfo[] DocumentInfos) {
            this.ContextID = ContextID;
            this.ContextType = ContextType;
            this.Token = Token;
            this.DocumentInfos = DocumentInfos;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeletionMessageRequestMultiple", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class DeletionMessageRequestMultiple {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextType;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public DeletionMessageRequestSingle[] IDs;
        
        public DeletionMessageRequestMultiple() {
        }
        
        public DeletionMessageRequestMultiple(string ContextID, string ContextType, string Token, DeletionMessageRequestSingle[] IDs) {
            this.ContextID = ContextID;
            this.ContextType = ContextType;
            this.Token = Token;
            this.IDs = IDs;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="IDMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class IDMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextType;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public System.Guid[] IDs;
        
        public IDMessageRequest() {
        }
        
        public IDMessageRequest(string ContextID, string ContextType, string Token, System.Guid[] IDs) {
            this.ContextID = ContextID;
            this.ContextType = ContextType;
            this.Token = Token;
            this.IDs = IDs;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DocumentFileContentMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class DocumentFileContentMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextType;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public System.Guid DocumentID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public FileInfo FileInfo;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public System.Guid RevisionID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public long StartByte;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public System.IO.Stream FileByteStream;
        
        public DocumentFileContentMessageRequest() {
        }
        
        public DocumentFileContentMessageRequest(string ContextID, string ContextType, System.Guid DocumentID, FileInfo FileInfo, System.Guid RevisionID, long StartByte, string Token, System.IO.Stream FileByteStream) {
            this.ContextID = ContextID;
            this.ContextType = ContextType;
            this.DocumentID = DocumentID;
            this.FileInfo = FileInfo;
            this.RevisionID = RevisionID;
            this.StartByte = StartByte;
            this.Token = Token;
            this.FileByteStream = FileByteStream;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RevisionPartialUploadInfoRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class RevisionPartialUploadInfoRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextType;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public string FileName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=1)]
        public System.Guid RevisionID;
        
        public RevisionPartialUploadInfoRequest() {
        }
        
        public RevisionPartialUploadInfoRequest(string ContextID, string ContextType, string Token, string FileName, System.Guid RevisionID) {
            this.ContextID = ContextID;
            this.ContextType = ContextType;
            this.Token = Token;
            this.FileName = FileName;
            this.RevisionID = RevisionID;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RevisionPartialUploadInfoResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public class RevisionPartialUploadInfoResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public long PartialFileSize;
        
        public RevisionPartialUploadInfoResponse() {
        }
        
        public RevisionPartialUploadInfoResponse(OperationResult[] OperationResults, long PartialFileSize) {
            this.OperationResults = OperationResults;
            this.PartialFileSize = PartialFileSize;
        }
    }
}

#pragma warning restore 1591
