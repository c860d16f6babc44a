using System;
using System.Collections.Generic;
using System.Threading;
using Newtonsoft.Json.Serialization;
using WelvaVia.Logging;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config;
namespace App
{
    /// <summary>Writes an error message with its exception.</summary>
    internal sealed class ErrorWithExceptionLogger
    {
        internal static void Invoke(Logger logger, object message, Exception ex) => logger.Error(message, ex);
        internal static void Call(Logger logger, object message, Exception ex) => logger.Error(message, ex);
        internal static void Log(Logger logger, object message, Exception ex) => logger.Error(message, ex);
    }

    /// <summary>Drawing set id of a drawings request.</summary>
    internal sealed class GetDrawingsInputDrawingSetIdReader
    {
        internal static long Invoke(ProcoreBridge.GetDrawingsInput input) => input.DrawingSetId;
    }

    /// <summary>Project id of an RFIs request.</summary>
    internal sealed class ProcoreGetRFIsInputProjectIdReader
    {
        internal static long Invoke(ProcoreBridge.GetRFIsInput input) => input.ProjectId;
    }

    /// <summary>Joins strings with a separator.</summary>
    internal sealed class StringSequenceJoiner
    {
        internal static string Invoke(string separator, IEnumerable<string> values) => string.Join(separator, values);
        internal static string Invoke2(string separator, IEnumerable<string> values) => string.Join(separator, values);
        internal static string Call(string separator, IEnumerable<string> values) => string.Join(separator, values);
        internal static string Join(string separator, IEnumerable<string> values) => string.Join(separator, values);
        internal static string Create(string separator, IEnumerable<string> values) => string.Join(separator, values);
    }

    /// <summary>New cancellation source that cancels after a delay.</summary>
    internal sealed class DelayedCancellationSourceFactory
    {
        internal static CancellationTokenSource Call(TimeSpan delay) => new CancellationTokenSource(delay);
    }

    /// <summary>Creation time of a Procore file.</summary>
    internal sealed class ProjectFileCreatedAtReader
    {
        internal static DateTime? Invoke(ProjectFile file) => file.created_at;
    }

    /// <summary>Account id of a vendor profile.</summary>
    internal sealed class VendorProfileAccountIdReader
    {
        internal static string Get(VendorProfile profile) => profile.AccountId;
    }

    /// <summary>Container id of a Forge project.</summary>
    internal sealed class ForgeProjectContainerIdReader
    {
        internal static string Invoke(ForgeProject project) => project.ContainerId;
        internal static string Call(ForgeProject project) => project.ContainerId;
        internal static string Apply(ForgeProject project) => project.ContainerId;
        internal static string Access(ForgeProject project) => project.ContainerId;
        internal static string Get(ForgeProject project) => project.ContainerId;
        internal static string GetId(ForgeProject project) => project.ContainerId;
    }

    /// <summary>Child items of an RFI folder.</summary>
    internal sealed class ConflictPolicyChildItemsReader
    {
        internal static List<object> Invoke(ConflictPolicy folder) => folder.ChildItems;
        internal static List<object> Call(ConflictPolicy folder) => folder.ChildItems;
    }

    /// <summary>Sets the custom attributes of a storage item.</summary>
    internal sealed class StorageItemCustomAttributesSetter
    {
        internal static void Set(StorageItem item, List<CustomAttribute3> attributes) => item.CustomAttributes = attributes;
    }

    /// <summary>Sets the id of a stored file.</summary>
    internal sealed class StoredFile2IdSetter
    {
        internal static void Call(StoredFile2 file, string id) => file.Id = id;
    }

    /// <summary>Whether an RFI filter keeps only answered RFIs.</summary>
    internal sealed class ItemFilterResponsesOnlyReader
    {
        internal static bool Call(ItemFilter filter) => filter.ResponsesOnly;
    }

    /// <summary>Connection id of S3 settings.</summary>
    internal sealed class AWSS3ConnectionSettingsConnectionIdReader
    {
        internal static string Invoke(AWSS3ConnectionSettings settings) => settings.ConnectionId;
    }

    /// <summary>Associated attachments of an approver.</summary>
    internal sealed class Approver2AssociatedAttachmentsReader
    {
        internal static List<Attachment2> Invoke(Approver2 approver) => approver.AssociatedAttachments;
        internal static List<Attachment2> Get(Approver2 approver) => approver.AssociatedAttachments;
    }

    /// <summary>Submittal status filter of a Procore configuration.</summary>
    internal sealed class ProcoreConfigSubmittalFilterStatusesReader
    {
        internal static List<string> Invoke(ProcoreConfig config) => config.SubmittalFilterStatuses;
    }

    /// <summary>Starts the connection of an Egnyte integration.</summary>
    internal sealed class EgnyteConnectionInitializer
    {
        internal static IIntegrationConnection Create(EgnyteIntegration integration, bool skipBrowserLogin) => integration.InitializeIntegrationConnection(skipBrowserLogin);
    }

    /// <summary>Sets the naming strategy of a contract resolver.</summary>
    internal sealed class DefaultContractResolverNamingStrategySetter
    {
        internal static void Invoke(DefaultContractResolver resolver, NamingStrategy strategy) => resolver.NamingStrategy = strategy;
        internal static void Apply(DefaultContractResolver resolver, NamingStrategy strategy) => resolver.NamingStrategy = strategy;
        internal static void SetNamingStrategy(DefaultContractResolver resolver, NamingStrategy strategy) => resolver.NamingStrategy = strategy;
    }

    /// <summary>Sets the external id of a cost item.</summary>
    internal sealed class CostItemExternalIdSetter
    {
        internal static void Invoke(CostItem item, string value) => item.ExternalId = value;
    }

    /// <summary>Sets the id of a folder item.</summary>
    internal sealed class FolderItemIdSetter
    {
        internal static void Invoke(FolderItem item, long id) => item.id = id;
    }

    /// <summary>Responses of a submittal record.</summary>
    internal sealed class Submittal2ResponsesReader
    {
        internal static List<AttributeOption> Invoke(Submittal2 submittal) => submittal.Responses;
        internal static List<AttributeOption> Call(Submittal2 submittal) => submittal.Responses;
        internal static List<AttributeOption> Get(Submittal2 submittal) => submittal.Responses;
    }

    /// <summary>Smaller of two numbers.</summary>
    internal sealed class MinimumSelector
    {
        internal static long Call(long first, long second) => Math.Min(first, second);
        internal static long Min(long first, long second) => Math.Min(first, second);
    }

    /// <summary>Name of a submittal type.</summary>
    internal sealed class SubmittalType2NameReader
    {
        internal static string Get(SubmittalType2 type) => type.Name;
        internal static string Call(SubmittalType2 type) => type.Name;
    }

    /// <summary>Storage link of a file's metadata.</summary>
    internal sealed class FileMetadata2StorageReader
    {
        internal static ResourceLink Invoke(FileMetadata2 metadata) => metadata.Storage;
        internal static ResourceLink Get(FileMetadata2 metadata) => metadata.Storage;
    }

    internal abstract partial class AttachmentHandlerBase
    {
        /// <summary>Project users of a handler.</summary>
        internal sealed class AttachmentHandlerProjectUsersReader
        {
            internal static List<User2> Call(AttachmentHandlerBase handler) => handler.ProjectUsers;
        }

        /// <summary>Project of a handler.</summary>
        internal sealed class AttachmentHandlerProjectReader
        {
            internal static ForgeProject Invoke(AttachmentHandlerBase handler) => handler.Project;
            internal static ForgeProject Call(AttachmentHandlerBase handler) => handler.Project;
            internal static ForgeProject GetQuery(AttachmentHandlerBase handler) => handler.Project;
        }
    }
}
