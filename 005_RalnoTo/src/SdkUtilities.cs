/*
 * Builds WCF client proxies for a family of hosted SOAP services, each reached either through a
 * named endpoint in the application's client configuration or through a binding and address
 * assembled in code. A settings flag chooses between the two paths, and the static HTTPS flag
 * picks both the endpoint-name suffix and whether transport security is switched on. In the code
 * path, each factory joins BaseURI with a folder and a service file name, configures a
 * BasicHttpBinding, and lets AutoDetectProxy adjust the binding's proxy settings before the client
 * is constructed. The static fields are shared by every factory, so changes to BaseURI or
 * UseHTTPSForServices affect all proxies created afterwards.
 */
using System;
using System.Text;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Configuration;
using System.Xml;

namespace RalnoTo
{
    /// <summary>
    /// The Service Helper class used for basic http endpoint configuration.
    /// </summary>
    public class SdkUtilities
    {
        /// <summary>
        /// Folder prefix joined to BaseURI for every service except the token service; the trailing
        /// slash keeps the service file name as a child segment.
        /// </summary>
        private const string _serviceAPIFolder = "API/";
        /// <summary>
        /// Folder prefix used only by GetSTSProxy, so the token service resolves to a different
        /// path than the API services.
        /// </summary>
        private const string _serviceSTSFolder = "STS/";

        /// <summary>
        /// Cached default base address, built on the first BaseURI read when no BaseURI setting
        /// exists, or stored by the BaseURI setter.
        /// </summary>
        private static Uri _baseURI = null;
        /// <summary>
        /// Shared HTTPS switch read by every factory; it also fixes the scheme of the cached
        /// default address the first time that default is built.
        /// </summary>
        private static bool _useHTTPSForServices = true;

        /// <summary>
        /// Chooses between config-file endpoints and code-built bindings; every factory reads it
        /// again on each call, so a change takes effect on the next proxy created.
        /// </summary>
        static bool UseEndpointsFromConfigFile
        {
            get
            {
                // A missing key gives null, which Convert.ToBoolean turns into false, so the
                // code-built path is the default; "true" or "True" selects config endpoints, and
                // any non-boolean text throws FormatException.
                return Convert.ToBoolean(ConfigurationManager.AppSettings["UseEndpointsFromConfigFile"]);
            }
            set
            {
                // Stores the flag as "True" or "False" under the same key the getter reads, so the
                // getter parses it back unchanged.
                ConfigurationManager.AppSettings.Set("UseEndpointsFromConfigFile", value.ToString());
            }
        }

        /// <summary>
        /// Root address that every code-built endpoint is combined with; a non-empty BaseURI app
        /// setting always wins over the cached field.
        /// </summary>
        public static Uri BaseURI
        {
            get
            {
                // Read on every access rather than cached, so a value stored by the setter or
                // present in configuration is picked up immediately.
                string baseURI = ConfigurationManager.AppSettings["BaseURI"];

                // Only when no setting is present does the cached field or the hard-coded default
                // come into play.
                if (String.IsNullOrEmpty(baseURI))
                {
                    // The default is built once; if UseHTTPSForServices is changed after this
                    // point, the cached scheme stays as it was.
                    if (_baseURI == null)
                    {
                        if (_useHTTPSForServices)
                            _baseURI = new Uri("https://api.service.example");
                        else
                            _baseURI = new Uri("http://api.service.example");

                        return _baseURI;
                    }
                    else
                        return _baseURI;                        
                }
                else
                    return new Uri(baseURI);
            }
            // Writes both the setting and the field, so the getter returns a new Uri parsed from
            // this same value on later reads.
            set
            {
                // Relies on value.ToString(); a null value would throw here before the field is
                // updated.
                ConfigurationManager.AppSettings.Set("BaseURI", value.ToString());
                _baseURI = value;
            }
        }

        /// <summary>
        /// Plain accessor over the shared flag; it changes endpoint names, transport security and,
        /// if no default was cached yet, the default scheme.
        /// </summary>
        public static bool UseHTTPSForServices
        {
            get { return _useHTTPSForServices; }
            set { _useHTTPSForServices = value; }
        }

        /// <summary>
        /// The shared client, replaced with a new one from create when its channel has faulted.
        /// </summary>
        internal static T Renewed<T>(ref T client, Func<T> create) where T : ICommunicationObject
        {
            // A faulted channel can no longer be used, so only in that state is the instance
            // replaced; any other state returns the same client untouched.
            if (client.State == CommunicationState.Faulted)
            {
                // Abort tears the channel down without the graceful close handshake that a faulted
                // channel cannot complete.
                client.Abort();
                // Assigning through the ref parameter updates the caller's shared variable, so
                // later callers see the new client instead of the faulted one.
                client = create();
            }
            return client;
        }

        /// <summary>
        /// Config path: the client is constructed from a named endpoint such as
        /// CustomFieldBasicHttps, which must exist in client configuration. Code path: a default
        /// binding from GetBinding and an address under the API folder.
        /// </summary>
        public static CustomFieldService.CustomFieldClient GetCustomFieldProxy()
        {
            if (UseEndpointsFromConfigFile)
            {
                String endpointNameS = _useHTTPSForServices ? "CustomFieldBasicHttps" : "CustomFieldBasicHttp";
                return new CustomFieldService.CustomFieldClient(endpointNameS);
            }
            else
            {
                String serviceRelativePath = _serviceAPIFolder + "CustomField.svc";
                UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));
                // GetBinding already applies the same transport settings when HTTPS is on, so the
                // block below leaves the binding as it was.
                BasicHttpBinding httpBinding = GetBinding();
                EndpointAddress customFieldEndpoint = new EndpointAddress(endpointHttpUri.ToString());
                if (_useHTTPSForServices)
                {
                    // Transport mode means TLS on the HTTP connection with no client credential
                    // sent at that layer.
                    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
                    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;                    
                }
                // The binding is passed by reference and changed in place; this must happen before
                // the client is constructed, because the client takes its settings from the
                // binding at that moment.
                AutoDetectProxy(ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

                return new CustomFieldService.CustomFieldClient(httpBinding, customFieldEndpoint);
            }
        }

        /// <summary>
        /// Same two paths as GetCustomFieldProxy, with endpoint names EnterpriseBasicHttps or
        /// EnterpriseBasicHttp and the address API/Enterprise.svc under BaseURI.
        /// </summary>
        public static EnterpriseService.EnterpriseClient GetEnterpriseProxy()
        {
            if (UseEndpointsFromConfigFile)
            {
                String endpointNameS = _useHTTPSForServices ? "EnterpriseBasicHttps" : "EnterpriseBasicHttp";

                return new EnterpriseService.EnterpriseClient(endpointNameS);
            }
            else
            {
                String serviceRelativePath = _serviceAPIFolder + "Enterprise.svc";
                UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));
                BasicHttpBinding httpBinding = GetBinding();
                EndpointAddress enterpriseEndpoint = new EndpointAddress(endpointHttpUri.ToString());
                if (_useHTTPSForServices)
                {
                    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
                    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
                }
                AutoDetectProxy(ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

                return new EnterpriseService.EnterpriseClient(httpBinding, enterpriseEndpoint);
            }
        }

        /// <summary>
        /// Uses a streaming MTOM binding instead of GetBinding, so large binary payloads in
        /// messages can be sent without buffering the whole message.
        /// </summary>
        public static PersonalFileService.PersonalFileClient GetPersonalFileProxy()
        {
            if (UseEndpointsFromConfigFile)
            {
                String endpointNameS = _useHTTPSForServices ? "PersonalFileBasicHttps" : "PersonalFileBasicHttp";

                return new PersonalFileService.PersonalFileClient(endpointNameS);
            }
            else
            {
                String serviceRelativePath = _serviceAPIFolder + "PersonalFile.svc";
                UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));

                // MTOM sends binary content as separate MIME parts rather than base64 text inside
                // the XML body.
                BasicHttpBinding httpBinding = new BasicHttpBinding { MessageEncoding = WSMessageEncoding.Mtom };
                httpBinding.TransferMode = TransferMode.Streamed;
                // TimeSpan(1, 0, 0) is one hour for both send and receive, allowing long transfers
                // to finish.
                httpBinding.SendTimeout = new TimeSpan(1, 0, 0);
                httpBinding.ReceiveTimeout = new TimeSpan(1, 0, 0);
                // 1073741824 bytes is 2^30; a larger incoming message is rejected by the channel.
                httpBinding.MaxReceivedMessageSize = 1073741824; //1GB

                if (_useHTTPSForServices)
                {
                    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
                    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
                }
                // Proxy detection runs on the fully configured binding so that any proxy
                // credential type is set on the same Security.Transport object as the mode above.
                AutoDetectProxy(ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

                EndpointAddress analyticsEndpoint = new EndpointAddress(endpointHttpUri.ToString());

                return new PersonalFileService.PersonalFileClient(httpBinding, analyticsEndpoint);
            }
        }

        /// <summary>
        /// Default-binding client for Site.svc; on the config path the endpoint name depends only
        /// on the HTTPS flag.
        /// </summary>
        public static SiteService.SiteClient GetSiteProxy()
        {
            if (UseEndpointsFromConfigFile)
            {
                String endpointNameS = _useHTTPSForServices ? "SiteBasicHttps" : "SiteBasicHttp";
                return new SiteService.SiteClient(endpointNameS);
            }
            else
            {
                String serviceRelativePath = _serviceAPIFolder + "Site.svc";
                UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));
                BasicHttpBinding httpBinding = GetBinding();
                EndpointAddress siteEndpoint = new EndpointAddress(endpointHttpUri.ToString());
                if (_useHTTPSForServices)
                {
                    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
                    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
}
                    // Called after the address is created but before the client is, since only the
                    // binding, not the address, is changed by proxy detection.
                    AutoDetectProxy
                    (ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

            return new SiteService.SiteClient (httpBinding, siteEndpoint);
            }
        }


/// <summary>
/// Streamed binding like the file services but with Text encoding, so binary content travels inside
/// the XML body rather than as MTOM parts.
/// </summary>
public static MediaFileService.MediaFileClient GetMediaFileProxy ()
{
if (UseEndpointsFromConfigFile)
{
    String endpointNameS = _useHTTPSForServices ? "MediaFileBasicHttps" : "MediaFileBasicHttp";

    return new MediaFileService.MediaFileClient(endpointNameS);
}
else
{
String serviceRelativePath = _serviceAPIFolder + "MediaFile.svc";
UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));

                // Text encoding here differs from the MTOM services; the server endpoint must use
                // the matching encoding or messages will not be understood.
                BasicHttpBinding httpBinding = new BasicHttpBinding
                { MessageEncoding = WSMessageEncoding.Text };
httpBinding.TransferMode = TransferMode.Streamed;
httpBinding.SendTimeout = new TimeSpan(1, 0, 0);
httpBinding.ReceiveTimeout = new TimeSpan(1, 0, 0);
// Same 2^30-byte receive limit and one-hour timeouts as the MTOM streaming clients.
httpBinding.MaxReceivedMessageSize = 1073741824; //1GB

if (_useHTTPSForServices)
                {
                    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
                    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
                }
                AutoDetectProxy(ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

EndpointAddress analyticsEndpoint = new EndpointAddress(endpointHttpUri.ToString());

return new MediaFileService.MediaFileClient(httpBinding, analyticsEndpoint);
            }
        }

/// <summary>
/// Built like GetMediaFileProxy: streamed, Text-encoded, one-hour timeouts and a 2^30-byte receive
/// limit, pointed at API/ProductVersions.svc.
/// </summary>
public static ProductVersionService.ProductVersionsClient GetProductVersionsProxy ()
{
    if (UseEndpointsFromConfigFile)
    {
        String endpointNameS = _useHTTPSForServices ? "ProductVersionsBasicHttps" : "ProductVersionsBasicHttp";

        return new ProductVersionService.ProductVersionsClient(endpointNameS);
    }
    else
    {
        String serviceRelativePath = _serviceAPIFolder + "ProductVersions.svc";
        UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));

        BasicHttpBinding httpBinding = new BasicHttpBinding
        { MessageEncoding = WSMessageEncoding.Text };
        httpBinding.TransferMode = TransferMode.Streamed;
        httpBinding.SendTimeout = new TimeSpan(1, 0, 0);
        httpBinding.ReceiveTimeout = new TimeSpan(1, 0, 0);
        httpBinding.MaxReceivedMessageSize = 1073741824; //1GB

        if (_useHTTPSForServices)
        {
            httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
            httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
        }
        AutoDetectProxy(ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

        EndpointAddress analyticsEndpoint = new EndpointAddress(endpointHttpUri.ToString());

        return new ProductVersionService.ProductVersionsClient(httpBinding, analyticsEndpoint);
    }
}

/// <summary>
/// Streamed MTOM client with the same one-hour timeouts and receive limit as GetPersonalFileProxy,
/// aimed at API/UnregisteredDocument.svc.
/// </summary>
public static UnregisteredDocumentService.UnregisteredDocumentClient GetUnregisteredDocumentProxy()
{
    if (UseEndpointsFromConfigFile)
    {
        String endpointNameS = _useHTTPSForServices ? "UnregisteredDocumentBasicHttps" : "UnregisteredDocumentBasicHttp";
        return new UnregisteredDocumentService.UnregisteredDocumentClient(endpointNameS);
    }
    else
    {
        String serviceRelativePath = _serviceAPIFolder + "UnregisteredDocument.svc";
        UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));

        BasicHttpBinding httpBinding = new BasicHttpBinding { MessageEncoding = WSMessageEncoding.Mtom };
        httpBinding.TransferMode = TransferMode.Streamed;
        httpBinding.SendTimeout = new TimeSpan(1, 0, 0);
        httpBinding.ReceiveTimeout = new TimeSpan(1, 0, 0);
        httpBinding.MaxReceivedMessageSize = 1073741824; //1GB

        if (_useHTTPSForServices)
        {
            httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
            httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
        }
        AutoDetectProxy(ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

        EndpointAddress analyticsEndpoint = new EndpointAddress(endpointHttpUri.ToString());

        return new UnregisteredDocumentService.UnregisteredDocumentClient(httpBinding, analyticsEndpoint);
    }
}


/// <summary>
/// Streamed MTOM client for API/Document.svc; the config path instead uses DocumentBasicHttps or
/// DocumentBasicHttp.
/// </summary>
public static DocumentService.DocumentClient GetDocumentProxy()
{
    if (UseEndpointsFromConfigFile)
    {
        String endpointNameS = _useHTTPSForServices ? "DocumentBasicHttps" : "DocumentBasicHttp";
        return new DocumentService.DocumentClient(endpointNameS);
    }
    else
    {
        String serviceRelativePath = _serviceAPIFolder + "Document.svc";
        UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));

        BasicHttpBinding httpBinding = new BasicHttpBinding { MessageEncoding = WSMessageEncoding.Mtom };
        httpBinding.TransferMode = TransferMode.Streamed;
        httpBinding.SendTimeout = new TimeSpan(1, 0, 0);
        httpBinding.ReceiveTimeout = new TimeSpan(1, 0, 0);
        httpBinding.MaxReceivedMessageSize = 1073741824; //1GB

        if (_useHTTPSForServices)
        {
            httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
            httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
        }
        AutoDetectProxy(ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

        EndpointAddress analyticsEndpoint = new EndpointAddress(endpointHttpUri.ToString());

        return new DocumentService.DocumentClient(httpBinding, analyticsEndpoint);
    }
}

/// <summary>
/// Streamed MTOM client for API/Revision.svc with the same limits as the other file-transfer
/// factories.
/// </summary>
public static RevisionService.RevisionClient GetRevisionProxy()
{
            if (UseEndpointsFromConfigFile)
            {
                String endpointNameS = _useHTTPSForServices ? "RevisionBasicHttps" : "RevisionBasicHttp";
                return new RevisionService.RevisionClient(endpointNameS);
            }
            else
            {
                String serviceRelativePath = _serviceAPIFolder + "Revision.svc";
                UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));

                BasicHttpBinding httpBinding = new BasicHttpBinding { MessageEncoding = WSMessageEncoding.Mtom };
                httpBinding.TransferMode = TransferMode.Streamed;
                httpBinding.SendTimeout = new TimeSpan(1, 0, 0);
                httpBinding.ReceiveTimeout = new TimeSpan(1, 0, 0);
                httpBinding.MaxReceivedMessageSize = 1073741824; //1GB

                if (_useHTTPSForServices)
                {
                    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
                    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
                }
                AutoDetectProxy(ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

                EndpointAddress analyticsEndpoint = new EndpointAddress(endpointHttpUri.ToString());

                return new RevisionService.RevisionClient(httpBinding, analyticsEndpoint);
            }
        }

/// <summary>
/// Default-binding client for API/DocumentContainer.svc, assembled the same way as GetSiteProxy.
/// </summary>
public static DocumentContainerService.DocumentContainerClient GetDocumentContainerProxy()
{
if (UseEndpointsFromConfigFile)
{
    String endpointNameS = _useHTTPSForServices ? "DocumentContainerBasicHttps" : "DocumentContainerBasicHttp";
    return new DocumentContainerService.DocumentContainerClient(endpointNameS);
}
else
{
String serviceRelativePath = _serviceAPIFolder + "DocumentContainer.svc";
UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));
BasicHttpBinding httpBinding = GetBinding();
EndpointAddress siteEndpoint = new EndpointAddress(endpointHttpUri.ToString());
if (_useHTTPSForServices)
{
    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
}
                    AutoDetectProxy
                    (ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

return new DocumentContainerService.DocumentContainerClient (httpBinding, siteEndpoint);
            }
        }

/// <summary>
/// Default-binding client for API/TaskContainer.svc; only the service file name and endpoint names
/// differ from GetSiteProxy.
/// </summary>
public static TaskContainerService.TaskContainerClient GetTaskContainerProxy()
{
if (UseEndpointsFromConfigFile)
{
    String endpointNameS = _useHTTPSForServices ? "TaskContainerBasicHttps" : "TaskContainerBasicHttp";
    return new TaskContainerService.TaskContainerClient(endpointNameS);
}
else
{
String serviceRelativePath = _serviceAPIFolder + "TaskContainer.svc";
UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));
BasicHttpBinding httpBinding = GetBinding();
EndpointAddress siteEndpoint = new EndpointAddress(endpointHttpUri.ToString());
if (_useHTTPSForServices)
{
    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
}
                    AutoDetectProxy
                    (ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

return new TaskContainerService.TaskContainerClient (httpBinding, siteEndpoint);
            }
        }

/// <summary>
/// Default-binding client for API/Discussion.svc.
/// </summary>
public static DiscussionService.DiscussionClient GetDiscussionProxy()
{
if (UseEndpointsFromConfigFile)
{
    String endpointNameS = _useHTTPSForServices ? "DiscussionBasicHttps" : "DiscussionBasicHttp";
    return new DiscussionService.DiscussionClient(endpointNameS);
}
else
{
String serviceRelativePath = _serviceAPIFolder + "Discussion.svc";
UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));
BasicHttpBinding httpBinding = GetBinding();
EndpointAddress siteEndpoint = new EndpointAddress(endpointHttpUri.ToString());
if (_useHTTPSForServices)
{
    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
}
                    AutoDetectProxy
                    (ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

return new DiscussionService.DiscussionClient (httpBinding, siteEndpoint);
            }
        }

/// <summary>
/// Default-binding client for API/DiscussionContainer.svc.
/// </summary>
public static DiscussionContainerService.DiscussionContainerClient GetDiscussionContainerProxy()
{
if (UseEndpointsFromConfigFile)
{
    String endpointNameS = _useHTTPSForServices ? "DiscussionContainerBasicHttps" : "DiscussionContainerBasicHttp";
    return new DiscussionContainerService.DiscussionContainerClient(endpointNameS);
}
else
{
String serviceRelativePath = _serviceAPIFolder + "DiscussionContainer.svc";
UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));
BasicHttpBinding httpBinding = GetBinding();
EndpointAddress siteEndpoint = new EndpointAddress(endpointHttpUri.ToString());
if (_useHTTPSForServices)
{
    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
}
                    AutoDetectProxy
                    (ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

return new DiscussionContainerService.DiscussionContainerClient (httpBinding, siteEndpoint);
            }
        }

/// <summary>
/// Default-binding client for API/DiscussionPost.svc.
/// </summary>
public static DiscussionPostService.DiscussionPostClient GetDiscussionPostProxy()
{
if (UseEndpointsFromConfigFile)
{
    String endpointNameS = _useHTTPSForServices ? "DiscussionPostBasicHttps" : "DiscussionPostBasicHttp";
    return new DiscussionPostService.DiscussionPostClient(endpointNameS);
}
else
{
String serviceRelativePath = _serviceAPIFolder + "DiscussionPost.svc";
UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));
BasicHttpBinding httpBinding = GetBinding();
EndpointAddress siteEndpoint = new EndpointAddress(endpointHttpUri.ToString());
if (_useHTTPSForServices)
{
    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
}
                    AutoDetectProxy
                    (ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

return new DiscussionPostService.DiscussionPostClient (httpBinding, siteEndpoint);
            }
        }

/// <summary>
/// Default-binding client for API/Workflow.svc.
/// </summary>
public static WorkflowService.WorkflowClient GetWorkflowProxy()
{
if (UseEndpointsFromConfigFile)
{
    String endpointNameS = _useHTTPSForServices ? "WorkflowBasicHttps" : "WorkflowBasicHttp";
    return new WorkflowService.WorkflowClient(endpointNameS);
}
else
{
String serviceRelativePath = _serviceAPIFolder + "Workflow.svc";
UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));
BasicHttpBinding httpBinding = GetBinding();
EndpointAddress workflowEndpoint = new EndpointAddress(endpointHttpUri.ToString());
if (_useHTTPSForServices)
{
    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
}
                    AutoDetectProxy
                    (ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

return new WorkflowService.WorkflowClient (httpBinding, workflowEndpoint);
            }
        }

/// <summary>
/// Default-binding client for API/Keyword.svc, built like GetCustomFieldProxy.
/// </summary>
public static KeywordService.KeywordClient GetKeywordProxy()
{
 if (UseEndpointsFromConfigFile)
            {
                String endpointNameS = _useHTTPSForServices ? "KeywordBasicHttps" : "KeywordBasicHttp";
                return new KeywordService.KeywordClient(endpointNameS);
            }
            else
            {
                String serviceRelativePath = _serviceAPIFolder + "Keyword.svc";
                UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));
                BasicHttpBinding httpBinding = GetBinding();
                EndpointAddress analyticsEndpoint = new EndpointAddress(endpointHttpUri.ToString());
                if (_useHTTPSForServices)
                {
                    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
                    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;                    
}
                    AutoDetectProxy
                    (ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

                return new KeywordService.KeywordClient (httpBinding, analyticsEndpoint);
            }
        }

/// <summary>
/// Default-binding client for API/Project.svc.
/// </summary>
public static ProjectService.ProjectClient GetProjectProxy()
{
if (UseEndpointsFromConfigFile)
{
    String endpointNameS = _useHTTPSForServices ? "ProjectBasicHttps" : "ProjectBasicHttp";
    return new ProjectService.ProjectClient(endpointNameS);
}
else
{
String serviceRelativePath = _serviceAPIFolder + "Project.svc";
UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));
BasicHttpBinding httpBinding = GetBinding();
EndpointAddress projectEndpoint = new EndpointAddress(endpointHttpUri.ToString());
if (_useHTTPSForServices)
{
    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
}
                    AutoDetectProxy
                    (ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

return new ProjectService.ProjectClient (httpBinding, projectEndpoint);
            }
        }

/// <summary>
/// Buffered client with the largest possible message limits, plus a larger object-graph limit on
/// every operation, for responses that can hold very many items.
/// </summary>
public static QueryListService.QueryListClient GetQueryListProxy ()
{
if (UseEndpointsFromConfigFile)
{
    String endpointNameS = _useHTTPSForServices ? "QueryListBasicHttps" : "QueryListBasicHttp";
    return new QueryListService.QueryListClient(endpointNameS);
}
else
{
String serviceRelativePath = _serviceAPIFolder + "QueryList.svc";
UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));
BasicHttpBinding httpBinding = new BasicHttpBinding { MaxBufferSize = Int32.MaxValue, MaxReceivedMessageSize = 2147483647 };
if (_useHTTPSForServices)
{
    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
}
EndpointAddress queryListEndpoint = new EndpointAddress(endpointHttpUri.ToString());
// Proxy detection runs before the client is constructed so the client picks up the adjusted
// binding.
AutoDetectProxy(ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);
QueryListService.QueryListClient client = new QueryListService.QueryListClient(httpBinding, queryListEndpoint);
// Raising the serializer limit has to be done on the client's contract description before its
// channel opens, which is why the client is created first and returned afterwards.
foreach (OperationDescription op in client.ChannelFactory.Endpoint.Contract.Operations)
{
    // Operations without a data-contract serializer behavior return null and are skipped, leaving
    // their limits unchanged.
    DataContractSerializerOperationBehavior dataContractBehavior = op.Behaviors.Find<DataContractSerializerOperationBehavior>();
    if (dataContractBehavior != null)
    {
        dataContractBehavior.MaxItemsInObjectGraph = Int32.MaxValue;
    }
}
return client;
            }
        }

/// <summary>
/// Default-binding client for API/Status.svc.
/// </summary>
public static StatusService.StatusClient GetStatusProxy ()
{
if (UseEndpointsFromConfigFile)
{
    String endpointNameS = _useHTTPSForServices ? "StatusBasicHttps" : "StatusBasicHttp";
    return new StatusService.StatusClient(endpointNameS);
}
else
{
String serviceRelativePath = _serviceAPIFolder + "Status.svc";
UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));
BasicHttpBinding httpBinding = GetBinding();
EndpointAddress statusEndpoint = new EndpointAddress(endpointHttpUri.ToString());
if (_useHTTPSForServices)
{
    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
}
                    AutoDetectProxy
                    (ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

return new StatusService.StatusClient (httpBinding, statusEndpoint);
            }
        }

public static STSService.STScontractClient GetSTSProxy ()
{
if (UseEndpointsFromConfigFile)
{
    String endpointNameS = _useHTTPSForServices ? "STSBasicHttps" : "STSBasicHttp";
    return new STSService.STScontractClient(endpointNameS);
}
else
{
String serviceRelativePath = _serviceSTSFolder + "STS.svc";
UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));
BasicHttpBinding httpBinding = GetBinding();
EndpointAddress stsEndpoint = new EndpointAddress(endpointHttpUri.ToString());
if (_useHTTPSForServices)
{
    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
}
                    AutoDetectProxy
                    (ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

return new STSService.STScontractClient (httpBinding, stsEndpoint);
            }
        }

        /// <summary>
        /// Default binding shared by most factories: buffered and text-encoded with library
        /// defaults, plus transport security with no client credential when HTTPS is on.
        /// </summary>
        private static BasicHttpBinding GetBinding()
        {
            BasicHttpBinding httpBinding = new BasicHttpBinding();
            // The HTTPS flag is read at call time, so each binding reflects the flag's value when
            // its proxy is created.
            if (_useHTTPSForServices)
            {
                httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
                httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;                    
}
                    return httpBinding;
        }

/// <summary>
/// Default-binding client for API/TaskPost.svc.
/// </summary>
public static TaskPostService.TaskPostClient GetTaskPostProxy()
{
if (UseEndpointsFromConfigFile)
{
    String endpointNameS = _useHTTPSForServices ? "TaskPostBasicHttps" : "TaskPostBasicHttp";
    return new TaskPostService.TaskPostClient(endpointNameS);
}
else
{
String serviceRelativePath = _serviceAPIFolder + "TaskPost.svc";
UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));
BasicHttpBinding httpBinding = GetBinding();
EndpointAddress postEndpoint = new EndpointAddress(endpointHttpUri.ToString());
if (_useHTTPSForServices)
{
    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
}
                    AutoDetectProxy
                    (ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

return new TaskPostService.TaskPostClient (httpBinding, postEndpoint);
            }
        }

/// <summary>
/// Default-binding client for API/Issue.svc.
/// </summary>
public static IssueService.IssueClient GetIssueProxy()
{
if (UseEndpointsFromConfigFile)
{
    String endpointNameS = _useHTTPSForServices ? "IssueBasicHttps" : "IssueBasicHttp";
    return new IssueService.IssueClient(endpointNameS);
}
else
{
String serviceRelativePath = _serviceAPIFolder + "Issue.svc";
UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));
BasicHttpBinding httpBinding = GetBinding();
EndpointAddress issueEndpoint = new EndpointAddress(endpointHttpUri.ToString());
if (_useHTTPSForServices)
{
    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
}
                    AutoDetectProxy
                    (ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

return new IssueService.IssueClient (httpBinding, issueEndpoint);
            }
        }

/// <summary>
/// Default-binding client for API/Notification.svc.
/// </summary>
public static NotificationService.NotificationClient GetNotificationProxy()
{
if (UseEndpointsFromConfigFile)
{
    String endpointNameS = _useHTTPSForServices ? "NotificationBasicHttps" : "NotificationBasicHttp";
    return new NotificationService.NotificationClient(endpointNameS);
}
else
{
String serviceRelativePath = _serviceAPIFolder + "Notification.svc";
UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));
BasicHttpBinding httpBinding = GetBinding();
EndpointAddress notificationEndpoint = new EndpointAddress(endpointHttpUri.ToString());
if (_useHTTPSForServices)
{
    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
}
                    AutoDetectProxy
                    (ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

return new NotificationService.NotificationClient (httpBinding, notificationEndpoint);
            }
        }

/// <summary>
/// Default-binding client for API/CalendarItem.svc.
/// </summary>
public static CalendarItemService.CalendarItemClient GetCalendarItemProxy()
{
if (UseEndpointsFromConfigFile)
{
    String endpointNameS = _useHTTPSForServices ? "CalendarItemBasicHttps" : "CalendarItemBasicHttp";
    return new CalendarItemService.CalendarItemClient(endpointNameS);
}
else
{
String serviceRelativePath = _serviceAPIFolder + "CalendarItem.svc";
UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));
BasicHttpBinding httpBinding = GetBinding();
EndpointAddress calendarItemEndpoint = new EndpointAddress(endpointHttpUri.ToString());
if (_useHTTPSForServices)
{
    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
}
                    AutoDetectProxy
                    (ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

return new CalendarItemService.CalendarItemClient (httpBinding, calendarItemEndpoint);
            }
        }

/// <summary>
/// Default-binding client for API/Task.svc.
/// </summary>
public static TaskService.TaskClient GetTaskProxy()
{
if (UseEndpointsFromConfigFile)
{
    String endpointNameS = _useHTTPSForServices ? "TaskBasicHttps" : "TaskBasicHttp";
    return new TaskService.TaskClient(endpointNameS);
}
else
{
String serviceRelativePath = _serviceAPIFolder + "Task.svc";
UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));
BasicHttpBinding httpBinding = GetBinding();
EndpointAddress postEndpoint = new EndpointAddress(endpointHttpUri.ToString());
if (_useHTTPSForServices)
{
    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
}
                    AutoDetectProxy
                    (ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

return new TaskService.TaskClient (httpBinding, postEndpoint);
            }
        }

/// <summary>
/// Streamed MTOM client for API/SimpleDocument.svc with one-hour timeouts and the 2^30-byte receive
/// limit.
/// </summary>
public static SimpleDocumentService.SimpleDocumentClient GetSimpleDocumentProxy()
{
if (UseEndpointsFromConfigFile)
{
    String endpointNameS = _useHTTPSForServices ? "SimpleDocumentBasicHttps" : "SimpleDocumentBasicHttp";
    return new SimpleDocumentService.SimpleDocumentClient(endpointNameS);
}
else
{
                    String serviceRelativePath = _serviceAPIFolder + "SimpleDocument.svc";
UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));

BasicHttpBinding httpBinding = new BasicHttpBinding { MessageEncoding = WSMessageEncoding.Mtom };
httpBinding.TransferMode = TransferMode.Streamed;
httpBinding.SendTimeout = new TimeSpan(1, 0, 0);
httpBinding.ReceiveTimeout = new TimeSpan(1, 0, 0);
httpBinding.MaxReceivedMessageSize = 1073741824; //1GB

if (_useHTTPSForServices)
{
    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
}
AutoDetectProxy(ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

EndpointAddress analyticsEndpoint = new EndpointAddress(endpointHttpUri.ToString());

return new SimpleDocumentService.SimpleDocumentClient(httpBinding, analyticsEndpoint);
            }
        }

/// <summary>
/// Default-binding client for API/User.svc.
/// </summary>
public static UserService.UserClient GetUserProxy()
{
if (UseEndpointsFromConfigFile)
{
    String endpointNameS = _useHTTPSForServices ? "UserBasicHttps" : "UserBasicHttp";
    return new UserService.UserClient(endpointNameS);
}
else
{
String serviceRelativePath = _serviceAPIFolder + "User.svc";
UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));
BasicHttpBinding httpBinding = GetBinding();
EndpointAddress userEndpoint = new EndpointAddress(endpointHttpUri.ToString());
if (_useHTTPSForServices)
{
    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
}
                    AutoDetectProxy
                    (ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

return new UserService.UserClient (httpBinding, userEndpoint);
            }
        }

/// <summary>
/// Default-binding client for API/PersonalContainer.svc.
/// </summary>
public static PersonalContainerService.PersonalContainerClient GetPersonalContainerProxy()
{
if (UseEndpointsFromConfigFile)
{
    String endpointNameS = _useHTTPSForServices ? "PersonalContainerBasicHttps" : "PersonalContainerBasicHttp";
    return new PersonalContainerService.PersonalContainerClient(endpointNameS);
}
else
{
String serviceRelativePath = _serviceAPIFolder + "PersonalContainer.svc";
UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));
BasicHttpBinding httpBinding = GetBinding();
EndpointAddress personalContainerEndpoint = new EndpointAddress(endpointHttpUri.ToString());
if (_useHTTPSForServices)
{
    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
}
                    AutoDetectProxy
                    (ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

return new PersonalContainerService.PersonalContainerClient (httpBinding, personalContainerEndpoint);
            }
        }


/// <summary>
/// Default-binding client for API/DynamicVirtualContainer.svc.
/// </summary>
public static DynamicVirtualContainerService.DynamicVirtualContainerClient GetDynamicVirtualContainerProxy()
{
if (UseEndpointsFromConfigFile)
{
    String endpointNameS = _useHTTPSForServices ? "DynamicVirtualContainerBasicHttps" : "DynamicVirtualContainerBasicHttp";
    return new DynamicVirtualContainerService.DynamicVirtualContainerClient(endpointNameS);
}
else
{
String serviceRelativePath = _serviceAPIFolder + "DynamicVirtualContainer.svc";
UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));
BasicHttpBinding httpBinding = GetBinding();
EndpointAddress postEndpoint = new EndpointAddress(endpointHttpUri.ToString());
if (_useHTTPSForServices)
{
    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
}
                    AutoDetectProxy
                    (ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

return new DynamicVirtualContainerService.DynamicVirtualContainerClient (httpBinding, postEndpoint);
            }
        }

/// <summary>
/// Default-binding client for API/StaticVirtualContainer.svc.
/// </summary>
public static StaticVirtualContainerService.StaticVirtualContainerClient GetStaticVirtualContainerProxy ()
{
if (UseEndpointsFromConfigFile)
{
    String endpointNameS = _useHTTPSForServices ? "StaticVirtualContainerBasicHttps" : "StaticVirtualContainerBasicHttp";
    return new StaticVirtualContainerService.StaticVirtualContainerClient(endpointNameS);
}
else
{
String serviceRelativePath = _serviceAPIFolder + "StaticVirtualContainer.svc";
UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));
BasicHttpBinding httpBinding = GetBinding();
EndpointAddress postEndpoint = new EndpointAddress(endpointHttpUri.ToString());
if (_useHTTPSForServices)
{
    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
}
                    AutoDetectProxy
                    (ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

return new StaticVirtualContainerService.StaticVirtualContainerClient (httpBinding, postEndpoint);
            }
        }

/// <summary>
/// Default-binding client for API/BatchPrint.svc.
/// </summary>
public static BatchPrintService.BatchPrintClient GetBatchPrintProxy()
{
if (UseEndpointsFromConfigFile)
{
    String endpointNameS = _useHTTPSForServices ? "BatchPrintBasicHttps" : "BatchPrintBasicHttp";
    return new BatchPrintService.BatchPrintClient(endpointNameS);
}
else
{
String serviceRelativePath = _serviceAPIFolder + "BatchPrint.svc";
UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));
BasicHttpBinding httpBinding = GetBinding();
EndpointAddress postEndpoint = new EndpointAddress(endpointHttpUri.ToString());
if (_useHTTPSForServices)
{
    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
}
                    AutoDetectProxy
                    (ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

return new BatchPrintService.BatchPrintClient (httpBinding, postEndpoint);
            }
        }

/// <summary>
/// Streamed MTOM client like the other file services, but with a separate buffer size and a larger
/// string-content quota for the XML reader.
/// </summary>
public static PublishedFileService.PublishedFileClient GetPublishedFileProxy ()
{
 if (UseEndpointsFromConfigFile)
            {
                String endpointNameS = _useHTTPSForServices ? "PublishedFileBasicHttps" : "PublishedFileBasicHttp";
                return new PublishedFileService.PublishedFileClient(endpointNameS);
            }
            else
            {
                String serviceRelativePath = _serviceAPIFolder + "PublishedFile.svc";
                UriBuilder endpointHttpUri = new UriBuilder(System.IO.Path.Combine(BaseURI.ToString(), serviceRelativePath));

                BasicHttpBinding httpBinding = new BasicHttpBinding { MessageEncoding = WSMessageEncoding.Mtom };
                httpBinding.TransferMode = TransferMode.Streamed;
                // TimeSpan(0, 60, 0) is sixty minutes, the same one hour used by the other
                // streaming factories.
                httpBinding.SendTimeout = new TimeSpan(0, 60, 0);
                httpBinding.ReceiveTimeout = new TimeSpan(0, 60, 0);
                httpBinding.MaxReceivedMessageSize = 1073741824; //1GB
                // In streamed mode this 200000-byte buffer limit is separate from the 2^30-byte
                // MaxReceivedMessageSize.
                httpBinding.MaxBufferSize = 200000;
                // 5242880 is 5 * 1024 * 1024 characters; assigning a new quotas object also sets
                // the binding's other reader limits to the defaults of a fresh
                // XmlDictionaryReaderQuotas.
                httpBinding.ReaderQuotas = new XmlDictionaryReaderQuotas {MaxStringContentLength = 5242880}; //5MB
                if (_useHTTPSForServices)
                {
                    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
                    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
                }
                AutoDetectProxy(ref httpBinding, endpointHttpUri.Uri.AbsoluteUri);

                EndpointAddress analyticsEndpoint = new EndpointAddress(endpointHttpUri.ToString());

                return new PublishedFileService.PublishedFileClient(httpBinding, analyticsEndpoint);
            }
        }

        #region AutoDetect Proxy

        /// <summary>
        /// Adjusts the binding's proxy settings in place. If a PAC location is found, the
        /// endpoint's own uri is resolved through it; otherwise the system proxy is checked against
        /// BaseURI.
        /// </summary>
        private static void AutoDetectProxy(ref BasicHttpBinding binding, string uri)
        {
            // The system-proxy check always uses the base address, not the service uri passed in,
            // so every service resolves the same way here.
            StringBuilder builder = new StringBuilder(BaseURI.ToString());
            IWebProxy googleProxy = WebRequest.GetSystemWebProxy();
            Uri siteUri = new Uri(builder.ToString());
            // GetProxy returns the destination itself when no proxy applies, so an unchanged
            // result means a direct connection.
            Uri proxyUri = googleProxy.GetProxy(siteUri);

            // A non-empty PAC location takes priority; the system-proxy result above is then not
            // consulted.
            string automaticConfigFileLocation = ProxyPACHelper.GetDefaultPacUri();
            if (!String.IsNullOrEmpty(automaticConfigFileLocation)) //there is a proxy configuration file defined on the system
            {
                ICredentials credentials = googleProxy.Credentials;
                // Here the full endpoint address is resolved, so a PAC script can route different
                // services differently.
                string ProxyUrl = ProxyPACHelper.GetProxyForUrlUsingPac(uri, automaticConfigFileLocation);

                // An empty result leaves the binding unchanged, keeping whatever proxy behavior it
                // already had.
                if (!String.IsNullOrEmpty(ProxyUrl))
                {
                    binding.UseDefaultWebProxy = false;
                    binding.ProxyAddress = new Uri("http://" + ProxyUrl);
                    // The explicit proxy is then authenticated with NTLM, which the transport
                    // security settings carry even when the mode is not Transport.
                    binding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.Ntlm;
                }
            }
            else
            {
                if (proxyUri != null && proxyUri.ToString() != string.Empty && proxyUri.ToString() != builder.ToString())
                {
                    binding.UseDefaultWebProxy = true;
                }
            }
        }
        #endregion
    }
}
