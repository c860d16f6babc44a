// The QueryListService contracts the SDK files call that the generated proxies beside them lack, with
// the members those files use.
namespace RalnoTo.QueryListService {
    [System.Runtime.Serialization.DataContractAttribute(Name="FaultInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class FaultInfo : RalnoTo.Contracts.FaultInfo {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="OperationResult", Namespace="http://api.4projects.com/2009/03")]
    public partial class OperationResult : RalnoTo.Contracts.OperationResult {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="QueryListRequestInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class QueryListRequestInfo {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool LatestRevisionOnly { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool RecursiveSearch { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid SearchContext { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SearchString { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="QueryListCalendarItemsRequestInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class QueryListCalendarItemsRequestInfo {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ItemsFrom { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ItemsTo { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid SearchContext { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="QueryListResponseInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class QueryListResponseInfo {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public QueryListResponseRowInfo[] Rows { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="QueryListResponseRowInfo", Namespace="http://api.4projects.com/2009/03")]
    public partial class QueryListResponseRowInfo {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Field[] Fields { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Field", Namespace="http://api.4projects.com/2009/03")]
    public partial class Field {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Value { get; set; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="IDMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class IDMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextType;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public System.Guid[] IDs;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="QueryListMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class QueryListMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextType;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public QueryListRequestInfo QueryListRequestInfo;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="QueryListCalendarItemsMessageRequest", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class QueryListCalendarItemsMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string ContextType;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public QueryListCalendarItemsRequestInfo QueryListCalendarItemsRequestInfo;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="QueryListMessageResponse", WrapperNamespace="http://api.4projects.com/2009/03", IsWrapped=true)]
    public partial class QueryListMessageResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.4projects.com/2009/03")]
        public OperationResult[] OperationResults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.4projects.com/2009/03", Order=0)]
        public QueryListResponseInfo QueryListResponseInfo;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class QueryListClient : System.ServiceModel.ClientBase<IQueryList>, IQueryList {
        
        public QueryListClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public QueryListClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        QueryListMessageResponse IQueryList.Retrieve(QueryListMessageRequest request) {
            return base.Channel.Retrieve(request);
        }
        
        public OperationResult[] Retrieve(string ContextID, string ContextType, string Token, QueryListRequestInfo QueryListRequestInfo, out QueryListResponseInfo QueryListResponseInfo) {
            QueryListMessageRequest inValue = new QueryListMessageRequest();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.QueryListRequestInfo = QueryListRequestInfo;
            QueryListMessageResponse retVal = ((IQueryList)(this)).Retrieve(inValue);
            QueryListResponseInfo = retVal.QueryListResponseInfo;
            return retVal.OperationResults;
        }
        
        QueryListMessageResponse IQueryList.RetrieveTree(IDMessageRequest request) {
            return base.Channel.RetrieveTree(request);
        }
        
        public OperationResult[] RetrieveTree(string ContextID, string ContextType, string Token, System.Guid[] IDs, out QueryListResponseInfo QueryListResponseInfo) {
            IDMessageRequest inValue = new IDMessageRequest();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.IDs = IDs;
            QueryListMessageResponse retVal = ((IQueryList)(this)).RetrieveTree(inValue);
            QueryListResponseInfo = retVal.QueryListResponseInfo;
            return retVal.OperationResults;
        }
        
        QueryListMessageResponse IQueryList.RetrieveCalendarItems(QueryListCalendarItemsMessageRequest request) {
            return base.Channel.RetrieveCalendarItems(request);
        }
        
        public OperationResult[] RetrieveCalendarItems(string ContextID, string ContextType, string Token, QueryListCalendarItemsRequestInfo QueryListCalendarItemsRequestInfo, out QueryListResponseInfo QueryListResponseInfo) {
            QueryListCalendarItemsMessageRequest inValue = new QueryListCalendarItemsMessageRequest();
            inValue.ContextID = ContextID;
            inValue.ContextType = ContextType;
            inValue.Token = Token;
            inValue.QueryListCalendarItemsRequestInfo = QueryListCalendarItemsRequestInfo;
            QueryListMessageResponse retVal = ((IQueryList)(this)).RetrieveCalendarItems(inValue);
            QueryListResponseInfo = retVal.QueryListResponseInfo;
            return retVal.OperationResults;
        }
    }
}
