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
    internal sealed class Sentinel002
    {
        internal static string ReadMessage(ErrorResponse error) => error.Detail;
        internal static string GetMessage(ErrorResponse error) => error.Detail;
    }

    /// <summary>Sets the submittal title of a submittal item.</summary>
    internal sealed class Sentinel009
    {
        internal static void Access(SubmittalItem item, string title) => item.SubmittalTitle = title;
    }

    /// <summary>Reads HTTP content as a stream.</summary>
    internal sealed class Sentinel011
    {
        internal static Task<Stream> Invoke(HttpContent content) => content.ReadAsStreamAsync();
    }

    /// <summary>Sets the secret key of S3 settings.</summary>
    internal sealed class Sentinel020
    {
        internal static void Invoke(AWSS3ConnectionSettings settings, string secretKey) => settings.SecretKey = secretKey;
    }

    /// <summary>New endpoint address for a uri.</summary>
    internal sealed class Sentinel029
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
    internal sealed class Sentinel042
    {
        internal static string Resolve(TokenResponse3 response) => response.RefreshToken;
        internal static string Invoke(TokenResponse3 response) => response.RefreshToken;
    }

    /// <summary>Sets the API secret of a Glue connection builder.</summary>
    internal sealed class Sentinel053
    {
        internal static void Apply(GlueConnectionBuilder builder, string apiSecret) => builder.ApiSecret = apiSecret;
    }

    /// <summary>Custom fields of a Procore file.</summary>
    internal sealed class Sentinel057
    {
        internal static object Invoke(ProjectFile file) => file.custom_fields;
    }

    /// <summary>New string content.</summary>
    internal sealed class Sentinel064
    {
        internal static StringContent Call(string text) => new StringContent(text);
        internal static StringContent ToContent(string text) => new StringContent(text);
        internal static StringContent Create(string text) => new StringContent(text);
    }

    /// <summary>Request client of a Procore API client.</summary>
    internal sealed class Sentinel071
    {
        internal static ApiClient3 Invoke(ApiClient2 client) => client.ApiClient;
        internal static ApiClient3 Call(ApiClient2 client) => client.ApiClient;
        internal static ApiClient3 Get(ApiClient2 client) => client.ApiClient;
        internal static ApiClient3 GetClient(ApiClient2 client) => client.ApiClient;
    }

    /// <summary>New empty string set.</summary>
    internal sealed class Sentinel077
    {
        internal static HashSet<string> Get() => new HashSet<string>();
    }

    /// <summary>Sets the null-value handling of serializer settings.</summary>
    internal sealed class Sentinel081
    {
        internal static void Invoke(JsonSerializerSettings settings, NullValueHandling value) => settings.NullValueHandling = value;
        internal static void SetNullValueHandling(JsonSerializerSettings settings, NullValueHandling value) => settings.NullValueHandling = value;
        internal static void Apply(JsonSerializerSettings settings, NullValueHandling value) => settings.NullValueHandling = value;
    }

    /// <summary>Writes an information message with one argument.</summary>
    internal sealed class Sentinel092
    {
        internal static void Invoke(Logger logger, string format, object arg0) => logger.InfoFormat(format, arg0);
        internal static void Call(Logger logger, string format, object arg0) => logger.InfoFormat(format, arg0);
    }

    /// <summary>Removes all entries of a dictionary.</summary>
    internal sealed class Sentinel1002
    {
        internal static void Invoke<TKey, TValue>(Dictionary<TKey, TValue> map) => map.Clear();
    }

    /// <summary>Subtypes of an issue type.</summary>
    internal sealed class Sentinel1112
    {
        internal static List<IssueSubtype> Call(IssueType2 type) => type.Subtypes;
        internal static List<IssueSubtype> Invoke(IssueType2 type) => type.Subtypes;
    }

    /// <summary>Sets the id of a cached item.</summary>
    internal sealed class Sentinel120
    {
        internal static void Invoke(CachedItem item, string id) => item.Id = id;
    }

    /// <summary>Adds items to a list.</summary>
    internal sealed class Sentinel123
    {
        internal static void Invoke<T>(List<T> list, IEnumerable<T> items) => list.AddRange(items);
    }

    /// <summary>Case-insensitive ordinal string comparer.</summary>
    internal sealed class Sentinel126
    {
        internal static System.StringComparer GetComparer() => System.StringComparer.OrdinalIgnoreCase;
    }

    /// <summary>Number of elements in a collection.</summary>
    internal sealed class Sentinel127
    {
        internal static int Invoke<T>(ICollection<T> items) => items.Count;
    }

    /// <summary>Removes the list elements that match a predicate.</summary>
    internal sealed class Sentinel130
    {
        internal static int RemoveAll<T>(List<T> list, Predicate<T> match) => list.RemoveAll(match);
    }

    /// <summary>Project id of a drawings request.</summary>
    internal sealed class Sentinel140
    {
        internal static long Invoke(ProcoreBridge.GetDrawingsInput input) => input.ProjectId;
    }

    /// <summary>New empty typed-name map.</summary>
    internal sealed class Sentinel28
    {
        internal static Dictionary<TypedName, string> Call() => new Dictionary<TypedName, string>();
    }

    /// <summary>Sets the attachments of a submittal.</summary>
    internal sealed class Sentinel29
    {
        internal static void Access(Submittal2 submittal, List<SubmittalItem> attachments) => submittal.Attachments = attachments;
    }

    /// <summary>Sets the issue type id of an issue (the status has its own key).</summary>
    internal sealed class Sentinel34
    {
        internal static void Apply(Issue2 issue, string issueTypeId) => issue.IssueTypeId = issueTypeId;
    }

    /// <summary>Length of a stream.</summary>
    internal sealed class Sentinel37
    {
        internal static long Invoke(Stream stream) => stream.Length;
        internal static long GetLength(Stream stream) => stream.Length;
    }

    /// <summary>Creation time of a cached item.</summary>
    internal sealed class Sentinel41
    {
        internal static DateTime GetCreated(CachedItem item) => item.CreateTime;
    }

    /// <summary>Stores a value under a key in a dictionary.</summary>
    internal sealed class Sentinel49
    {
        internal static void Invoke<TKey, TValue>(Dictionary<TKey, TValue> map, TKey key, TValue value) => map[key] = value;
    }

    /// <summary>Waits for all tasks to finish.</summary>
    internal sealed class Sentinel50
    {
        internal static void Call(Task[] tasks) => Task.WaitAll(tasks);
    }

    /// <summary>Destination of a synced folder.</summary>
    internal sealed class Sentinel52
    {
        internal static IIntegrationSource Invoke(FileSync.FolderInfo folder) => folder.Destination;
        internal static IIntegrationSource GetHandler(FileSync.FolderInfo folder) => folder.Destination;
    }

    /// <summary>Location names of an RFI.</summary>
    internal sealed class Sentinel6
    {
        internal static List<string> Invoke(Issue5 issue) => issue.Locations;
    }

    /// <summary>Element of a list at an index.</summary>
    internal sealed class Sentinel60
    {
        internal static T Invoke<T>(List<T> list, int index) => list[index];
    }

    /// <summary>Whether a list holds an item.</summary>
    internal sealed class Sentinel61
    {
        internal static bool Contains<T>(List<T> list, T item) => list.Contains(item);
    }

    /// <summary>Whether two strings are equal.</summary>
    internal sealed class Sentinel75
    {
        internal static bool Invoke(string first, string second) => first == second;
        internal static bool AreEqual(string first, string second) => first == second;
    }

    /// <summary>Status of a submittal record.</summary>
    internal sealed class Sentinel80
    {
        internal static string Invoke(Submittal2 submittal) => submittal.Status;
        internal static string Get(Submittal2 submittal) => submittal.Status;
    }

    /// <summary>Current element of a list enumerator.</summary>
    internal sealed class Sentinel86
    {
        internal static T Invoke<T>(ref List<T>.Enumerator enumerator) => enumerator.Current;
        internal static T Call<T>(ref List<T>.Enumerator enumerator) => enumerator.Current;
    }

    /// <summary>Id of a photo gallery folder node.</summary>
    internal sealed class Sentinel87
    {
        internal static string Access(FolderNode2 node) => node.Id;
    }

    /// <summary>Opens a url or file with the shell.</summary>
    internal sealed class Sentinel89
    {
        internal static Process Call(string target) => Process.Start(target);
    }

    /// <summary>New exception with a message.</summary>
    internal sealed class Sentinel9
    {
        internal static Exception Call(string message) => new Exception(message);
        internal static Exception Create(string message) => new Exception(message);
    }

    /// <summary>Number of elements in a list.</summary>
    internal sealed class Sentinel91
    {
        internal static int Invoke<T>(List<T> list) => list.Count;
    }

    /// <summary>The application logger.</summary>
    internal sealed class Sentinel93
    {
        internal static Logger Get() => Program.AppLogger;
    }

    internal abstract partial class AttachmentHandlerBase
    {
        /// <summary>Cached submittal responses of a handler.</summary>
        internal sealed class Sentinel031
        {
            internal static List<AttributeOption> Invoke(AttachmentHandlerBase handler) => handler.SubmittalResponsesCache;
            internal static List<AttributeOption> Call(AttachmentHandlerBase handler) => handler.SubmittalResponsesCache;
        }

        /// <summary>Official RFI responses of a handler.</summary>
        internal sealed class Sentinel1122
        {
            internal static Dictionary<string, string> Invoke(AttachmentHandlerBase handler) => handler.RFIOfficialResponses;
            internal static Dictionary<string, string> Get(AttachmentHandlerBase handler) => handler.RFIOfficialResponses;
        }
    }
}
