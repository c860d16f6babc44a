/*
 * Fetches document information and builds a client for the document service. GetDocumentInfo takes
 * the retrieval type from a FeatureFlags entry and passes it to an overload. CreateClient builds a
 * basic HTTP binding whose security mode, message encoding, size limits, transfer mode and
 * timeouts all come from FeatureFlags entries, then points the client at an address built around
 * the configured server location.
 */
using System;
using System.ServiceModel;
using RalnoTo.DocumentService;

namespace App {
    internal sealed partial class DocumentRetriever {
        public DocumentRetriever() { }
    	
    	internal static DocumentInfo GetDocumentInfo(string documentKey, System.Guid containerId)
    	{
    		return GetDocumentInfo(documentKey, containerId, (RetrievalType)(FeatureFlags.Get(73680)));
    		
    	}
    	
    	static DocumentClient CreateClient()
    	{
    		
    		var o = BindingCreator.Invoke((BasicHttpSecurityMode)(FeatureFlags.Get(73708)));
    		
    		MessageEncodingSetter.Apply(o, (WSMessageEncoding)(FeatureFlags.Get(73712)));
    		
    		BasicHttpBindingMaxBufferPoolSizeSetter.Apply(o, FeatureFlags.Get(73716));
    		
    		BindingLimitSetter.Apply(o, FeatureFlags.Get(73720));
    		
    		// Reads back the limit set just above, so that setter must run first; otherwise the
    		// received-message size takes whatever value the binding held before.
    		BasicHttpBindingMaxReceivedMessageSizeSetter.Apply(o, BindingLimitGetter.Apply(o));
    		
    		BindingOptionSetter.Apply(o, InstanceHolder04311.Invoke());
    		
    		BasicHttpBindingTransferModeSetter.Apply(o, (TransferMode)FeatureFlags.Get(73724));
    		
    		// The three values are hours, minutes and seconds, as the TimeSpan constructor orders
    		// them; the same holds for the three timeouts below.
    		BindingCloseTimeoutSetter.Apply(o, new System.TimeSpan(FeatureFlags.Get(73728), FeatureFlags.Get(73732), FeatureFlags.Get(73736)));
    		
    		BindingOpenTimeoutSetter.Apply(o, new System.TimeSpan(FeatureFlags.Get(73740), FeatureFlags.Get(73744), FeatureFlags.Get(73748)));
    		
    		BindingReceiveTimeoutSetter.Apply(o, new System.TimeSpan(FeatureFlags.Get(73752), FeatureFlags.Get(73756), FeatureFlags.Get(73760)));
    		
    		TimeoutSetter.Apply(o, new System.TimeSpan(FeatureFlags.Get(73764), FeatureFlags.Get(73768), FeatureFlags.Get(73772)));
    		
    		var address = EndpointAddressFactory.Invoke(ThreeStringConcatenator.Invoke(StringTable2.Get(134368), ViewpointServerLocationReader.Apply(SettingsProvider.Invoke()), StringTable2.Get(285421)));
    		
    		return DocumentClientFactory.Invoke(o, address);
    		
    	}
    }
}
