/*
 * Gathers the request addresses the program uses, grouped by API area into nested structs that
 * hold only static members. Two base addresses come from StringTable2 through properties that look
 * up the table on every read. Each endpoint field is built once, when its nested struct's static
 * fields are first initialized, by passing a base address (or an already built endpoint) and a
 * table string to SingletonHolder0849.Concat. Some fields take a table string with no base at all,
 * and a few plain constants hold version numbers, a permission name and relative paths. Within
 * each struct the field initializers run in declaration order, so a field that extends another
 * must stay below it.
 */
namespace App
{
    /// <summary>
    /// Used only as a static container: it has no instance fields, so a default instance carries
    /// nothing and all access goes through the type name.
    /// </summary>
    internal struct ApiConstants
    {
        /// <summary>
        /// Looked up again on every read rather than cached, so each access calls StringTable2.Get;
        /// the endpoint fields below read it only once each, during their struct's static
        /// initialization.
        /// </summary>
        public static string PrimaryBaseUrl
        {
            get { return StringTable2.Get(232306); }
        }
        /// <summary>
        /// Compile-time constant, so every use is fixed into the calling code when it is compiled
        /// rather than read at run time.
        /// </summary>
        public const string ApiVersionOne = "1.0";

        /// <summary>
        /// Salt of the values the program encrypts: none, as with the licensing code's values.
        /// </summary>
        public static readonly string EncryptionSettings = string.Empty;
        /// <summary>
        /// Its value matches the version segment spelled into
        /// FilterEndpoints.SubmittalFilterStatusPath, but that path is a separate literal and does
        /// not refer to this constant, so changing one leaves the other as it is.
        /// </summary>
        public const string ApiVersionOnePointOne = "1.1";

        /// <summary>The access right a file-sharing permission check asks for: adding files.</summary>
        public const string PermissionScope = "CanUpload";

        /// <summary>
        /// Second base address, read through StringTable2 on each access like PrimaryBaseUrl; the
        /// groups below mix the two bases, so check which one a field uses before moving or copying
        /// it.
        /// </summary>
        public static string SecondaryBaseUrl
        {
            get { return StringTable2.Get(232325); }
        }

        public struct RootEndpoints
        {
            public static string RootUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(290316));
        }

        public struct AccountEndpoints
        {
            public static string AccountUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(328707));
        }

        public struct ProjectEndpoints
        {
            /// <summary>
            /// Fields here are public static and not readonly, so they can be reassigned, but a
            /// reassignment does not reach fields already built from the old value, such as those
            /// that extend ProjectsBaseUrl.
            /// </summary>
            public static string ProjectsBaseUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(279729));
            public static string ProjectListUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(289962));
            public static string ProjectSettingsUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(221240));
            public static string ProjectMembersUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(328744));
            /// <summary>
            /// Reads ProjectsBaseUrl, which must stay declared above: static initializers run top
            /// to bottom, and if it were declared later it would still be null when read here.
            /// </summary>
            public static string ProjectMembersAddUrl = SingletonHolder0849.Concat(ProjectsBaseUrl,
                StringTable2.Get(328781));
            public static string ProjectFilesUrl = SingletonHolder0849.Concat(ProjectsBaseUrl,
                StringTable2.Get(328806));
            public static string ProjectFoldersUrl = SingletonHolder0849.Concat(ProjectsBaseUrl,
                StringTable2.Get(328839));
            public static string ProjectItemsUrl = SingletonHolder0849.Concat(ProjectsBaseUrl,
                StringTable2.Get(328860));
            public static string ProjectTasksUrl = SingletonHolder0849.Concat(ProjectsBaseUrl,
                StringTable2.Get(328889));
            public static string ProjectReportsUrl = SingletonHolder0849.Concat(ProjectsBaseUrl,
                StringTable2.Get(328926));
            /// <summary>
            /// Built from the same prefix and table key as ProjectItemsUrl; ProjectArchiveUrl below
            /// likewise repeats the inputs of ProjectFilesUrl.
            /// </summary>
            public static string ProjectStatsUrl = SingletonHolder0849.Concat(ProjectsBaseUrl,
                StringTable2.Get(328860));
            public static string ProjectArchiveUrl = SingletonHolder0849.Concat(ProjectsBaseUrl,
                StringTable2.Get(328806));
            /// <summary>
            /// Taken straight from the table with no base address joined on, so it does not follow
            /// either base property.
            /// </summary>
            public static string ProjectCountUrl = StringTable2.Get(328971);
            public static string ProjectLinksUrl = SingletonHolder0849.Concat(ProjectsBaseUrl,
                StringTable2.Get(329054));
            /// <summary>
            /// Unlike every other field in this struct, it is built on the secondary base.
            /// </summary>
            public static string ProjectRootUrl = SingletonHolder0849.Concat(
                ApiConstants.SecondaryBaseUrl, StringTable2.Get(329087));
        }

        public struct SubmittalEndpoints
        {
            public static string SubmittalsUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(301249));
            public static string SubmittalFilesUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(329132));
            public static string SubmittalSpecUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(289981));
            public static string SubmittalItemsUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(329157));
            public static string SubmittalTasksUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(329178));
            public static string SubmittalReportsUrl = SingletonHolder0849.Concat(ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(329207));
            /// <summary>
            /// Same base and table key as SubmittalItemsUrl; SubmittalArchiveUrl below repeats
            /// SubmittalFilesUrl in the same way.
            /// </summary>
            public static string SubmittalStatsUrl = SingletonHolder0849.Concat(ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(329157));
            public static string SubmittalArchiveUrl = SingletonHolder0849.Concat(ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(329132));
            public static string SubmittalDetailUrl = SingletonHolder0849.Concat(ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(329244));
            /// <summary>
            /// Uses the secondary base, unlike the submittal fields above it.
            /// </summary>
            public static string SubmittalLinksUrl = SingletonHolder0849.Concat(
                ApiConstants.SecondaryBaseUrl,
                StringTable2.Get(329283));


            public static string SubmittalHistoryUrl = SingletonHolder0849.Concat(ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(329334));
            /// <summary>
            /// Shares its table key with SubmittalHistoryUrl but takes the secondary base, so the
            /// two differ only in their prefix.
            /// </summary>
            public static string SubmittalRootUrl = SingletonHolder0849.Concat(
                ApiConstants.SecondaryBaseUrl,
                StringTable2.Get(329334));
        }

        public struct ReviewEndpoints
        {
            public static string ReviewUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(329377));
            /// <summary>
            /// Built from exactly the same inputs as ReviewUrl; the comment, asset, group, workflow
            /// and template groups each pair their first two fields the same way.
            /// </summary>
            public static string ReviewListUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(329377));
        }

        public struct CommentEndpoints
        {
            public static string CommentUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(329420));
            public static string CommentListUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(329420));
            /// <summary>
            /// Has no base prefix, like ProjectEndpoints.ProjectCountUrl.
            /// </summary>
            public static string CommentCountUrl = StringTable2.Get(329459);
        }

        public struct DocumentEndpoints
        {
            public static string DocumentUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(329524));
            /// <summary>
            /// This field and the remaining document fields come straight from the table without a
            /// base, while DocumentUrl has the primary base in front.
            /// </summary>
            public static string DocumentVersionsUrl = StringTable2.Get(329557);
            public static string DocumentListUrl = StringTable2.Get(329640);
            public static string DocumentCountUrl = StringTable2.Get(329747);
            public static string DocumentDownloadUrl = StringTable2.Get(329862);
            public static string DocumentUploadUrl = StringTable2.Get(330000);
        }

        public struct AssetEndpoints
        {
            public static string AssetUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(330146));
            public static string AssetListUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(330146));
        }

        public struct UserEndpoints
        {
            public static string UserUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(330169));
        }

        public struct GroupEndpoints
        {
            public static string GroupUrl = SingletonHolder0849.Concat(ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(330202));
            public static string GroupListUrl = SingletonHolder0849.Concat(ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(330202));
            public static string GroupCountUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(330299));
        }

        public struct IssueEndpoints
        {
            public static string IssueUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(330404));
            public static string IssueListUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(330431));
            /// <summary>
            /// Issue download and upload addresses use the secondary base, while the other two
            /// issue fields use the primary one.
            /// </summary>
            public static string IssueDownloadUrl = SingletonHolder0849.Concat(
                ApiConstants.SecondaryBaseUrl,
                StringTable2.Get(330490));
            public static string IssueUploadUrl = SingletonHolder0849.Concat(
                ApiConstants.SecondaryBaseUrl,
                StringTable2.Get(330527));
        }

        public struct ContactEndpoints
        {
            /// <summary>
            /// Most contact fields use the secondary base; ContactDetailUrl uses the primary one,
            /// and ContactSearchUrl and ContactExportUrl have no base at all.
            /// </summary>
            public static string ContactUrl = SingletonHolder0849.Concat(
                ApiConstants.SecondaryBaseUrl,
                StringTable2.Get(330572));
            public static string ContactCountUrl = SingletonHolder0849.Concat(
                ApiConstants.SecondaryBaseUrl,
                StringTable2.Get(330627));
            public static string ContactListUrl = SingletonHolder0849.Concat(
                ApiConstants.SecondaryBaseUrl,
                StringTable2.Get(330690));
            public static string ContactSearchUrl = StringTable2.Get(330749);
            public static string ContactDetailUrl = SingletonHolder0849.Concat(ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(330820));
            public static string ContactExportUrl = StringTable2.Get(330881);
            public static string ContactImportUrl = SingletonHolder0849.Concat(ApiConstants.SecondaryBaseUrl,
                StringTable2.Get(330962));
            public static string ContactMergeUrl = SingletonHolder0849.Concat(ApiConstants.SecondaryBaseUrl,
                StringTable2.Get(331033));
        }

        public struct FolderEndpoints
        {
            /// <summary>
            /// Both folder addresses are built on the secondary base.
            /// </summary>
            public static string FolderUrl = SingletonHolder0849.Concat(
                ApiConstants.SecondaryBaseUrl,
                StringTable2.Get(331088));
            public static string FolderCountUrl = SingletonHolder0849.Concat(
                ApiConstants.SecondaryBaseUrl,
                StringTable2.Get(331155));
        }

        public struct FileEndpoints
        {
            public static string FileUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(331230));
            public static string FileVersionsUrl = SingletonHolder0849.Concat(ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(331267));
            /// <summary>
            /// Extends FileUrl, and FileDownloadUrl extends this in turn, so the three must keep
            /// this order; FilterEndpoints appends the same two table keys to build its own
            /// contents and download addresses.
            /// </summary>
            public static string FileContentsUrl = SingletonHolder0849.Concat(FileUrl,
                StringTable2.Get(331344));
            public static string FileDownloadUrl = SingletonHolder0849.Concat(FileContentsUrl,
                StringTable2.Get(57932));
            /// <summary>
            /// Same base and table key as FileUrl.
            /// </summary>
            public static string FileListUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(331230));
            public static string FileCountUrl = SingletonHolder0849.Concat(ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(331353));
            public static string FileCopyUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(331398));
            public static string FileMoveUrl = SingletonHolder0849.Concat(ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(331459));
            public static string FileDeleteUrl = SingletonHolder0849.Concat(ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(331528));
            public static string FileUploadsUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(331589));
            /// <summary>
            /// Both the upload status and commit addresses extend FileUploadsUrl, which must stay
            /// declared above them.
            /// </summary>
            public static string FileUploadStatusUrl = SingletonHolder0849.Concat(FileUploadsUrl,
                StringTable2.Get(331656));
            public static string FileUploadCommitUrl = SingletonHolder0849.Concat(FileUploadsUrl,
                StringTable2.Get(331671));
        }

        public struct FilterEndpoints
        {
            /// <summary>
            /// Uses the secondary base; FilterRootListUrl below is built from the same inputs.
            /// </summary>
            public static string FilterUrl = SingletonHolder0849.Concat(
                ApiConstants.SecondaryBaseUrl,
                StringTable2.Get(331706));
            public static string FilterListUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(331755));
            /// <summary>
            /// The create, update and status addresses extend FilterListUrl, which has the primary
            /// base. They therefore differ in prefix from FilterContentsUrl, which extends the
            /// secondary-based FilterUrl.
            /// </summary>
            public static string FilterCreateUrl = SingletonHolder0849.Concat(FilterListUrl,
                StringTable2.Get(331834));
            public static string FilterUpdateUrl = SingletonHolder0849.Concat(FilterListUrl,
                StringTable2.Get(331859));
            public static string FilterStatusUrl = SingletonHolder0849.Concat(FilterListUrl,
                StringTable2.Get(331910));
            public static string FilterContentsUrl = SingletonHolder0849.Concat(FilterUrl,
                StringTable2.Get(331344));
            public static string FilterDownloadUrl = SingletonHolder0849.Concat(FilterContentsUrl,
                StringTable2.Get(57932));
            public static string FilterRootListUrl = SingletonHolder0849.Concat(
                ApiConstants.SecondaryBaseUrl,
                StringTable2.Get(331706));
            /// <summary>
            /// FilterCountUrl and FilterSearchUrl pass identical arguments, using the same suffix
            /// key that the contents addresses append.
            /// </summary>
            public static string FilterCountUrl = SingletonHolder0849.Concat(FilterRootListUrl,
                StringTable2.Get(331344));
            public static string FilterSearchUrl = SingletonHolder0849.Concat(FilterRootListUrl,
                StringTable2.Get(331344));
            public static string FilterDeleteUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(331931));
            public static string FilterCopyUrl = SingletonHolder0849.Concat(ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(331998));
            public static string FilterMoveUrl = SingletonHolder0849.Concat(ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(332039));
            public static string FilterShareUrl = SingletonHolder0849.Concat(ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(332088));
            /// <summary>
            /// Taken from the table with no base prefix.
            /// </summary>
            public static string FilterOptionsUrl = StringTable2.Get(332173);
            public static string FilterPathUrl = SingletonHolder0849.Concat(ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(332266));
            /// <summary>
            /// Composite format string with a single item, {0}, in the projects segment, to be
            /// filled by string.Format or an equivalent. It is relative, with no base and no
            /// leading slash, and it is the only literal path text in this struct.
            /// </summary>
            public const string SubmittalFilterStatusPath = "rest/v1.1/projects/{0}/submittals/filter_options/status";
        }

        public struct WorkflowEndpoints
        {
            public static string WorkflowUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(332333));
            public static string WorkflowListUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(332333));
            public static string WorkflowContentsUrl = SingletonHolder0849.Concat(ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(332368));
        }

        public struct TemplateEndpoints
        {
            public static string TemplateUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(332411));
            /// <summary>
            /// Same inputs as TemplateUrl, just as WorkflowListUrl above repeats WorkflowUrl.
            /// </summary>
            public static string TemplateListUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(332411));
            public static string TemplateDetailUrl = SingletonHolder0849.Concat(ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(332426));
        }

        public struct ReportEndpoints
        {
            /// <summary>
            /// The only report address, built on the secondary base.
            /// </summary>
            public static string ReportUrl = SingletonHolder0849.Concat(
                ApiConstants.SecondaryBaseUrl,
                StringTable2.Get(332449));
        }

        public struct BillingEndpoints
        {
            public static string BillingUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(332528));
            public static string BillingListUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(332553));
            public static string BillingInvoicesUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(332586));
            public static string BillingPaymentsUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(332673));
            public static string BillingUsageUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(332756));
            /// <summary>
            /// Reuses the table keys of BillingUrl and BillingListUrl under the secondary base, so
            /// each pair differs only in prefix.
            /// </summary>
            public static string BillingRootListUrl = SingletonHolder0849.Concat(
                ApiConstants.SecondaryBaseUrl,
                StringTable2.Get(332528));
            public static string BillingCountUrl = SingletonHolder0849.Concat(
                ApiConstants.SecondaryBaseUrl,
                StringTable2.Get(332553));
            public static string BillingPlanUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(332825));
        }

        public struct SearchEndpoints
        {
            public static string SearchUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(332880));
            public static string SearchQueryUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(332919));
            public static string SearchResultsUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(332966));
            public static string SearchSuggestUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(333041));
            public static string SearchFacetsUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(333080));
            public static string SearchHistoryUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(333143));
            /// <summary>
            /// SearchListUrl repeats the inputs of SearchUrl, and SearchCountUrl those of
            /// SearchQueryUrl.
            /// </summary>
            public static string SearchListUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(332880));
            public static string SearchCountUrl = SingletonHolder0849.Concat(
                ApiConstants.PrimaryBaseUrl,
                StringTable2.Get(332919));
        }

        /// <summary>
        /// Relative paths with no leading slash; nothing in this file joins them to either base
        /// address.
        /// </summary>
        public struct OAuthPaths
        {
            public const string TokenPath = "oauth/token";
            public const string AuthorizePath = "oauth/authorize";
            public const string RevokePath = "oauth/revoke";
        }
    }
}
