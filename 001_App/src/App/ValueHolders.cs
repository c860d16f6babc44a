using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json.Serialization;
using WelvaVia.Logging;
using Talnelia._360Sync.Platform;
namespace App
{
    /// <summary>Due date of an issue (sent and exported as the due date).</summary>
    internal sealed class Issue2DueDateReader
    {
        internal static string Invoke(Issue2 issue) => issue.DueDate;
    }

    /// <summary>Refresh token of a token record.</summary>
    internal sealed class TokenRecordRefreshTokenReader
    {
        internal static string Read(TokenRecord record) => record.RefreshToken;
    }

    /// <summary>Name of a Procore project.</summary>
    internal sealed class Project2NameReader
    {
        internal static string Invoke(Project2 project) => project.name;
        internal static string Call(Project2 project) => project.name;
    }

    /// <summary>Sets the size of a control.</summary>
    internal sealed class ControlSizeAssigner
    {
        internal static void Invoke(Control control, Size size) => control.Size = size;
        internal static void Call(Control control, Size size) => control.Size = size;
    }

    /// <summary>Users of a users page.</summary>
    internal sealed class UsersResponseUsersReader
    {
        internal static List<User2> Invoke(UsersResponse page) => page.Users;
    }

    /// <summary>New empty connection result.</summary>
    internal sealed class UpsertConnectionResultFactory
    {
        internal static UpsertConnectionResult Create() => new UpsertConnectionResult();
    }

    /// <summary>Issue container of import data.</summary>
    internal sealed class ForgeImportDataContainerIdReader
    {
        internal static IssueLocationLink Call(ForgeImportData data) => data.ContainerId;
        internal static IssueLocationLink Invoke(ForgeImportData data) => data.ContainerId;
    }

    /// <summary>New empty string list.</summary>
    internal sealed class StringListFactory
    {
        internal static List<string> Call() => new List<string>();
        internal static List<string> Invoke() => new List<string>();
        internal static List<string> Create() => new List<string>();
        internal static List<string> CreateEmpty() => new List<string>();
        internal static List<string> Wrap() => new List<string>();
    }

    /// <summary>Whether two strings are equal under a comparison.</summary>
    internal sealed class StringComparisonEquality
    {
        internal static bool Invoke(string first, string second, StringComparison comparison) => string.Equals(first, second, comparison);
        internal static bool Call(string first, string second, StringComparison comparison) => string.Equals(first, second, comparison);
        internal static bool Get(string first, string second, StringComparison comparison) => string.Equals(first, second, comparison);
        internal static bool Apply(string first, string second, StringComparison comparison) => string.Equals(first, second, comparison);
        internal static bool AreEqual(string first, string second, StringComparison comparison) => string.Equals(first, second, comparison);
    }

    /// <summary>Last update time of a Procore file.</summary>
    internal sealed class ProjectFileUpdatedAtReader
    {
        internal static DateTime? Invoke(ProjectFile file) => file.updated_at;
    }

    /// <summary>Sets the tracked flag of a Procore folder.</summary>
    internal sealed class FolderInfoIsTrackedSetter
    {
        internal static void Set(FolderInfo folder, bool value) => folder.is_tracked = value;
    }

    /// <summary>Sets the connection of a sync integration.</summary>
    internal sealed class SyncIntegrationConnectionSetter
    {
        internal static void Execute(SyncIntegration integration, DocumentClient3 connection) => integration.Connection = connection;
    }

    /// <summary>Url of an attachment.</summary>
    internal sealed class Attachment3UrlReader
    {
        internal static string Access(Attachment3 attachment) => attachment.Url;
    }

    /// <summary>Sets whether a Procore file is an attachment.</summary>
    internal sealed class ProjectFileIsAttachmentSetter
    {
        internal static void Invoke(ProjectFile file, bool value) => file.is_Attachment = value;
    }

    /// <summary>Writes a warning message with its exception.</summary>
    internal sealed class WarningWithExceptionLogger
    {
        internal static void Invoke(Logger logger, object message, Exception ex) => logger.Warn(message, ex);
    }

    /// <summary>The current application domain.</summary>
    internal sealed class ValueHolder099
    {
        internal static AppDomain Current() => AppDomain.CurrentDomain;
        internal static AppDomain Call() => AppDomain.CurrentDomain;
    }

    /// <summary>Name of a version set request.</summary>
    internal sealed class CreateVersionSetInputNameReader
    {
        internal static string Invoke(ForgeBridge.CreateVersionSetInput input) => input.Name;
    }

    /// <summary>Sets the project id of a Glue upload builder.</summary>
    internal sealed class GlueUploadBuilderProjectIdSetter
    {
        internal static void Apply(GlueUploadBuilder builder, string projectId) => builder.ProjectId = projectId;
    }

    /// <summary>Sets the description of a submittal record.</summary>
    internal sealed class Submittal2DescriptionSetter
    {
        internal static void Invoke(Submittal2 record, string description) => record.Description = description;
    }

    /// <summary>Name of an Egnyte folder listing.</summary>
    internal sealed class FolderListingNameReader
    {
        internal static string Invoke(FolderListing listing) => listing.Name;
    }

    /// <summary>Whether a Procore folder has explicit permissions.</summary>
    internal sealed class FolderInfoExplicitPermissionsReader
    {
        internal static bool Get(FolderInfo folder) => folder.explicit_permissions;
    }

    /// <summary>Parses an integer.</summary>
    internal sealed class IntegerParser
    {
        internal static int Invoke(string text) => int.Parse(text);
    }

    /// <summary>Start date of a contract.</summary>
    internal sealed class ContractContractStartDateReader
    {
        internal static DateTime? Invoke(Contract contract) => contract.ContractStartDate;
    }

    /// <summary>Last modification time of a cached item.</summary>
    internal sealed class CachedItemLastModifiedTimeReader
    {
        internal static DateTime? GetModified(CachedItem item) => item.LastModifiedTime;
    }

    /// <summary>Sets the last modification time of a file's metadata.</summary>
    internal sealed class FileMetadata2LastModifiedTimeSetter
    {
        internal static void Apply(FileMetadata2 metadata, DateTime value) => metadata.LastModifiedTime = value;
        internal static void Access(FileMetadata2 metadata, DateTime value) => metadata.LastModifiedTime = value;
        internal static void Set(FileMetadata2 metadata, DateTime value) => metadata.LastModifiedTime = value;
    }

    /// <summary>Versions of a cached item.</summary>
    internal sealed class CachedItemVersionsReader
    {
        internal static List<FileMetadata2> Invoke(CachedItem item) => item.Versions;
        internal static List<FileMetadata2> Access(CachedItem item) => item.Versions;
    }

    /// <summary>Sets whether a form column needs a date format.</summary>
    internal sealed class FormColumnIsDateFormateRequiredSetter
    {
        internal static void Invoke(FormColumn column, bool value) => column.IsDateFormateRequired = value;
    }

    /// <summary>Smallest file size an integration accepts.</summary>
    internal sealed class IIntegrationSourceMinFileSizeReader
    {
        internal static long? Invoke(IIntegrationSource source) => source.MinFileSize;
    }

    /// <summary>Id of a Procore file version.</summary>
    internal sealed class FileVersion2IdReader
    {
        internal static long Invoke(FileVersion2 version) => version.id;
    }

    /// <summary>User name of SharePoint settings.</summary>
    internal sealed class SharePointConnectionSettingsUserNameReader
    {
        internal static string Read(SharePointConnectionSettings settings) => settings.UserName;
    }

    /// <summary>Sets whether a form column is required.</summary>
    internal sealed class FormColumnIsRequiredSetter
    {
        internal static void Invoke(FormColumn column, bool value) => column.IsRequired = value;
    }

    /// <summary>Connection of a file sync integration.</summary>
    internal sealed class FileSyncIntegrationConnectionReader
    {
        internal static ServiceClient2 Call(FileSyncIntegration integration) => integration.Connection;
    }

    /// <summary>New random number generator.</summary>
    internal sealed class RandomFactory
    {
        internal static Random Invoke() => new Random();
    }

    /// <summary>New default contract resolver.</summary>
    internal sealed class DefaultContractResolverFactory
    {
        internal static DefaultContractResolver Call() => new DefaultContractResolver();
        internal static DefaultContractResolver Create() => new DefaultContractResolver();
    }

    /// <summary>Directory and extension parts of a path.</summary>
    internal sealed class ValueHolder92
    {
        internal static string Invoke(string path) => Path.GetDirectoryName(path);
        internal static string Call(string path) => Path.GetExtension(path);
        internal static string Execute(string path) => Path.GetExtension(path);
        internal static string GetExtension(string path) => Path.GetExtension(path);
        internal static string Normalize(string path) => Path.GetExtension(path);
    }
}
