using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.IO.Compression;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using System;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json;
using Talnelia._360Sync.Platform;
namespace App
{
    /// <summary>Writes a pointer at an offset of a native block.</summary>
    internal sealed class PointerAtWriter
    {
        internal static void Invoke(IntPtr handle, int offset, IntPtr value) => Marshal.WriteIntPtr(handle, offset, value);
    }

    /// <summary>Sets a pointer from an address.</summary>
    internal sealed class PointerSetter
    {
        internal static void Invoke(ref IntPtr pointer, long address) => pointer = new IntPtr(address);
    }

    /// <summary>Sets the current portfolio of a project client.</summary>
    internal sealed class PortfolioSetter
    {
        internal static void SetPortfolio(ProjectSightClient client, ProjectInfo2 portfolio) => client.CurrentPortfolio = portfolio;
    }

    /// <summary>Sets the id of a project.</summary>
    internal sealed class ProjectIdAssigner
    {
        internal static void Invoke(ForgeProject project, string id) => project.Id = id;
    }


    /// <summary>Sets the current project of a project client.</summary>
    internal sealed class ProjectSetter
    {
        internal static void SetProject(ProjectSightClient client, ConnectionSummary project) => client.CurrentProject = project;
    }

    /// <summary>Sets the access token of an OAuth token.</summary>
    internal sealed class PropertySetter
    {
        internal static void Apply(OAuthToken token, string value) => token.AccessToken = value;
    }

    /// <summary>Adds a key and value to a query collection.</summary>
    internal sealed class QueryCollectionWriter
    {
        internal static void Add(NameValueCollection query, string key, string value) => query.Add(key, value);
    }

    /// <summary>Adds a type's subtype range to the map.</summary>
    internal sealed class RangeMapAdder
    {
        internal static void Call(Dictionary<string, int[]> map, string key, int[] range) => map.Add(key, range);
    }

    /// <summary>Closes a binary reader.</summary>
    internal sealed class ReaderCloser
    {
        internal static void Call(BinaryReader reader) => reader.Close();
    }


    /// <summary>Fills a rectangle with a brush.</summary>
    internal sealed class RectangleFiller
    {
        internal static void Invoke(Graphics graphics, Brush brush, Rectangle rectangle) => graphics.FillRectangle(brush, rectangle);
    }

    /// <summary>Sets the refresh token of a token response.</summary>
    internal sealed class RefreshTokenWriter
    {
        internal static void Invoke(TokenResponse2 response, SecureString token) => response.RefreshToken = token;
    }

    /// <summary>Sets the status of a sync report.</summary>
    internal sealed class ReportStatusSetterProxy
    {
        internal static void Invoke(SyncReport report, string status) => report.Status = status;
    }

    /// <summary>Sets the title of a sync report.</summary>
    internal sealed class ReportTitleSetterProxy
    {
        internal static void Invoke(SyncReport report, string title) => report.Title = title;
    }

    /// <summary>Sets the content of a request.</summary>
    internal sealed class RequestContentSetter
    {
        internal static void Call(HttpRequestMessage request, HttpContent content) => request.Content = content;
    }

    /// <summary>Sets the access token of a token response.</summary>
    internal sealed class ResponseFieldSetter
    {
        internal static void Invoke(TokenResponse3 response, string token) => response.AccessToken = token;
    }

    /// <summary>Sets the response format of a transfer request.</summary>
    internal sealed class ResponseFormatBinder
    {
        internal static void Invoke(FileTransferRequest request, string format) => request.ResponseFormat = format;
    }


    /// <summary>Sets the explicit-permissions flag of a folder request.</summary>
    internal sealed class RestrictedFlagSetter
    {
        internal static void Set(FolderRequest request, bool restricted) => request.explicit_permissions = restricted;
    }

    /// <summary>Sets the reason text of a connection result.</summary>
    internal sealed class ResultMessageSetter
    {
        internal static void Invoke(Talnelia._360Sync.Platform.UpsertConnectionResult result, string message) => result.DoNotAttemptReason = message;
    }

    /// <summary>Sets the revision label of a file entry.</summary>
    internal sealed class RevisionSetter
    {
        internal static void Apply(FileMetadata2 item, string revision) => item.RevisionDisplayLabel = revision;
    }

    /// <summary>Sets the server location of a transfer request.</summary>
    internal sealed class ServerLocationBinder
    {
        internal static void Invoke(FileTransferRequest request, Talnelia.Bim360.Glue.Enumerations.ApiServerLocation location) => request.ServerLocation = location;
    }


    /// <summary>Sets the access token of an auth session.</summary>
    internal sealed class AuthSessionAccessTokenSetter
    {
        internal static void Invoke(AuthSession session, SecureString token) => session.accessToken = token;
    }

    /// <summary>Sets the expiry of an auth session.</summary>
    internal sealed class AuthSessionExpiresAtSetter
    {
        internal static void Invoke(AuthSession session, DateTime expiresAt) => session.expiresAt = expiresAt;
    }

    /// <summary>Sets the refresh token of an auth session.</summary>
    internal sealed class AuthSessionRefreshTokenSetter
    {
        internal static void Invoke(AuthSession session, SecureString token) => session.refreshToken = token;
    }

    /// <summary>Sets the SHA-256 of a file checksum.</summary>
    internal sealed class Sha256Setter
    {
        internal static void Set(UploadManifest.FileChecksum checksum, string sha256) => checksum.sha256 = sha256;
    }

    /// <summary>Writes a 16-bit value at an offset of a native block.</summary>
    internal sealed class ShortAtOffsetWriter
    {
        internal static void Invoke(IntPtr handle, int offset, short value) => Marshal.WriteInt16(handle, offset, value);
    }

    /// <summary>Sets the file path of a transfer request.</summary>
    internal sealed class FileFullPathSetter
    {
        internal static void Invoke(FileTransferRequest request, string path) => request.FileFullPath = path;
    }

    /// <summary>Sets the size mode of a picture box.</summary>
    internal sealed class SizeModeAccessor
    {
        internal static void Invoke(PictureBox box, PictureBoxSizeMode mode) => box.SizeMode = mode;
    }

    /// <summary>Sets the source record of a project file.</summary>
    internal sealed class SourceSetter
    {
        internal static void Invoke(ProjectFile file, object source) => file.source_data = source;
    }

    /// <summary>Sets the drop-down values of a form column.</summary>
    internal sealed class SourceWriter
    {
        internal static void Invoke(FormColumn column, Dictionary<string, string> values) => column.DropdownList = values;
    }

    /// <summary>Sets the type of an attribute definition.</summary>
    internal sealed class AttributeTypeSetter
    {
        internal static void Call(AttributeDefinition definition, string type) => definition.Type = type;
    }

    /// <summary>Sets the contract resolver of serializer settings.</summary>
    internal sealed class ContractResolverSetter
    {
        internal static void Invoke(JsonSerializerSettings settings, IContractResolver resolver) => settings.ContractResolver = resolver;

        internal static void Apply(JsonSerializerSettings settings, IContractResolver resolver) => settings.ContractResolver = resolver;

        internal static void SetContractResolver(JsonSerializerSettings settings, IContractResolver resolver) => settings.ContractResolver = resolver;
    }

    /// <summary>Sets the attachment type of a project file.</summary>
    internal sealed class FileAttachmentTypeSetter
    {
        internal static void Invoke(ProjectFile file, int type) => file.attachment_type = (ProcoreEnums.ProcoreAttachmentType)type;
    }


    /// <summary>Sets the child folders of a conflict policy.</summary>
    internal sealed class SubfolderSetter
    {
        internal static void Invoke(ConflictPolicy policy, List<ConflictPolicy> children) => policy.ChildFolders = children;
    }

    /// <summary>Sets the subtype ranges of import data.</summary>
    internal sealed class SubtypeRangeSetter
    {
        internal static void Call(ForgeImportData data, Dictionary<string, int[]> ranges) => data.IssueTypeToSubTypeRangeMapping = ranges;
    }

    /// <summary>Sets the status of a subcontract.</summary>
    internal sealed class SubcontractStatusSetter
    {
        internal static void Invoke(Subcontract subcontract, string status) => subcontract.Status = status;
    }

    /// <summary>Sets the title of a subcontract.</summary>
    internal sealed class SubcontractTitleSetter
    {
        internal static void Invoke(Subcontract subcontract, string title) => subcontract.Title = title;
    }


    /// <summary>Sets the tab stop of a picture box.</summary>
    internal sealed class TabStopAccessor
    {
        internal static void Invoke(PictureBox box, bool tabStop) => box.TabStop = tabStop;
    }

    /// <summary>Sets the root causes of import data.</summary>
    internal sealed class RootCausesSetter
    {
        internal static void Call(ForgeImportData data, Dictionary<string, string> values) => data.RootCauses = values;
    }

    /// <summary>Sets the locations of import data.</summary>
    internal sealed class LocationsSetter
    {
        internal static void Call(ForgeImportData data, Dictionary<string, string> values) => data.Locations = values;
    }

    /// <summary>Sets the send timeout of a binding.</summary>
    internal sealed class TimeoutSetter
    {
        internal static void Apply(System.ServiceModel.Channels.Binding binding, TimeSpan timeout) => binding.SendTimeout = timeout;
    }

    /// <summary>Clears a nullable time span.</summary>
    internal sealed class TimeSpanResetter
    {
        internal static void ResetTimeout(ref TimeSpan? timeout) => timeout = null;
    }

    /// <summary>Sets the id of an issue: read from the same key as a custom attribute's id, or
    /// taken from the issue just created.</summary>
    internal sealed class IssueIdSetter
    {
        internal static void Apply(Issue2 issue, string id) => issue.Id = id;

        internal static void Invoke(Issue2 issue, string id) => issue.Id = id;
    }


    /// <summary>Sets the event name of a stats track.</summary>
    internal sealed class TrackEventSetter
    {
        internal static void SetEvent(alleBex.Licensing.StatsRequestMessages.Track track, string name) => track.@event = name;
    }

    /// <summary>Writes a 16-bit value at the start of a native block.</summary>
    internal sealed class ShortAtStartWriter
    {
        internal static void Invoke(IntPtr handle, short value) => Marshal.WriteInt16(handle, value);
    }

    /// <summary>Sets the custom attributes of version details.</summary>
    internal sealed class ItemCustomAttributesSetter
    {
        internal static void Invoke(VersionDetails details, Dictionary<AttributeDefinition, string> attributes) => details.ItemCustomAttributes = attributes;
    }

    /// <summary>Sets the statuses of an item filter.</summary>
    internal sealed class FilterStatusesSetter
    {
        internal static void Access(ItemFilter filter, List<string> statuses) => filter.Statuses = statuses;
    }

    /// <summary>Sets the position of a form column.</summary>
    internal sealed class ColumnPositionSetter
    {
        internal static void Invoke(FormColumn column, int position) => column.Position = position;
    }

    /// <summary>Sets the connection id of blob storage settings.</summary>
    internal sealed class AzureConnectionIdSetter
    {
        internal static void Invoke(Talnelia._360Sync.Platform.AzureBlobConnectionSettings settings, string connectionId) => settings.ConnectionId = connectionId;
    }

    /// <summary>Sets the successful count of an issue summary.</summary>
    internal sealed class SuccessfulIssuesSetter
    {
        internal static void Run(IssueSummary summary, int count) => summary.SuccessfulIssues = count;

        internal static void Invoke(IssueSummary summary, int count) => summary.SuccessfulIssues = count;
    }

    /// <summary>Writes an information entry to a log.</summary>
    internal sealed class InfoLogger
    {
        internal static void Execute(WelvaVia.Logging.Logger logger, object message) => logger.Info(message);

        internal static void Invoke(WelvaVia.Logging.Logger logger, object message) => logger.Info(message);

        internal static void Call(WelvaVia.Logging.Logger logger, object message) => logger.Info(message);

        internal static void Read(WelvaVia.Logging.Logger logger, object message) => logger.Info(message);

        internal static void Apply(WelvaVia.Logging.Logger logger, object message) => logger.Info(message);

        internal static void Access(WelvaVia.Logging.Logger logger, object message) => logger.Info(message);

        internal static void Write(WelvaVia.Logging.Logger logger, object message) => logger.Info(message);

        internal static void Log(WelvaVia.Logging.Logger logger, object message) => logger.Info(message);
    }


    /// <summary>Sets the date of a file version.</summary>
    internal sealed class VersionDateSetter
    {
        internal static void Invoke(FileVersion2 version, DateTime? date) => version.created_at = date;
    }

    /// <summary>Sets the source version of version details.</summary>
    internal sealed class VersionSourceSetter
    {
        internal static void Invoke(VersionDetails details, FileMetadata2 version) => details.ForgeVersion = version;
    }

    /// <summary>Sets the refresh token of a token response.</summary>
    internal sealed class TokenReplyRefreshTokenSetter
    {
        internal static void Invoke(TokenResponse3 response, string token) => response.RefreshToken = token;
    }

    /// <summary>Sets the subtype-to-type map of import data.</summary>
    internal sealed class SubTypeMappingSetter
    {
        internal static void Call(ForgeImportData data, Dictionary<string, string> map) => data.IssueSubTypeToTypeMapping = map;
    }

    /// <summary>Sets the refresh-token callback of a client configuration.</summary>
    internal sealed class YarrowHolder2
    {
        internal static void Invoke(ClientConfig config, Action<string> callback) => config.RefreshTokenCallback = callback;
    }

    /// <summary>Extracts a zip entry to a file.</summary>
    internal sealed class ZipEntryExtractor
    {
        internal static void Invoke(ZipArchiveEntry entry, string path, bool overwrite) => entry.ExtractToFile(path, overwrite);
    }


    /// <summary>Sets the drawing date of a drawing upload.</summary>
    internal sealed class TooltipHost2
    {
        internal static void Invoke(DrawingUpload upload, DateTime date) => upload.DrawingDate = date;
    }
}
