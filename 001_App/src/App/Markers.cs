using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Talnelia._360Sync.WindowsSync;
using Talnelia._360Sync.WindowsSync.Extension;
namespace App
{
    /// <summary>Sets the model id of a file transfer request.</summary>
    internal sealed class FileTransferRequestModelIdSetter
    {
        internal static void Invoke(FileTransferRequest request, string modelId) => request.ModelId = modelId;
    }

    /// <summary>Id of a company.</summary>
    internal sealed class AppGroupIdReader
    {
        internal static long Invoke(AppGroup company) => company.id;
        internal static long Call(AppGroup company) => Invoke(company);
        internal static long Get(AppGroup company) => Invoke(company);
        internal static long GetId(AppGroup company) => Invoke(company);
        internal static long ToId(AppGroup company) => Invoke(company);
        internal static long Resolve(AppGroup company) => Invoke(company);
    }

    /// <summary>Whether two dates differ.</summary>
    internal sealed class DateInequality
    {
        internal static bool Invoke(DateTime first, DateTime second) => first != second;
        internal static bool Call(DateTime first, DateTime second) => Invoke(first, second);
    }

    /// <summary>Token of a cancellation source.</summary>
    internal sealed class CancellationTokenSourceTokenReader
    {
        internal static CancellationToken Invoke(CancellationTokenSource source) => source.Token;
    }

    /// <summary>Whether a file sync requires its connections to be connected.</summary>
    internal sealed class FileSyncRequiredConnectionsMustBeConnectedReader
    {
        internal static bool Call(FileSync sync) => sync.RequiredConnectionsMustBeConnected;
    }

    /// <summary>Number of items in a sequence.</summary>
    internal sealed class SequenceCounter
    {
        internal static int Invoke<T>(IEnumerable<T> items) => items.Count();
    }

    /// <summary>Numeric value of a native handle.</summary>
    internal sealed class IntPtrToInt64Converter
    {
        internal static long Invoke(IntPtr handle) => handle.ToInt64();
    }

    /// <summary>Address of a vendor profile.</summary>
    internal sealed class VendorProfileAddressReader
    {
        internal static string Get(VendorProfile profile) => profile.Address;
    }

    /// <summary>Posts a multipart form to a url.</summary>
    internal sealed class MultipartFormPoster
    {
        internal static Task<HttpResponseMessage> Invoke(HttpClient client, string url, MultipartFormDataContent form, CancellationToken token) => client.PostAsync(url, form, token);
    }

    /// <summary>Sets the force-update flag of an RFI sync service.</summary>
    internal sealed class RfiSyncServiceForceUpdateSetter
    {
        internal static void Invoke(RfiSyncService service, bool value) => service.ForceUpdate = value;
    }

    /// <summary>Subject of a support request.</summary>
    internal sealed class SupportTeamSubjectReader
    {
        internal static string Invoke(SupportTeam request) => request.Subject;
    }

    /// <summary>Description of a submittal.</summary>
    internal sealed class SubmittalDescriptionReader
    {
        internal static string Invoke(Submittal submittal) => submittal.Description;
    }

    /// <summary>Submittal response id of an approver.</summary>
    internal sealed class ApproverSubmittalResponseIdReader
    {
        internal static long? Invoke(Approver approver) => approver.SubmittalResponseId;
    }

    /// <summary>Adds a key and value to a dictionary.</summary>
    internal sealed class DictionaryEntryAdder
    {
        internal static void Invoke<TKey, TValue>(IDictionary<TKey, TValue> map, TKey key, TValue value) => map.Add(key, value);
        internal static void Add<TKey, TValue>(IDictionary<TKey, TValue> map, TKey key, TValue value) => map.Add(key, value);
        internal static void AddEntry<TKey, TValue>(IDictionary<TKey, TValue> map, TKey key, TValue value) => map.Add(key, value);
        internal static void Apply<TKey, TValue>(IDictionary<TKey, TValue> map, TKey key, TValue value) => map.Add(key, value);
    }

    /// <summary>Whether a client is connected to ProjectSight.</summary>
    internal sealed class ProjectSightClientIsProjectSightConnectionReader
    {
        internal static bool Call(ProjectSightClient client) => client.IsProjectSightConnection;
        internal static bool IsEnabled(ProjectSightClient client) => Call(client);
    }

    /// <summary>Current element of an enumerator.</summary>
    internal sealed class EnumeratorCurrentItemReader
    {
        internal static T Invoke<T>(IEnumerator<T> enumerator) => enumerator.Current;
        internal static T GetCurrent<T>(IEnumerator<T> enumerator) => Invoke(enumerator);
    }

    /// <summary>Sets the name of a project file.</summary>
    internal sealed class ProjectFileNameSetter
    {
        internal static void Invoke(ProjectFile file, string name) => file.name = name;
    }

    /// <summary>Sets whether a folder item has children.</summary>
    internal sealed class FolderItemHasChildrenSetter
    {
        internal static void Invoke(FolderItem item, bool value) => item.has_children = value;
    }

    /// <summary>First name of a contact.</summary>
    internal sealed class ContactFirstNameReader
    {
        internal static string Get(Contact contact) => contact.FirstName;
    }

    /// <summary>Whether a file sync configuration replaces unsupported characters.</summary>
    internal sealed class ConfigFileSyncReplaceUnsupportedCharsReader
    {
        internal static bool Invoke(ConfigFileSync config) => config.ReplaceUnsupportedChars;
    }

    /// <summary>Sets the file name of a Glue upload builder.</summary>
    internal sealed class GlueUploadBuilderFileNameSetter
    {
        internal static void Apply(GlueUploadBuilder builder, string fileName) => builder.FileName = fileName;
    }

    /// <summary>Sets the custom attribute definitions of import data.</summary>
    internal sealed class ForgeImportDataForgeCustomAttributeDefinitionsSetter
    {
        internal static void Call(ForgeImportData data, List<FieldDefinition> value) => data.ForgeCustomAttributeDefinitions = value;
    }

    /// <summary>Names of the members of an enum type.</summary>
    internal sealed class EnumNamesReader
    {
        internal static string[] GetNames(Type enumType) => Enum.GetNames(enumType);
    }

    /// <summary>Declaring type of a method.</summary>
    internal sealed class MethodBaseDeclaringTypeReader
    {
        internal static Type Invoke(MethodBase method) => method.DeclaringType;
    }

    internal abstract partial class AttachmentHandlerBase
    {
        /// <summary>Sets the handler's version sets.</summary>
        internal sealed class AttachmentHandlerBaseVersionSetsSetter
        {
            internal static void Invoke(AttachmentHandlerBase handler, List<IssuedBadge> value) => handler.VersionSets = value;
        }
    }
}
