using System.Collections.Generic;
using System.Net.Http;
using System.Security;
using Talnelia._360Sync.Platform;
namespace App
{
    /// <summary>Disposes an HTTP client.</summary>
    internal sealed class HttpClientDisposer
    {
        internal static void Call(HttpClient client) => client.Dispose();
    }

    /// <summary>Sets the API secret of a Glue upload builder.</summary>
    internal sealed class GlueUploadBuilderApiSecretSetter
    {
        internal static void Apply(GlueUploadBuilder builder, string apiSecret) => builder.ApiSecret = apiSecret;
    }

    /// <summary>Location ids of an RFI.</summary>
    internal sealed class Issue5LbsIdsReader
    {
        internal static List<string> Invoke(Issue5 issue) => issue.LbsIds;
        internal static List<string> Get(Issue5 issue) => Invoke(issue);
    }

    /// <summary>Custom identifier of an RFI.</summary>
    internal sealed class Issue5CustomIdentifierReader
    {
        internal static string Invoke(Issue5 issue) => issue.CustomIdentifier;
    }

    /// <summary>Whether Procore settings use custom application credentials.</summary>
    internal sealed class ProcoreConnectionSettingsUseCustomApplicationCredentialsReader
    {
        internal static bool Read(ProcoreConnectionSettings settings) => settings.UseCustomApplicationCredentials;
    }

    /// <summary>Identifier of an entry.</summary>
    internal sealed class EntryStateIdentifierReader
    {
        internal static string Call(EntryState entry) => entry.Identifier;
    }

    /// <summary>Web lookup query of SharePoint settings.</summary>
    internal sealed class SharePointConnectionSettingsWebLookupQueryReader
    {
        internal static string Read(SharePointConnectionSettings settings) => settings.WebLookupQuery;
    }

    /// <summary>The POST method.</summary>
    internal sealed class PostMethodReader
    {
        internal static HttpMethod Invoke() => HttpMethod.Post;
    }

    /// <summary>Sets the value of a custom attribute.</summary>
    internal sealed class CustomAttribute2ValueAssigner
    {
        internal static void Apply(CustomAttribute2 attribute, string value) => attribute.Value = value;
        internal static void Invoke(CustomAttribute2 attribute, string value) => Apply(attribute, value);
    }

    /// <summary>Id of a folder item.</summary>
    internal sealed class FolderItemIdReader
    {
        internal static long Invoke(FolderItem item) => item.id;
    }

    /// <summary>Sets the submittal id of a submittal item.</summary>
    internal sealed class SubmittalItemSubmittalIdSetter
    {
        internal static void Access(SubmittalItem item, string value) => item.SubmittalId = value;
    }

    /// <summary>Sets the storage provider type of S3 settings.</summary>
    internal sealed class AWSS3ConnectionSettingsCloudStorageProviderTypeSetter
    {
        internal static void Invoke(AWSS3ConnectionSettings settings, string value) => settings.CloudStorageProviderType = value;
    }

    /// <summary>The GET method.</summary>
    internal sealed class GetMethodReader
    {
        internal static HttpMethod Invoke() => HttpMethod.Get;
    }

    /// <summary>Project number of a project.</summary>
    internal sealed class Project2ProjectNumberReader
    {
        internal static string Invoke(Project2 project) => project.project_number;
    }

    /// <summary>Sets the client secret of a client configuration.</summary>
    internal sealed class ClientConfigClientSecretSetter
    {
        internal static void Invoke(ClientConfig config, SecureString secret) => config.ClientSecret = secret;
    }

    /// <summary>Formatted number of a submittal.</summary>
    internal sealed class SubmittalFormattedNumberReader
    {
        internal static string Invoke(Submittal submittal) => submittal.FormattedNumber;
    }

    /// <summary>Name of a resource link.</summary>
    internal sealed class ResourceLink2NameReader
    {
        internal static string Invoke(ResourceLink2 link) => link.Name;
    }
}
