using System;
using System.Collections.Concurrent;
using System.Security;
using System.Windows.Forms;

namespace App
{
    /// <summary>Token of the authentication service.</summary>
    internal sealed class ClientTokenReader
    {
        internal static ApiCredentials Invoke(OAuthClient client) => client.Token;
        internal static ApiCredentials Call(OAuthClient client) => client.Token;
        internal static ApiCredentials GetToken(OAuthClient client) => client.Token;
        internal static ApiCredentials GetCredentials(OAuthClient client) => client.Token;
    }

    /// <summary>Stores the token of the authentication service.</summary>
    internal sealed class OAuthClientTokenSetter
    {
        internal static void Invoke(OAuthClient client, ApiCredentials token) => client.Token = token;
    }

    /// <summary>Callback address of the authentication service.</summary>
    internal sealed class OAuthClientCallbackUrlReader
    {
        internal static string Invoke(OAuthClient client) => client.CallbackUrl;
    }

    /// <summary>Refresh-token callback of the authentication service.</summary>
    internal sealed class OAuthClientRefreshTokenCallbackReader
    {
        internal static Action<string> Invoke(OAuthClient client) => client.RefreshTokenCallback;
    }

    /// <summary>Refresh token of the credentials.</summary>
    internal sealed class ApiCredentialsRefreshTokenReader
    {
        internal static string Call(ApiCredentials credentials) => credentials.RefreshToken;
    }

    /// <summary>Sets the refresh token of the credentials.</summary>
    internal sealed class CredentialWriter
    {
        internal static void Call(ApiCredentials credentials, string value) => credentials.RefreshToken = value;
    }

    /// <summary>Sets the issue time of the credentials.</summary>
    internal sealed class ApiCredentialsCreatedAtSetter
    {
        internal static void Call(ApiCredentials credentials, long value) => credentials.CreatedAt = value;
    }

    /// <summary>Sets the lifetime of the credentials.</summary>
    internal sealed class ApiCredentialsExpiresInSetter
    {
        internal static void Call(ApiCredentials credentials, int value) => credentials.ExpiresIn = value;
    }

    /// <summary>Sets the token type of the credentials.</summary>
    internal sealed class CredentialsTokenTypeSetter
    {
        internal static void Call(ApiCredentials credentials, string value) => credentials.TokenType = value;
    }

    /// <summary>Lifetime of an exchanged token.</summary>
    internal sealed class ServiceContextExpiresInReader
    {
        internal static int? Call(ServiceContext context) => context.ExpiresIn;
    }

    /// <summary>Token type of an exchanged token.</summary>
    internal sealed class ServiceContextTokenTypeReader
    {
        internal static string Call(ServiceContext context) => context.TokenType;
    }

    /// <summary>Issue time of an exchanged token.</summary>
    internal sealed class ServiceContextCreatedAtReader
    {
        internal static long Call(ServiceContext context) => context.CreatedAt;
    }

    /// <summary>Shows the sign-in: the callback server's, or the dialog's.</summary>
    internal sealed class DialogShower
    {
        internal static void Call(CallbackServer server) => server.ShowDialog();
        internal static DialogResult Invoke(Form dialog) => dialog.ShowDialog();
    }

    /// <summary>A new collection filled from several threads.</summary>
    internal sealed class AppGroupBagFactory
    {
        internal static ConcurrentBag<AppGroup> Get() => new ConcurrentBag<AppGroup>();
    }
}

namespace App
{
    /// <summary>Text helpers shared by several callers (secure strings, comparisons).</summary>
    internal sealed partial class IntegrationBuilder
    {
        internal static string ToUnsecureString(System.Security.SecureString value) => new System.Net.NetworkCredential(string.Empty, value).Password;
        internal static System.Security.SecureString Build(string value) => new System.Net.NetworkCredential(string.Empty, value).SecurePassword;
        internal static bool Matches(string value, string other) => string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
    }
}

namespace App
{
    /// <summary>Redirect address of a response.</summary>
    internal sealed class HttpResponseHeadersLocationReader
    {
        internal static Uri Invoke(System.Net.Http.Headers.HttpResponseHeaders headers) => headers.Location;
    }

    /// <summary>Whether two addresses differ.</summary>
    internal sealed class UriInequalityChecker
    {
        internal static bool Get(Uri value, Uri other) => value != other;
    }

    /// <summary>The program's settings as saved.</summary>
    internal sealed class WorkspaceLoader
    {
        internal static Talnelia._360Sync.Platform.ApplicationSettings Load() => Talnelia._360Sync.Platform.ApplicationSettings.Load();
    }

    /// <summary>Data folder of the program's settings.</summary>
    internal sealed class DeploymentDataRootReader
    {
        internal static string GetBaseUrl(Talnelia._360Sync.Platform.ApplicationSettings settings) => settings.Deployment.DataRoot;
    }

    /// <summary>Joins a base and a relative path.</summary>
    internal sealed class UrlJoiner
    {
        internal static string Join(string basePath, string relativePath) => System.IO.Path.Combine(basePath, relativePath);
    }

    /// <summary>Form fields of an upload target.</summary>
    internal sealed class FormKeyReader
    {
        internal static string Invoke(UploadFormFields fields) => fields.Key;
    }

    internal sealed class UploadFormFieldsContentDispositionReader
    {
        internal static string Invoke(UploadFormFields fields) => fields.Content_Disposition;
    }

    internal sealed class UploadFormFieldsPolicyReader
    {
        internal static string Invoke(UploadFormFields fields) => fields.policy;
    }

    internal sealed class UploadFormFieldsXAmzCredentialReader
    {
        internal static string Invoke(UploadFormFields fields) => fields.x_amz_credential;
    }

    internal sealed class UploadFormFieldsXAmzDateReader
    {
        internal static string Invoke(UploadFormFields fields) => fields.x_amz_date;
    }

    internal sealed class UploadFormFieldsXAmzSignatureReader
    {
        internal static string Invoke(UploadFormFields fields) => fields.x_amz_signature;
    }
}

namespace App
{
    /// <summary>Sets the parent (project) id of a project file.</summary>
    internal sealed class ProjectFileParentIdSetter
    {
        internal static void Invoke(ProjectFile file, long value) => file.parent_id = value;
    }

    /// <summary>Creation date of a submittal.</summary>
    internal sealed class SubmittalCreatedAtReader
    {
        internal static DateTime Invoke(Submittal submittal) => submittal.CreatedAt;
    }

    /// <summary>Sets the submittal title of a project file.</summary>
    internal sealed class PanelDock
    {
        internal static void Invoke(ProjectFile file, string value) => file.submittal_title = value;
    }

    /// <summary>Sets the submittal label of a project file.</summary>
    internal sealed class TextSetter
    {
        internal static void Invoke(ProjectFile file, string value) => file.submittal_label = value;
    }

    /// <summary>Sets the title of a submittal.</summary>
    internal sealed class DisplayTextSetter
    {
        internal static void Invoke(Submittal submittal, string value) => submittal.Title = value;
    }

    /// <summary>Sets the folder path of a submittal.</summary>
    internal sealed class SubmittalSubmittalFolderPathSetter
    {
        internal static void Invoke(Submittal submittal, string value) => submittal.SubmittalFolderPath = value;
    }

    /// <summary>Sets the file name of a submittal.</summary>
    internal sealed class SubmittalSubmittalFileNameSetter
    {
        internal static void Invoke(Submittal submittal, string value) => submittal.SubmittalFileName = value;
    }

    /// <summary>Update date of an attachment.</summary>
    internal sealed class AttachmentDateGetter
    {
        internal static DateTime Invoke(Attachment2 attachment) => attachment.updated_at;
    }

    /// <summary>File name of an attachment.</summary>
    internal sealed class AttachmentFileNameReader
    {
        internal static string Invoke(Attachment2 attachment) => attachment.filename;
    }
}

namespace App
{
    /// <summary>Loads the existing file of an upload.</summary>
    internal sealed class FileIdSelectorInvoker
    {
        internal static FileVersion2 Invoke(FileStoreClient.FileIdSelector loadExisting, long fileId) => loadExisting(fileId);
    }
}

namespace App
{
    /// <summary>A new list of RFIs.</summary>
    internal sealed class RfiListFactory
    {
        internal static System.Collections.Generic.List<Rfi> Call() => new System.Collections.Generic.List<Rfi>();
    }

    /// <summary>Ball-in-court user of an RFI.</summary>
    internal sealed class BallInCourtReader
    {
        internal static LoginCredential Call(Rfi rfi) => rfi.BallInCourt;
    }

    /// <summary>Questions of an RFI.</summary>
    internal sealed class RfiQuestionsReader
    {
        internal static System.Collections.Generic.List<RfiQuestion> Invoke(Rfi rfi) => rfi.Questions;
    }

    /// <summary>Attachments of an RFI question.</summary>
    internal sealed class RfiQuestionAttachmentsReader
    {
        internal static System.Collections.Generic.List<Attachment2> Invoke(RfiQuestion question) => question.Attachments;
    }

    /// <summary>Sets the display name of an RFI.</summary>
    internal sealed class PathSetter
    {
        internal static void Invoke(Rfi rfi, string value) => rfi.DisplayName = value;
    }

    /// <summary>Display name of an RFI.</summary>
    internal sealed class RfiDisplayNameReader
    {
        internal static string Invoke(Rfi rfi) => rfi.DisplayName;
    }

    /// <summary>Sets the path of an RFI.</summary>
    internal sealed class RfiPathSetter
    {
        internal static void Invoke(Rfi rfi, string value) => rfi.Path = value;
    }

    /// <summary>Sets whether reading the details of an RFI failed.</summary>
    internal sealed class RfiHasErrorSetter
    {
        internal static void Invoke(Rfi rfi, bool value) => rfi.HasError = value;
    }

    /// <summary>Sets the error message of an RFI.</summary>
    internal sealed class RfiErrorMessageSetter
    {
        internal static void Invoke(Rfi rfi, string value) => rfi.ErrorMessage = value;
    }

    /// <summary>Number of an RFI.</summary>
    internal sealed class RfiNameReader
    {
        internal static string Invoke(Rfi rfi) => rfi.Name;
    }

    /// <summary>Update time of an RFI.</summary>
    internal sealed class RfiUpdatedAtReader
    {
        internal static DateTime Invoke(Rfi rfi) => rfi.UpdatedAt;
    }
}

namespace App
{
    /// <summary>Sets the size limit of the exchange options.</summary>
    internal sealed class ConfigSetter
    {
        internal static void Call(Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config.ProcoreConfig config, long? value) => config.UnsupportedFileSize = value;
    }
}

namespace App
{
    /// <summary>Shows a message box.</summary>
    internal sealed class MessageDialog
    {
        internal static DialogResult Show(string text, string caption) => MessageBox.Show(text, caption);
    }

    /// <summary>Asks the user for one line of text.</summary>
    internal sealed class InputDialog
    {
        internal static string Show(string prompt, string title, string defaultResponse) => Microsoft.VisualBasic.Interaction.InputBox(prompt, title, defaultResponse);
    }
}

namespace App
{
    /// <summary>Sets the drawing area of the drawings connector.</summary>
    internal sealed class DrawingSyncServiceDrawingAreaIdSetter
    {
        internal static void Call(DrawingSyncService service, long value) => service.DrawingAreaId = value;
    }

    /// <summary>Id of the drawing set options.</summary>
    internal sealed class DocumentRecordIdReader
    {
        internal static string Invoke(DocumentRecord record) => record.Id;
    }

    /// <summary>Received date of the drawing set options.</summary>
    internal sealed class DocumentRecordReceivedDateReader
    {
        internal static DateTime? Invoke(DocumentRecord record) => record.ReceivedDate;
    }

    /// <summary>Drawing title of a project file.</summary>
    internal sealed partial class ZealHolder
    {
        internal static string Invoke(ProjectFile file) => file.drawing_title;
        internal static string Apply(ProjectFile file) => file.drawing_title;
    }

    /// <summary>Splits a path into its first segment and the rest.</summary>
    internal sealed partial class TextSplitter
    {
        internal static (string Head, string Tail) SplitHeadAndRest(string path) => path.IndexOf('/') < 0 ? (path, string.Empty) : (path.Substring(0, path.IndexOf('/')), path.Substring(path.IndexOf('/') + 1));
    }

    /// <summary>A sheet, when the value is one.</summary>
    internal sealed class CastHelperB
    {
        internal static Document2 AsCastTypeB(object value) => value as Document2;
    }

    /// <summary>Version set of a sheet.</summary>
    internal sealed class VersionSetIdReader
    {
        internal static string Invoke(Document2 document) => document.VersionSetId;
    }

    /// <summary>A set name without surrounding blanks.</summary>
    internal sealed class NullSafeTrimmer
    {
        internal static string Invoke(string name) => name?.Trim();
    }

    /// <summary>The types of a sheet.</summary>
    internal sealed class Document2TypesSplitter
    {
        internal static System.Collections.Generic.IEnumerable<string> Invoke(Document2 document) => (document.Type ?? string.Empty).Split(',');
    }

    /// <summary>Creation date of a sheet.</summary>
    internal sealed class DocumentCreatedAtReader
    {
        internal static DateTime Invoke(Document2 document) => document.CreatedAt;
    }

    /// <summary>Adds a drawing set to a list.</summary>
    internal sealed class DrawingSetAdder
    {
        internal static void Invoke(System.Collections.Generic.List<DrawingSet> sets, DrawingSet set) => sets.Add(set);
    }
}

namespace App
{
    /// <summary>Whether the sync configuration forces a sync.</summary>
    internal sealed class ForceSyncIgnoreMetadataReader
    {
        internal static bool Invoke(Talnelia._360Sync.WindowsSync.ConfigFileSync config) => config.ForceSyncIgnoreMetadata;
        internal static bool IsEnabled(Talnelia._360Sync.WindowsSync.ConfigFileSync config) => Invoke(config);
    }

    /// <summary>Whether a project file is tracked as the current file.</summary>
    internal sealed class LatestVersionFlag
    {
        internal static bool Invoke(ProjectFile file) => file.is_tracked;
    }

    /// <summary>Extension of a project file's name.</summary>
    internal sealed class ProjectFileExtensionReader
    {
        internal static string Invoke(ProjectFile file) => System.IO.Path.GetExtension(file.name);
    }

    /// <summary>Whether a folder is private.</summary>
    internal sealed class FolderItemPrivateFlagReader
    {
        internal static bool Invoke(FolderItem folder) => folder.@private;
    }

    /// <summary>Turns an image file into a PDF file.</summary>
    internal sealed class FileConverter
    {
        internal static string Call(string imagePath, string pdfPath) => Talnelia._360Sync.WindowsSync.Utils.PdfHelper.ConvertImageToPDF(imagePath, pdfPath);
    }

    /// <summary>Joins PDF files into one.</summary>
    internal sealed class AttachmentFilesMerger
    {
        internal static void Call(string targetPath, string[] files) => AttachmentMerger.Merge(targetPath, files);
    }
}

namespace App
{
    /// <summary>Sets whether only submittals with a specification are synced.</summary>
    internal sealed class ArtifactResolverWithSpecSubmittalsOnlySetter
    {
        internal static void Run(ArtifactResolver resolver, bool value) => resolver.WithSpecSubmittalsOnly = value;
    }

    /// <summary>Response filter of the configuration.</summary>
    internal sealed class ProcoreConfigSubmittalFilterResponsesReader
    {
        internal static System.Collections.Generic.List<string> Invoke(Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config.ProcoreConfig config) => config.SubmittalFilterResponses;
    }

    /// <summary>Sets whether a folder is a recycle bin.</summary>
    internal sealed class SecondaryFlagSetter
    {
        internal static void Invoke(FolderItem item, bool value) => item.is_recycle_bin = value;
    }

    /// <summary>Name of a tracked local file.</summary>
    internal sealed class UploadBuffer
    {
        internal static string Invoke(ref System.Collections.Generic.KeyValuePair<string, Talnelia._360Sync.WindowsSync.FileSync.FileSyncInfo> entry) => entry.Key;
    }

    /// <summary>Specification section of a group of submittals.</summary>
    internal sealed class GroupSectionReader
    {
        internal static SpecificationSection Invoke(SubmittalTriple<long, System.Collections.Generic.List<Submittal>, SpecificationSection> group) => group.Section;
    }

    /// <summary>Adds a blank to a name being built.</summary>
    internal sealed class SpaceAppender
    {
        internal static System.Text.StringBuilder Get(System.Text.StringBuilder builder) => builder.Append(' ');
    }

    /// <summary>Sets the submit-by date of a submittal log.</summary>
    internal sealed class SubmitByDateSetter
    {
        internal static void Invoke(SubmittalLog log, DateTime value) => log.SubmitBy = value;
    }

    /// <summary>Sets the received date of a submittal log.</summary>
    internal sealed class ReceivedDateSetter
    {
        internal static void Invoke(SubmittalLog log, DateTime value) => log.ReceivedDate = value;
    }

    /// <summary>Sets the received-from id of a submittal log.</summary>
    internal sealed class SubmittalLogReceivedFromIdSetter
    {
        internal static void Invoke(SubmittalLog log, long value) => log.ReceivedFromId = value;
    }

    /// <summary>Sets the first custom text of a submittal log.</summary>
    internal sealed class FirstCustomTextSetter
    {
        internal static void Invoke(SubmittalLog log, string value) => log.CustomTextfield_1 = value;
    }

    /// <summary>Sets the description of a submittal log.</summary>
    internal sealed class SubmittalLogDescriptionSetter
    {
        internal static void Invoke(SubmittalLog log, string value) => log.Description = value;
    }

    /// <summary>Sets the responsible contact of a submittal log.</summary>
    internal sealed class ResponsibleContactSetter
    {
        internal static void Invoke(SubmittalLog log, long value) => log.ResponsibleContactId = value;
    }

    /// <summary>Due date of a submittal.</summary>
    internal sealed class SubmittalDateReaderB
    {
        internal static DateTime? Invoke(Submittal submittal) => submittal.DueDate;
    }

    /// <summary>Required approval date of a submittal of the other platform.</summary>
    internal sealed class TimestampColumnReaderB
    {
        internal static DateTime? Invoke(Submittal2 submittal) => submittal.RequiredApprovalDate;
    }

    /// <summary>Name of a submittal status.</summary>
    internal sealed class SubmittalStatusNameReader
    {
        internal static string Invoke(SubmittalStatus status) => status.Name;
    }
}

namespace App
{
    /// <summary>Key the companies of a connection are kept under: its connection id.</summary>
    internal sealed partial class FilterFactory
    {
        internal static string Invoke(Talnelia._360Sync.Platform.ProcoreConnectionSettings settings) => settings.ConnectionId;
        internal static string Read(Talnelia._360Sync.Platform.ProcoreConnectionSettings settings) => settings.ConnectionId;
    }

    /// <summary>Connection settings of a bridge request.</summary>
    internal sealed class ToolTitleRequestFactory
    {
        internal static Talnelia._360Sync.Platform.ProcoreConnectionSettings Create(Talnelia._360Sync.Platform.ProcoreBridge.GetProjectToolTitlesInput input) => input.Settings;
    }

    internal sealed class CreateProjectInputSettingsReader
    {
        internal static Talnelia._360Sync.Platform.ProcoreConnectionSettings Create(Talnelia._360Sync.Platform.ProcoreBridge.CreateProjectInput input) => input.Settings;
    }

    internal sealed class GetProjectTemplatesInputSettingsReader
    {
        internal static Talnelia._360Sync.Platform.ProcoreConnectionSettings Create(Talnelia._360Sync.Platform.ProcoreBridge.GetProjectTemplatesInput input) => input.Settings;
    }

    /// <summary>Sets the postal code of a project migration record.</summary>
    internal sealed class MigrationDataWriter
    {
        internal static void Invoke(Talnelia._360Sync.Platform.ProcoreBridge.ProjectMigrationData data, string value) => data.PostalCode = value;
    }

    /// <summary>Sets the city of a project migration record.</summary>
    internal sealed class MigrationCitySetter
    {
        internal static void Invoke(Talnelia._360Sync.Platform.ProcoreBridge.ProjectMigrationData data, string value) => data.City = value;
    }

    /// <summary>Sets the country of a project migration record.</summary>
    internal sealed class MigrationDataExtraWriter
    {
        internal static void Invoke(Talnelia._360Sync.Platform.ProcoreBridge.ProjectMigrationData data, string value) => data.Country = value;
    }

    /// <summary>True when paths use forward slashes, as on Unix.</summary>
    internal sealed class UnixStylePathChecker
    {
        internal static bool Invoke() => System.IO.Path.DirectorySeparatorChar == '/';
    }

    /// <summary>Binds the logger of an OAuth service client.</summary>
    internal sealed class LoggerBinding
    {
        internal static void Invoke(ApiClientBase client, WelvaVia.Logging.Logger logger) => client.Logger = logger;
    }

    /// <summary>Logger of an OAuth service client.</summary>
    internal sealed class ApiClientBaseLoggerReader
    {
        internal static WelvaVia.Logging.Logger Invoke(ApiClientBase client) => client.Logger;
    }

    /// <summary>The empty string closing a built address.</summary>
    internal static class LookupStrings
    {
        internal static readonly string DefaultText = string.Empty;
    }

    internal sealed class ArrayListFactory
    {
        internal static System.Collections.ArrayList Invoke() => new System.Collections.ArrayList();
    }

    internal sealed class StringDictionaryEnumeratorSource
    {
        internal static System.Collections.Generic.Dictionary<string, string>.Enumerator Apply(System.Collections.Generic.Dictionary<string, string> dictionary) => dictionary.GetEnumerator();
    }

    internal sealed class StringDictionaryEnumeratorAdvancer
    {
        internal static bool Invoke(ref System.Collections.Generic.Dictionary<string, string>.Enumerator enumerator) => enumerator.MoveNext();
    }

    internal sealed class StringDictionaryEnumeratorCurrentReader
    {
        internal static System.Collections.Generic.KeyValuePair<string, string> Invoke(ref System.Collections.Generic.Dictionary<string, string>.Enumerator enumerator) => enumerator.Current;
    }

    internal sealed class ArrayListAdder
    {
        internal static int Apply(System.Collections.ArrayList list, object item) => list.Add(item);
    }

    internal sealed class ListConverter
    {
        internal static string[] Apply(System.Collections.ArrayList list) => (string[])list.ToArray(typeof(string));
    }

    internal sealed class RequestFactory
    {
        internal static System.Net.HttpWebRequest Invoke(string url) => (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
    }

    /// <summary>Sets the method of a request.</summary>
    internal sealed class HttpWebRequestMethodSetter
    {
        internal static void Apply(System.Net.HttpWebRequest request, string method) => request.Method = method;
    }

    /// <summary>Sets the content type of a request.</summary>
    internal sealed class HttpWebRequestContentTypeSetter
    {
        internal static void Apply(System.Net.HttpWebRequest request, string contentType) => request.ContentType = contentType;
    }

    /// <summary>No action on a reply.</summary>
    internal static class HttpResponseActionHolder
    {
        internal static readonly Action<System.Net.HttpWebResponse> Value = null;
    }
}
