// The members of the data contracts that every service namespace declares again under the same
// name (the generated proxies give each service its own CLR type of them). Each service
// namespace's type derives from the one here, so their shape is written once; on the wire the
// members are the same as if each type declared them itself.
namespace RalnoTo.Contracts {
    
    [System.Runtime.Serialization.DataContractAttribute(Name="DataContractBase", Namespace="http://api.4projects.com/2009/03")]
    public partial class DataContractBase : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="InfoBase", Namespace="http://api.4projects.com/2009/03")]
    public partial class InfoBase : DataContractBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ID { get; set; }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class FaultInfo {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message { get; set; }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="OperationResult", Namespace="http://api.4projects.com/2009/03")]
    public partial class OperationResult {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IndexInBatch { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ObjectChildID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ObjectID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Reference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Success { get; set; }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomFieldDetail", Namespace="http://api.4projects.com/2009/03")]
    public partial class CustomFieldDetail : InfoBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DataType { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DefaultValue { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid GroupID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GroupName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InputMethod { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Mandatory { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MaxCharacters { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MinCharacters { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SelectionEndMarker { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SelectionStartMarker { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SelectionStringGuidSeparator { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Selections { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Value { get; set; }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="UserItem", Namespace="http://api.4projects.com/2009/03")]
    public partial class UserItem : InfoBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string JobTitle { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Organisation { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProfileName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime TimeStamp { get; set; }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="StatusItem", Namespace="http://api.4projects.com/2009/03")]
    public partial class StatusItem : InfoBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ContextID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FullPath { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDefault { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime TimeStamp { get; set; }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="KeywordItem", Namespace="http://api.4projects.com/2009/03")]
    public partial class KeywordItem : InfoBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ContextID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Selected { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime TimeStamp { get; set; }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="GeoTag", Namespace="http://api.4projects.com/2009/03")]
    public partial class GeoTag : InfoBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Latitude { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Longitude { get; set; }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="DeletionMessageRequestSingle", Namespace="http://schemas.datacontract.org/2004/07/")]
    public partial class DeletionMessageRequestSingle : DataContractBase {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DeletionReason { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid IDToUseAsCurrent { get; set; }
    }
}
