// The ProductVersionService contracts the SDK files call that the generated proxies beside them lack, with
// the members those files use.
namespace RalnoTo.ProductVersionService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class ProductVersionsClient : System.ServiceModel.ClientBase<IProductVersions>, IProductVersions {
        
        public ProductVersionsClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ProductVersionsClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string GetVersion(string ProductName) {
            return base.Channel.GetVersion(ProductName);
        }
        
        public string GetDownloadLocation(string ProductName) {
            return base.Channel.GetDownloadLocation(ProductName);
        }
    }
}
