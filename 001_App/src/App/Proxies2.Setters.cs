using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net.Http;
using System.Net.Http.Headers;
using System.ServiceModel;
using System.Threading;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Talnelia._360Sync.WindowsSync;
namespace App
{
    /// <summary>Sets the company id of a Glue connection builder.</summary>
    internal sealed class GlueConnectionCompanyIdSetter
    {
        internal static void Apply(GlueConnectionBuilder builder, string value) => builder.CompanyId = value;
    }

    /// <summary>Sets the authorization token of a Glue upload builder.</summary>
    internal sealed class GlueUploadAuthorizationTokenSetter
    {
        internal static void Apply(GlueUploadBuilder builder, string value) => builder.AuthorizationToken = value;
    }

    /// <summary>Sets the company id of a Glue upload builder.</summary>
    internal sealed class GlueUploadCompanyIdSetter
    {
        internal static void Apply(GlueUploadBuilder builder, string value) => builder.CompanyId = value;
    }

    /// <summary>Sets the response format of a Glue upload builder.</summary>
    internal sealed class GlueUploadResponseFormatSetter
    {
        internal static void Apply(GlueUploadBuilder builder, string value) => builder.ResponseFormat = value;
    }

    /// <summary>Sets the creating user's name of file metadata.</summary>
    internal sealed class CreateUserNameSetter
    {
        internal static void Apply(FileMetadata2 metadata, string value) => metadata.CreateUserName = value;

        internal static void Access(FileMetadata2 metadata, string value) => Apply(metadata, value);

        internal static void Set(FileMetadata2 metadata, string value) => Apply(metadata, value);
    }

    /// <summary>Sets a nullable long to a value.</summary>
    internal sealed class GreenMarker
    {
        internal static void Call(ref long? target, long value) => target = value;

        internal static void Assign(ref long? target, long value) => Call(ref target, value);
    }

    /// <summary>Sets the child folders of a project folder.</summary>
    internal sealed class ChildFoldersSetter
    {
        internal static void Invoke(ProjectFolder folder, List<ProjectFolder> children) => folder.ChildFolders = children;
    }

    /// <summary>Sets the failed count of an issue summary.</summary>
    internal sealed class FailedIssuesSetter
    {
        internal static void Invoke(IssueSummary summary, int value) => summary.FailedIssues = value;

        internal static void Run(IssueSummary summary, int value) => Invoke(summary, value);
    }

    /// <summary>Sets the refresh token of an OAuth token.</summary>
    internal sealed class RefreshTokenSetter
    {
        internal static void Apply(OAuthToken token, string value) => token.RefreshToken = value;
    }

    /// <summary>Sets a header (or query) value by name.</summary>
    internal sealed class HeaderWriter
    {
        internal static void Invoke(Dictionary<string, string> headers, string name, string value) => headers[name] = value;
    }

    /// <summary>Sets the timeout of an HTTP client.</summary>
    internal sealed class HttpClientTimeoutSetter
    {
        internal static void Invoke(HttpClient client, TimeSpan timeout) => client.Timeout = timeout;

        internal static void Call(HttpClient client, TimeSpan timeout) => Invoke(client, timeout);

        internal static void Apply(HttpClient client, TimeSpan timeout) => Invoke(client, timeout);
    }

    /// <summary>Sets the apartment state of a thread.</summary>
    internal sealed class ApartmentStateSetter
    {
        internal static void Call(Thread thread, ApartmentState state) => thread.SetApartmentState(state);

        internal static void Invoke(Thread thread, ApartmentState state) => Call(thread, state);
    }

    /// <summary>Sets the id of file metadata.</summary>
    internal sealed class IdSetter
    {
        internal static void Access(FileMetadata2 metadata, string value) => metadata.Id = value;
    }

    /// <summary>Sets the image of a picture box.</summary>
    internal sealed class ImageAccessor
    {
        internal static void Invoke(PictureBox box, Image image) => box.Image = image;
    }

    /// <summary>Sets the created date (text) of an issue.</summary>
    internal sealed class Issue2CreatedAtSetter
    {
        internal static void Apply(Issue2 issue, string value) => issue.CreatedAt = value;
    }

    /// <summary>Sets the update date (text) of an issue.</summary>
    internal sealed class Issue2UpdatedAtSetter
    {
        internal static void Apply(Issue2 issue, string value) => issue.UpdatedAt = value;
    }

    /// <summary>Sets who last updated an issue.</summary>
    internal sealed class Issue2UpdatedBySetter
    {
        internal static void Apply(Issue2 issue, string value) => issue.UpdatedBy = value;
    }

    /// <summary>Sets the location description of an issue (read after the description, as the
    /// issue reply orders its attributes).</summary>
    internal sealed class Issue2LocationDescriptionSetter
    {
        internal static void Apply(Issue2 issue, string value) => issue.LocationDescription = value;
    }

    /// <summary>Sets the due date (text) of an issue.</summary>
    internal sealed class Issue2DueDateSetter
    {
        internal static void Apply(Issue2 issue, string value) => issue.DueDate = value;
    }

    /// <summary>Sets the subtype id of an issue.</summary>
    internal sealed class Issue2IssueSubtypeIdSetter
    {
        internal static void Apply(Issue2 issue, string value) => issue.IssueSubtypeId = value;
    }

    /// <summary>Sets the attachments of an RFI.</summary>
    internal sealed class IssueItemsSetter
    {
        internal static void Invoke(Issue5 issue, List<CachedItem> items) => issue.Attachments = items;
    }

    /// <summary>Sets the location names of an RFI.</summary>
    internal sealed class IssueNamesSetter
    {
        internal static void Invoke(Issue5 issue, List<string> names) => issue.Locations = names;
    }

    /// <summary>Sets the upload id of a drawing upload.</summary>
    internal sealed class UploadUuidSetter
    {
        internal static void Invoke(DrawingUpload upload, string value) => upload.UploadUUid = value;
    }

    /// <summary>Sets the issues of an issue response.</summary>
    internal sealed class IssuesBinder
    {
        internal static void Invoke(IssueResponse response, List<Issue2> issues) => response.Issues = issues;
    }

    /// <summary>Sets the location container id of an issue/location link.</summary>
    internal sealed class LocationContainerIdSetter
    {
        internal static void Invoke(IssueLocationLink link, string value) => link.LocationContainerId = value;
    }

    /// <summary>Sets the content type of content headers.</summary>
    internal sealed class ContentTypeSetter
    {
        internal static void Invoke(HttpContentHeaders headers, MediaTypeHeaderValue type) => headers.ContentType = type;
    }

    /// <summary>Sets the title (key) of a custom field definition.</summary>
    internal sealed class KeyedValueSetter
    {
        internal static void Invoke(FieldDefinition field, string value) => field.Title = value;
    }

    /// <summary>Sets the download rows of issue import data.</summary>
    internal sealed class IssuesListForDownloadSetter
    {
        internal static void Call(ForgeImportData data, List<Dictionary<string, FieldOption2>> rows) => data.IssuesListForDownload = rows;
    }

    /// <summary>Suspends the layout of a control.</summary>
    internal sealed class LayoutSuspender
    {
        internal static void Invoke(Control control) => control.SuspendLayout();

        internal static void Call(Control control) => Invoke(control);
    }

    /// <summary>Resumes the layout of a control.</summary>
    internal sealed class LayoutResumer
    {
        internal static void Invoke(Control control, bool performLayout) => control.ResumeLayout(performLayout);

        internal static void Call(Control control, bool performLayout) => Invoke(control, performLayout);
    }

    /// <summary>Sets the location of a control.</summary>
    internal sealed class LocationAccessor
    {
        internal static void Invoke(Control control, Point location) => control.Location = location;
    }

    /// <summary>Sets the login name of an authentication request.</summary>
    internal sealed class LoginNameBinder
    {
        internal static void Invoke(AuthenticationRequest request, string value) => request.LoginName = value;
    }

    /// <summary>Updates the folder log of a folder log writer.</summary>
    internal sealed class LogWriterUpdater
    {
        internal static void Invoke(FileSyncFolderLogWriter writer, Action<FileSyncFolderLog> updater) => writer.UpdateFolder(updater);
    }

    /// <summary>Sets the size of a file entry.</summary>
    internal sealed class FileSizeSetter
    {
        internal static void Invoke(FileEntry4 entry, long? size) => entry.FileSize = size;
        internal static void SetFileSize(FileEntry4 entry, long? size) => entry.FileSize = size;
    }

    /// <summary>Sets the margin of a control.</summary>
    internal sealed class MarginAccessor
    {
        internal static void Invoke(Control control, Padding margin) => control.Margin = margin;

        internal static void Call(Control control, Padding margin) => Invoke(control, margin);
    }

    /// <summary>Sets the message encoding of an HTTP binding.</summary>
    internal sealed class MessageEncodingSetter
    {
        internal static void Apply(BasicHttpBinding binding, WSMessageEncoding encoding) => binding.MessageEncoding = encoding;
    }

    /// <summary>Sets the rows read from a spreadsheet of issue import data.</summary>
    internal sealed class IssuesFromExcelSetter
    {
        internal static void Call(ForgeImportData data, List<Dictionary<string, string>> rows) => data.IssuesFromExcel = rows;
    }

    /// <summary>Sets the drawing date of a drawing upload.</summary>
    internal sealed class ModifiedDateSetter
    {
        internal static void Invoke(DrawingUpload upload, DateTime? value) => upload.DrawingDate = value;
    }

    /// <summary>Sets the update time of a Procore project file.</summary>
    internal sealed class ModifiedSetter
    {
        internal static void Invoke(ProjectFile file, DateTime? value) => file.updated_at = value;
    }

    /// <summary>Sets the maximum JSON length of a serializer.</summary>
    internal sealed class MaxJsonLengthSetter
    {
        internal static void Call(JavaScriptSerializer serializer, int length) => serializer.MaxJsonLength = length;

        internal static void Configure(JavaScriptSerializer serializer, int length) => Call(serializer, length);
    }

    /// <summary>Sets the name of a Procore folder or of an attribute definition.</summary>
    internal sealed class NameSetter
    {
        internal static void Invoke(FolderItem folder, string name) => folder.name = name;

        internal static void Call(AttributeDefinition definition, string name) => definition.Name = name;
    }

    /// <summary>Sets the dropdown range of a field option.</summary>
    internal sealed class OptionSetter
    {
        internal static void Invoke(FieldOption2 option, int[] range) => option.DropdownRange = range;
    }

    /// <summary>Sets the update time of a Procore folder.</summary>
    internal sealed class FolderUpdatedAtSetter
    {
        internal static void Invoke(FolderItem folder, DateTime value) => folder.updated_at = value;
    }

    /// <summary>Sets the file name of a file transfer request.</summary>
    internal sealed class OrderLedger2
    {
        internal static void Invoke(FileTransferRequest request, string value) => request.FileName = value;
    }

    /// <summary>Sets the parent id of a Procore folder or of a folder request.</summary>
    internal sealed class ParentIdSetter
    {
        internal static void Invoke(FolderItem folder, long? value) => folder.parent_id = value;

        internal static void Set(FolderRequest request, long value) => request.parent_id = value;
    }

    /// <summary>Sets the versions of a cached item.</summary>
    internal sealed class VersionsSetter
    {
        internal static void Invoke(CachedItem item, List<FileMetadata2> versions) => item.Versions = versions;
    }
}
