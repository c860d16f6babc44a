using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.ServiceModel;
using System.Threading.Tasks;
using Newtonsoft.Json;
using WelvaVia.Logging;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.WindowsSync;
namespace App
{
    /// <summary>Detail of an error response.</summary>
    internal sealed class ErrorResponseDetailReader
    {
        internal static string ReadMessage(ErrorResponse error) => error.Detail;
        internal static string GetMessage(ErrorResponse error) => error.Detail;
    }

    /// <summary>Sets the submittal title of a submittal item.</summary>
    internal sealed class SubmittalItemSubmittalTitleSetter
    {
        internal static void Access(SubmittalItem item, string title) => item.SubmittalTitle = title;
    }

    /// <summary>Reads HTTP content as a stream.</summary>
    internal sealed class ContentAsStreamReader
    {
        internal static Task<Stream> Invoke(HttpContent content) => content.ReadAsStreamAsync();
    }

    /// <summary>Sets the secret key of S3 settings.</summary>
    internal sealed class AWSS3ConnectionSettingsSecretKeySetter
    {
        internal static void Invoke(AWSS3ConnectionSettings settings, string secretKey) => settings.SecretKey = secretKey;
    }

    /// <summary>New endpoint address for a uri.</summary>
    internal sealed class EndpointAddressFactory
    {
        internal static EndpointAddress Invoke(string uri) => new EndpointAddress(uri);
    }

    /// <summary>Runs a check and returns its result.</summary>
    internal sealed class Sentinel038
    {
        internal static bool Invoke(Func<bool> check) => check();
        internal static bool Call(Func<bool> check) => check();
    }

    /// <summary>Refresh token of a token response.</summary>
    internal sealed class TokenResponse3RefreshTokenReader
    {
        internal static string Resolve(TokenResponse3 response) => response.RefreshToken;
        internal static string Invoke(TokenResponse3 response) => response.RefreshToken;
    }

    /// <summary>Sets the API secret of a Glue connection builder.</summary>
    internal sealed class GlueConnectionBuilderApiSecretSetter
    {
        internal static void Apply(GlueConnectionBuilder builder, string apiSecret) => builder.ApiSecret = apiSecret;
    }

    /// <summary>Custom fields of a Procore file.</summary>
    internal sealed class ProjectFileCustomFieldsReader
    {
        internal static object Invoke(ProjectFile file) => file.custom_fields;
    }

    /// <summary>New string content.</summary>
    internal sealed class StringContentFactory
    {
        internal static StringContent Call(string text) => new StringContent(text);
        internal static StringContent ToContent(string text) => new StringContent(text);
        internal static StringContent Create(string text) => new StringContent(text);
    }

    /// <summary>Request client of a Procore API client.</summary>
    internal sealed class ApiClient2ApiClientReader
    {
        internal static ApiClient3 Invoke(ApiClient2 client) => client.ApiClient;
        internal static ApiClient3 Call(ApiClient2 client) => client.ApiClient;
        internal static ApiClient3 Get(ApiClient2 client) => client.ApiClient;
        internal static ApiClient3 GetClient(ApiClient2 client) => client.ApiClient;
    }

    /// <summary>New empty string set.</summary>
    internal sealed class EmptyStringSetFactory
    {
        internal static HashSet<string> Get() => new HashSet<string>();
    }

    /// <summary>Sets the null-value handling of serializer settings.</summary>
    internal sealed class NullValueHandlingSetter
    {
        internal static void Invoke(JsonSerializerSettings settings, NullValueHandling value) => settings.NullValueHandling = value;
        internal static void SetNullValueHandling(JsonSerializerSettings settings, NullValueHandling value) => settings.NullValueHandling = value;
        internal static void Apply(JsonSerializerSettings settings, NullValueHandling value) => settings.NullValueHandling = value;
    }

    /// <summary>Writes an information message with one argument.</summary>
    internal sealed class InfoFormatWriter
    {
        internal static void Invoke(Logger logger, string format, object arg0) => logger.InfoFormat(format, arg0);
        internal static void Call(Logger logger, string format, object arg0) => logger.InfoFormat(format, arg0);
    }

    /// <summary>Subtypes of an issue type.</summary>
    internal sealed class IssueType2SubtypesReader
    {
        internal static List<IssueSubtype> Call(IssueType2 type) => type.Subtypes;
        internal static List<IssueSubtype> Invoke(IssueType2 type) => type.Subtypes;
    }

    /// <summary>Sets the id of a cached item.</summary>
    internal sealed class CachedItemIdSetter
    {
        internal static void Invoke(CachedItem item, string id) => item.Id = id;
    }

    /// <summary>Removes the list elements that match a predicate.</summary>
    internal sealed class ListMatchRemover
    {
        internal static int RemoveAll<T>(List<T> list, Predicate<T> match) => list.RemoveAll(match);
    }

    /// <summary>Project id of a drawings request.</summary>
    internal sealed class GetDrawingsInputProjectIdReader
    {
        internal static long Invoke(ProcoreBridge.GetDrawingsInput input) => input.ProjectId;
    }

    /// <summary>New empty typed-name map.</summary>
    internal sealed class TypedNameMapFactory
    {
        internal static Dictionary<TypedName, string> Call() => new Dictionary<TypedName, string>();
    }

    /// <summary>Sets the attachments of a submittal.</summary>
    internal sealed class Submittal2AttachmentsSetter
    {
        internal static void Access(Submittal2 submittal, List<SubmittalItem> attachments) => submittal.Attachments = attachments;
    }

    /// <summary>Sets the issue type id of an issue (the status has its own key).</summary>
    internal sealed class Issue2IssueTypeIdSetter
    {
        internal static void Apply(Issue2 issue, string issueTypeId) => issue.IssueTypeId = issueTypeId;
    }

    /// <summary>Length of a stream.</summary>
    internal sealed class StreamLengthReader
    {
        internal static long Invoke(Stream stream) => stream.Length;
        internal static long GetLength(Stream stream) => stream.Length;
    }

    /// <summary>Creation time of a cached item.</summary>
    internal sealed class CachedItemCreateTimeReader
    {
        internal static DateTime GetCreated(CachedItem item) => item.CreateTime;
    }

    /// <summary>Waits for all tasks to finish.</summary>
    internal sealed class AllTasksWaiter
    {
        internal static void Call(Task[] tasks) => Task.WaitAll(tasks);
    }

    /// <summary>Destination of a synced folder.</summary>
    internal sealed class FolderInfoDestinationReader
    {
        internal static IIntegrationSource Invoke(FileSync.FolderInfo folder) => folder.Destination;
        internal static IIntegrationSource GetHandler(FileSync.FolderInfo folder) => folder.Destination;
    }

    /// <summary>Location names of an RFI.</summary>
    internal sealed class Issue5LocationsReader
    {
        internal static List<string> Invoke(Issue5 issue) => issue.Locations;
    }

    /// <summary>Whether a list holds an item.</summary>
    internal sealed class ListMembershipChecker
    {
        internal static bool Contains<T>(List<T> list, T item) => list.Contains(item);
    }

    /// <summary>Id of a photo gallery folder node.</summary>
    internal sealed class FolderNode2IdReader
    {
        internal static string Access(FolderNode2 node) => node.Id;
    }

    /// <summary>Opens a url or file with the shell.</summary>
    internal sealed class ShellProcessStarter
    {
        internal static Process Call(string target) => Process.Start(target);
    }

    /// <summary>The application logger.</summary>
    internal sealed class AppLoggerSource
    {
        internal static Logger Get() => Program.AppLogger;
    }

    internal abstract partial class AttachmentHandlerBase
    {
        /// <summary>Cached submittal responses of a handler.</summary>
        internal sealed class SubmittalResponsesCacheReader
        {
            internal static List<AttributeOption> Invoke(AttachmentHandlerBase handler) => handler.SubmittalResponsesCache;
            internal static List<AttributeOption> Call(AttachmentHandlerBase handler) => handler.SubmittalResponsesCache;
        }

        /// <summary>Official RFI responses of a handler.</summary>
        internal sealed class RfiOfficialResponsesReader
        {
            internal static Dictionary<string, string> Invoke(AttachmentHandlerBase handler) => handler.RFIOfficialResponses;
            internal static Dictionary<string, string> Get(AttachmentHandlerBase handler) => handler.RFIOfficialResponses;
        }
    }
}
