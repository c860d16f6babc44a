/*
 * Builds the request routing table of BridgeListener: each entry maps a request name to a
 * BridgeConnection that accepts a payload of one fixed type and passes it to one handler method.
 * Handlers are the listener's own methods, static methods of SyncTaskScheduler and UNCPaths, and
 * instance methods of one bridge object per external service. Each bridge object is created here
 * and shared by every route of its service. Service routes are named by the service's Bridges enum
 * value, as an integer, followed by an action suffix such as "-get-folders". The constructor also
 * starts a stopwatch, loads settings, and stores the finished table in the connections field as
 * its last step.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Web;
using Microsoft.SharePoint.Client;
using App;
using Talnelia._360Sync.WindowsSync.Extension;
using Talnelia._360Sync.WindowsSync.Bridge.EndPoints;
using Talnelia._360Sync.WindowsSync.EndPoints;
using System.Data.OleDb;

namespace Talnelia._360Sync.Platform
{
	public partial class BridgeListener
	{
		/// <summary>
		/// Runs in a fixed order: timer, settings, bridge objects, routing table, then the field
		/// assignment. The table is filled by a collection initializer, which calls Dictionary.Add
		/// for each entry. If two keys ever produce the same string, Add throws ArgumentException
		/// and no listener is created. That can happen with a new literal matching a
		/// StringTable2.Get key, or with two entries using the same enum prefix and suffix. A new
		/// route therefore needs a key distinct from every other key in the list, including the
		/// computed ones.
		/// </summary>
		public BridgeListener() {
			// requestTimer must hold an instance before StartLogStopwatch is called on it. Both
			// happen first in the constructor, so that call comes before the settings load and
			// before any bridge object is built.
			requestTimer = new Stopwatch();
			requestTimer.StartLogStopwatch();
			// Settings are loaded once per listener, here, before any route exists, so this
			// constructor assigns applicationSettings before any handler in the table can run. If
			// Load throws, nothing in this constructor catches it, so the listener is not built
			// and no routes become available.
			applicationSettings = ApplicationSettings.Load();

			// Each bridge is only a local variable, but the method-group conversions in the table
			// below create delegates bound to these instances, so each object lives as long as the
			// routing table does. All routes of one service call the same instance. Whatever state
			// a bridge keeps after its upsert-connection call is therefore what its later folder
			// calls see. SharePoint's get-regions route is the only one in this table wrapped in
			// ParameterlessHandler instead of JsonRequestHandler, so it takes no payload.
			SharePointBridge sharePoint = new SharePointBridge();
			// The Bluebeam instance serves six routes. Folder listing is split into get-folders,
			// bound to GetFolder, and get-subfolders, bound to GetSubFolders, each with its own
			// nested input type.
			BluebeamBridge bluebeam = new BluebeamBridge();
			// Procore has the largest group of routes: connection, companies, projects, folders,
			// drawings, RFIs, submittals, photos and tool titles. The companies route is the only
			// Procore entry whose key comes from StringTable2.Get instead of the enum prefix. The
			// three RFI routes share the GetRFIsInput payload, and the submittal status and
			// response routes share GetSubmittalStatusesInput.
			ProcoreBridge procore = new ProcoreBridge();
			// Viewpoint's seven routes include get-sites, which takes the plain connection
			// settings, and get-site-id, which takes a GetSiteIdInput. Its folder routes each take
			// their own input type nested in ViewpointBridge.
			ViewpointBridge viewpoint = new ViewpointBridge();
			// Go by the keys, not the variable name: this Bim360FieldBridge instance serves the
			// routes prefixed with Bridges.BIM360_Document_Management. Both its upsert and
			// get-projects routes take Bim360ConnectionSettings.
			Bim360FieldBridge bim360Field = new Bim360FieldBridge();
			// The Forge instance serves every route prefixed with Bridges.BIM360, including the
			// RFI, submittal, version-set and permission routes. The four permission routes all
			// take the same UserPermissionCheck payload and differ only in the method they call.
			// The get-rfi, get-rfi-statuses and get-rfi-assignees routes likewise share
			// GetRFIsInput.
			ForgeBridge forge = new ForgeBridge();
			// Seldedex's get-projects key is bound to GetWorkspaces, so the action name in the key
			// and the bridge method name differ. Callers use the key, so renaming the method does
			// not change the route. The get-tags route exists for this service alone in the table.
			SeldedexBridge seldedex = new SeldedexBridge();
			// Glue routes use the Bridges.BIM360Glue prefix and take the same
			// Bim360ConnectionSettings type as the document management group, but they call a
			// separate bridge object. One Glue entry takes its key from StringTable2.Get and is
			// bound to UpsertConnection, so two keys in this group reach that method.
			Bim360GlueBridge bim360Glue = new Bim360GlueBridge();
			// Vault has a pair of routes for additional data. generate-additional-data takes a
			// VaultAdditionalData object, while parse-additional-data takes a string, so each
			// works from a different form of that data. get-lifecycle-values needs only the
			// connection settings.
			VaultBridge vault = new VaultBridge();
			// Citrix Sharefile separates root listing from child listing. Its get-folders key is
			// bound to GetRootFolders and needs only the connection settings, while get-subfolders
			// takes a GetSubFoldersInput and get-folder-name calls GetFolder with a
			// GetFolderInput.
			CitrixSharefileBridge citrixSharefile = new CitrixSharefileBridge();
			// PlanGrid's get-projects route takes a GetProjectInput rather than the connection
			// settings. Its get-permission key calls CheckUserHavingUploadPermissions with a
			// ValidateDestination payload.
			PlangridBridge plangrid = new PlangridBridge();
			// NewForma's get-folders, get-folder-name and get-files routes all take the same
			// GetFolderInput type, so one payload shape serves three different calls on this
			// instance.
			NewFormaBridge newForma = new NewFormaBridge();
			// Egnyte's folder listing goes through a single get-folders route with a
			// GetFoldersInput. Creating a folder uses a separate CreateFolderInput type.
			EgnyteBridge egnyte = new EgnyteBridge();
			// One TrimbleBridge instance is registered under two prefixes. Bridges.Trimble covers
			// portfolios, projects and folders, and Bridges.TrimbleEDC covers the RFI and document
			// permission checks and the RFI status and assignee lookups. Both groups therefore
			// share any state this object holds.
			TrimbleBridge trimble = new TrimbleBridge();
			// The full namespace is written out so the type resolves to
			// WindowsSync.Bridge.EndPoints even though WindowsSync.EndPoints is also imported. The
			// Azure Blob -get-buckets route is bound to GetBlobContainers, the same suffix the
			// other cloud storage bridge uses for GetS3Buckets.
			Talnelia._360Sync.WindowsSync.Bridge.EndPoints.AzureBlobBridge azureBlob = new Talnelia._360Sync.WindowsSync.Bridge.EndPoints.AzureBlobBridge();
			// Also fully qualified. Both cloud storage bridges take CloudStorageConnectionSettings
			// for upsert, bucket listing and reset. Their folder inputs are separate nested types,
			// AwsS3Bridge.GetFoldersInput and AzureBlobBridge.GetFoldersInput, so each route
			// deserializes into the type declared in its own entry.
			Talnelia._360Sync.WindowsSync.Bridge.EndPoints.AwsS3Bridge awsS3 = new Talnelia._360Sync.WindowsSync.Bridge.EndPoints.AwsS3Bridge();

			// Keys are matched with the default string comparer, so lookups are exact and
			// case-sensitive. General routes come first, named either by literals such as
			// "get-accounts" or by StringTable2.Get. Service routes follow, named by the enum
			// value as an integer string plus a suffix. For example, if a member's integer value
			// were 7, its create-folder key would be "7-create-folder". The type argument of
			// JsonRequestHandler is the payload type each handler expects. Several routes share
			// one type, such as the IsSlotAvailable and RecommendBestTime pair. Entry order does
			// not affect lookup.
			Dictionary<string, BridgeConnection> routings = new Dictionary<string, BridgeConnection>
			{
				{ "test-log", new JsonRequestHandler<string>(test) },
				{ "log-session", new JsonRequestHandler<string>(log) },
				{ "get-app-settings", new JsonRequestHandler<object>(GetAppSettingsData) },
				{ "get-accounts", new JsonRequestHandler<LoginCredentials>(GetAccounts) },
				{ "get-all-entities", new JsonRequestHandler<object>(GetLocalConfigObj) },
				{ "init-connection", new JsonRequestHandler<object>(InitializeConnection) },
				{ StringTable2.Get(104762), new JsonRequestHandler<object>(HandleSessionRequest) },
				{ StringTable2.Get(105988), new JsonRequestHandler<SyncTaskScheduler.UpdateScheduleRequest>(SyncTaskScheduler.UpdateSchedule) },
				{ StringTable2.Get(106025), new JsonRequestHandler<SyncTaskScheduler.GetScheduleRequest>(SyncTaskScheduler.GetSchedule) },
				{ StringTable2.Get(106056), new JsonRequestHandler<SyncTaskScheduler.GetSchedulesRequest>(SyncTaskScheduler.GetSchedules) },
				{ StringTable2.Get(106089), new JsonRequestHandler<SyncTaskScheduler.CreateShortcutRequest>(SyncTaskScheduler.CreateShortcut) },
				{ StringTable2.Get(104815), new JsonRequestHandler<SyncTaskScheduler.ValidateCredentialsRequest>(SyncTaskScheduler.ValidateTaskSchedulerCredentials) },
				{ StringTable2.Get(106118), new JsonRequestHandler<string>(HandlePathRequest) },
				{ StringTable2.Get(106155), new JsonRequestHandler<List<DeleteProjectLogsRequest>>(DeleteProjectLogs) },
				{ StringTable2.Get(106190), new JsonRequestHandler<EmailSettings>(SaveEmailSettings) },
				{ StringTable2.Get(106229), new JsonRequestHandler<string>(UNCPaths.TryForceUNCPathIfNetworkDrive) },
				{ StringTable2.Get(106288), new JsonRequestHandler<Talnelia._360Sync.WindowsSync.Extension.SupportTeam>(CheckSupportTeamAccess) },
				{ StringTable2.Get(106325), new JsonRequestHandler<string>(CheckConnectionName) },
				{ StringTable2.Get(59585), new JsonRequestHandler<Talnelia._360Sync.WindowsSync.Extension.AutomailTeam>(ForwardAutomailTeam) },
				{ StringTable2.Get(106348), new JsonRequestHandler<List<object>>(GetDefaultToolList) },
				{ StringTable2.Get(106385), new JsonRequestHandler<SyncTaskScheduler.ScheduledSlotAvailabilityRequest>(SyncTaskScheduler.IsSlotAvailable) },
				{ StringTable2.Get(106416), new JsonRequestHandler<SyncTaskScheduler.ScheduledSlotAvailabilityRequest>(SyncTaskScheduler.RecommendBestTime) },
				{ StringTable2.Get(106451), new JsonRequestHandler<Talnelia._360Sync.WindowsSync.Extension.ConnectorsToVerify>(VerifyConnectors) },
				{ StringTable2.Get(106484), new JsonRequestHandler<Talnelia._360Sync.WindowsSync.Extension.ConnectorFileExtensions>(GetConnectorFileTypes) },
				{ StringTable2.Get(106541), new JsonRequestHandler<object>(SyncTaskScheduler.GetEventLogStatus) },
				{ StringTable2.Get(106592), new JsonRequestHandler<bool>(SyncTaskScheduler.BuildLaunchResult) },
				{ StringTable2.Get(106651), new JsonRequestHandler<bool>(HandleLaunchRequest) },
				{ StringTable2.Get(106694), new JsonRequestHandler<MultipleProjectsInput>(CreateMultipleProjects) },
				{ StringTable2.Get(106739), new JsonRequestHandler<GetAccProjectTemplatesInput>(GetACCProjectTemplates) },
				{ StringTable2.Get(106784), new JsonRequestHandler<GetProcoreProjectTemplatesInput>(GetProcoreProjectTemplates) },
				{ StringTable2.Get(106837), new JsonRequestHandler<VerifyProjectToolsAccessInput>(VerifyProjectToolsAccess) },
				// ----- SharePoint methods ---------------------- 
				{ ((int)Bridges.SharePoint).ToString() + "-upsert-connection", new JsonRequestHandler<SharePointConnectionSettings>(sharePoint.UpsertConnection) },
				{ ((int)Bridges.SharePoint).ToString() + "-get-sites", new JsonRequestHandler<SharePointConnectionSettings>(sharePoint.GetSites) },
				{ ((int)Bridges.SharePoint).ToString() + "-get-folder-name", new JsonRequestHandler<SharePointBridge.GetFolderNameRequest>(sharePoint.GetFolderName) },
				{ ((int)Bridges.SharePoint).ToString() + "-get-folders", new JsonRequestHandler<SharePointBridge.GetFoldersRequest>(sharePoint.GetFolders) },
				{ ((int)Bridges.SharePoint).ToString() + "-create-folder", new JsonRequestHandler<SharePointBridge.CreateFolderInput>(sharePoint.CreateFolder) },
				{ ((int)Bridges.SharePoint).ToString() + "-get-regions", new ParameterlessHandler(sharePoint.GetSharePointTenantRegions) },
				{ ((int)Bridges.SharePoint).ToString() + "-reset-connection", new JsonRequestHandler<SharePointConnectionSettings>(sharePoint.UpsertConnection) },
				// ----------------------------------------------
				// ----- Bluebeam methods -----------------------
				{ ((int)Bridges.Bluebeam).ToString() + "-upsert-connection", new JsonRequestHandler<BluebeamConnectionSettings>(bluebeam.UpsertConnection) },
				{ ((int)Bridges.Bluebeam).ToString() + "-get-projects", new JsonRequestHandler<BluebeamConnectionSettings>(bluebeam.GetProjects) },
				{ ((int)Bridges.Bluebeam).ToString() + "-get-folders", new JsonRequestHandler<BluebeamBridge.GetFolderInput>(bluebeam.GetFolder) },
				{ ((int)Bridges.Bluebeam).ToString() + "-get-subfolders", new JsonRequestHandler<BluebeamBridge.GetSubFoldersInput>(bluebeam.GetSubFolders) },
				{ ((int)Bridges.Bluebeam).ToString() + "-create-folder", new JsonRequestHandler<BluebeamBridge.CreateFolderInput>(bluebeam.CreateFolder) },
				{ ((int)Bridges.Bluebeam).ToString() + "-reset-connection", new JsonRequestHandler<BluebeamConnectionSettings>(bluebeam.ResetConnection) },
				// ----------------------------------------------
				// ----- Procore methods ------------------------
				{ ((int)Bridges.Procore).ToString() + "-upsert-connection", new JsonRequestHandler<ProcoreConnectionSettings>(procore.UpsertConnection) },
				{ StringTable2.Get(60019), new JsonRequestHandler<ProcoreConnectionSettings>(procore.GetCompanies) },
				{ ((int)Bridges.Procore).ToString() + "-get-projects", new JsonRequestHandler<ProcoreBridge.GetProjectsInput>(procore.GetProjects) },
				{ ((int)Bridges.Procore).ToString() + "-get-company", new JsonRequestHandler<ProcoreBridge.GetCompanyIdInput>(procore.GetCompanyId) },
				{ ((int)Bridges.Procore).ToString() + "-get-folders", new JsonRequestHandler<ProcoreBridge.GetSubFoldersInput>(procore.GetSubFolders) },
				{ ((int)Bridges.Procore).ToString() + "-get-folder-name", new JsonRequestHandler<ProcoreBridge.GetFolderNameInput>(procore.GetFolderName) },
				{ ((int)Bridges.Procore).ToString() + "-create-folder", new JsonRequestHandler<ProcoreBridge.CreateFolderInput>(procore.CreateFolder) },
				{ ((int)Bridges.Procore).ToString() + "-reset-connection", new JsonRequestHandler<ProcoreConnectionSettings>(procore.ResetConnection) },

				{ ((int)Bridges.Procore).ToString() + "-get-drawings", new JsonRequestHandler<ProcoreBridge.GetDrawingsInput>(procore.GetDrawings) },
				{ ((int)Bridges.Procore).ToString() + "-get-drawings-sets", new JsonRequestHandler<ProcoreBridge.GetDrawingSetsInput>(procore.GetDrawingSets) },
				{ ((int)Bridges.Procore).ToString() + "-get-drawings-areas", new JsonRequestHandler<ProcoreBridge.GetDrawingAreasInput>(procore.GetDrawingAreas) },
				{ ((int)Bridges.Procore).ToString() + "-create-drawings-set", new JsonRequestHandler<ProcoreBridge.CreateDrawingSetInput>(procore.CreateDrawingSet) },
				{ ((int)Bridges.Procore).ToString() + "-create-drawings-area", new JsonRequestHandler<ProcoreBridge.CreateDrawingAreaInput>(procore.CreateDrawingArea) },

				
				{ ((int)Bridges.Procore).ToString() + "-get-rfi", new JsonRequestHandler<ProcoreBridge.GetRFIsInput>(procore.GetRFIs) },

				{ ((int)Bridges.Procore).ToString() + "-get-rfi-statuses", new JsonRequestHandler<ProcoreBridge.GetRFIsInput>(procore.GetRFIStatuses) },
				{ ((int)Bridges.Procore).ToString() + "-get-rfi-ball-in-court", new JsonRequestHandler<ProcoreBridge.GetRFIsInput>(procore.GetRFIBallInCourtIds) },

				{ ((int)Bridges.Procore).ToString() + "-get-submittals", new JsonRequestHandler<ProcoreBridge.GetSubmittalsInput>(procore.GetSubmittals) },
				{ ((int)Bridges.Procore).ToString() + "-get-submittal-status", new JsonRequestHandler<ProcoreBridge.GetSubmittalStatusesInput>(procore.GetSubmittalStatuses) },
				{ ((int)Bridges.Procore).ToString() + "-get-submittal-responses", new JsonRequestHandler<ProcoreBridge.GetSubmittalStatusesInput>(procore.GetSubmittalResponses) },
				{ ((int)Bridges.Procore).ToString() + "-get-photos", new JsonRequestHandler<ProcoreBridge.GetPhotosInput>(procore.GetPhotoAlbums) },
				{ ((int)Bridges.Procore).ToString() + "-create-photos", new JsonRequestHandler<ProcoreBridge.CreatePhotosInput>(procore.CreatePhotoAlbum) },
				{ ((int)Bridges.Procore).ToString() + "-get-tools-title", new JsonRequestHandler<ProcoreBridge.GetProjectToolTitlesInput>(procore.GetProjectToolTitles) },
				// ----------------------------------------------
				// ----- Viewpoint methods ----------------------
				{ ((int)Bridges.ViewPoint).ToString() + "-upsert-connection", new JsonRequestHandler<ViewpointConnectionSettings>(viewpoint.UpsertConnection) },
				{ ((int)Bridges.ViewPoint).ToString() + "-get-sites", new JsonRequestHandler<ViewpointConnectionSettings>(viewpoint.GetSites) },
				{ ((int)Bridges.ViewPoint).ToString() + "-get-site-id", new JsonRequestHandler<ViewpointBridge.GetSiteIdInput>(viewpoint.GetSiteId) },
				{ ((int)Bridges.ViewPoint).ToString() + "-get-folders", new JsonRequestHandler<ViewpointBridge.GetSubFoldersInput>(viewpoint.GetSubFolders) },
				{ ((int)Bridges.ViewPoint).ToString() + "-get-folder-name", new JsonRequestHandler<ViewpointBridge.GetFolderInput>(viewpoint.GetFolderName) },
				{ ((int)Bridges.ViewPoint).ToString() + "-create-folder", new JsonRequestHandler<ViewpointBridge.CreateFolderInput>(viewpoint.CreateFolder) },
				{ ((int)Bridges.ViewPoint).ToString() + "-reset-connection", new JsonRequestHandler<ViewpointConnectionSettings>(viewpoint.ResetConnection) },
				// ----------------------------------------------
				// ----- BIM 360 methods ------------------------
				{ ((int)Bridges.BIM360_Document_Management).ToString() + "-upsert-connection", new JsonRequestHandler<Bim360ConnectionSettings>(bim360Field.UpsertConnection) },
				{ ((int)Bridges.BIM360_Document_Management).ToString() + "-get-projects", new JsonRequestHandler<Bim360ConnectionSettings>(bim360Field.GetProjects) },
				{ ((int)Bridges.BIM360_Document_Management).ToString() + "-get-subfolders", new JsonRequestHandler<Bim360FieldBridge.GetSubFoldersInput>(bim360Field.GetSubFolders) },
				{ ((int)Bridges.BIM360_Document_Management).ToString() + "-create-folder", new JsonRequestHandler<Bim360FieldBridge.CreateFolderInput>(bim360Field.CreateFolder) },
				{ ((int)Bridges.BIM360_Document_Management).ToString() + "-reset-connection", new JsonRequestHandler<Bim360ConnectionSettings>(bim360Field.ResetConnection) },
				// ----------------------------------------------
				// ----- BIM 360 Plan methods (FORGE) -----------
				{ ((int)Bridges.BIM360).ToString() + "-upsert-connection", new JsonRequestHandler<ForgeBridge.UpsertConnectionInput>(forge.UpsertConnection) },
				{ ((int)Bridges.BIM360).ToString() + "-get-hubs", new JsonRequestHandler<ForgeBridge.GetHubsInput>(forge.GetHubs) },
				{ ((int)Bridges.BIM360).ToString() + "-get-projects", new JsonRequestHandler<ForgeBridge.GetProjectsInput>(forge.GetProjects) },
				{ ((int)Bridges.BIM360).ToString() + "-get-subfolders", new JsonRequestHandler<ForgeBridge.GetSubItemsInput>(forge.GetSubItems) },
				{ ((int)Bridges.BIM360).ToString() + "-get-infolder-by-name", new JsonRequestHandler<ForgeBridge.GetItemNameInput>(forge.GetItemName) },
				{ ((int)Bridges.BIM360).ToString() + "-create-folder", new JsonRequestHandler<ForgeBridge.CreateFolderInput>(forge.CreateFolder) },
				{ ((int)Bridges.BIM360).ToString() + "-get-integrations-config", new JsonRequestHandler<ForgeBridge.GetIssuesConfig>(forge.GetForgeIssueManagementFilters) },
				{ ((int)Bridges.BIM360).ToString() + "-reset-connection", new JsonRequestHandler<ForgeBridge.UpsertConnectionInput>(forge.ResetConnection) },
				{ ((int)Bridges.BIM360).ToString() + "-get-folderattributes", new JsonRequestHandler<ForgeBridge.GetForgeFolderAttributesInput>(forge.GetForgeFolderAttributes) },
				{ ((int)Bridges.BIM360).ToString() + "-get-rfi", new JsonRequestHandler<ForgeBridge.GetRFIsInput>(forge.GetRFIs) },
				{ ((int)Bridges.BIM360).ToString() + "-get-rfi-statuses", new JsonRequestHandler<ForgeBridge.GetRFIsInput>(forge.GetRFIStatuses) },
				{ ((int)Bridges.BIM360).ToString() + "-get-rfi-assignees", new JsonRequestHandler<ForgeBridge.GetRFIsInput>(forge.GetRFIAssignees) },
				{ ((int)Bridges.BIM360).ToString() + "-get-submittal-status", new JsonRequestHandler<ForgeBridge.GetSubmittalStatusesInput>(forge.GetSubmittalStatuses) },
				{ ((int)Bridges.BIM360).ToString() + "-get-submittal-responses", new JsonRequestHandler<ForgeBridge.GetSubmittalResponsesInput>(forge.GetSubmittalResponses) },
				{ ((int)Bridges.BIM360).ToString() + "-get-version-sets", new JsonRequestHandler<ForgeBridge.GetVersionSetsInput>(forge.GetVersionSets) },
				{ ((int)Bridges.BIM360).ToString() + "-create-version-set", new JsonRequestHandler<ForgeBridge.CreateVersionSetInput>(forge.CreateVersionSet) },
				{ ((int)Bridges.BIM360).ToString() + "-get-photoalbums", new JsonRequestHandler<ForgeBridge.GetSheetCollectionsInput>(forge.GetSheetCollections) },
				{ ((int)Bridges.BIM360).ToString() + "-get-permission-for-submittals", new JsonRequestHandler<ForgeBridge.UserPermissionCheck>(forge.CheckUserSubmittalPermission) },
				{ ((int)Bridges.BIM360).ToString() + "-get-permission-for-documents", new JsonRequestHandler<ForgeBridge.UserPermissionCheck>(forge.CheckUserDocumentsPermission) },
				{ ((int)Bridges.BIM360).ToString() + "-get-permission-for-rfi", new JsonRequestHandler<ForgeBridge.UserPermissionCheck>(forge.CheckUserRFIPermission) },
				{ ((int)Bridges.BIM360).ToString() + "-get-permission-for-photos", new JsonRequestHandler<ForgeBridge.UserPermissionCheck>(forge.CheckUserPhotosPermission) },
				// ----------------------------------------------
				// ----- Seldedex methods --------------------------
				{ ((int)Bridges.Seldedex).ToString() + "-upsert-connection", new JsonRequestHandler<SeldedexConnectionSettings>(seldedex.UpsertConnection) },
				{ ((int)Bridges.Seldedex).ToString() + "-get-projects", new JsonRequestHandler<SeldedexConnectionSettings>(seldedex.GetWorkspaces) },
				{ ((int)Bridges.Seldedex).ToString() + "-get-subfolders", new JsonRequestHandler<SeldedexBridge.GetSubFoldersInput>(seldedex.GetSubFolders) },
				{ ((int)Bridges.Seldedex).ToString() + "-get-folder-name", new JsonRequestHandler<SeldedexBridge.GetFolderNameInput>(seldedex.GetFolderName) },
				{ ((int)Bridges.Seldedex).ToString() + "-get-tags", new JsonRequestHandler<SeldedexBridge.GetTagsInput>(seldedex.GetTags) },
				{ ((int)Bridges.Seldedex).ToString() + "-create-folder", new JsonRequestHandler<SeldedexBridge.CreateFolderInput>(seldedex.CreateFolder) },
				{ ((int)Bridges.Seldedex).ToString() + "-reset-connection", new JsonRequestHandler<SeldedexConnectionSettings>(seldedex.UpsertConnection) },
				// ----------------------------------------------
				// ----- BIM 360 methods (Glue) -----------------
				{ ((int)Bridges.BIM360Glue).ToString() + "-upsert-connection", new JsonRequestHandler<Bim360ConnectionSettings>(bim360Glue.UpsertConnection) },
				{ ((int)Bridges.BIM360Glue).ToString() + "-get-projects", new JsonRequestHandler<Bim360ConnectionSettings>(bim360Glue.GetProjects) },
				{ ((int)Bridges.BIM360Glue).ToString() + "-get-subfolders", new JsonRequestHandler<Bim360GlueBridge.GetFolderItemsInput>(bim360Glue.GetFolderItems) },
				{ ((int)Bridges.BIM360Glue).ToString() + "-get-infolder-by-name", new JsonRequestHandler<Bim360GlueBridge.GetItemNameInput>(bim360Glue.GetItemName) },
				{ StringTable2.Get(108346), new JsonRequestHandler<Bim360ConnectionSettings>(bim360Glue.UpsertConnection) },
				{ ((int)Bridges.BIM360Glue).ToString() + "-create-folder", new JsonRequestHandler<Bim360GlueBridge.CreateFolderInput>(bim360Glue.CreateFolder) },
				// ----------------------------------------------
				// ----- Vault methods --------------------------
				{ ((int)Bridges.Vault).ToString() + "-upsert-connection", new JsonRequestHandler<VaultConnectionSettings>(vault.UpsertConnection) },
				{ ((int)Bridges.Vault).ToString() + "-reset-connection", new JsonRequestHandler<VaultConnectionSettings>(vault.ResetConnection) },
				{ ((int)Bridges.Vault).ToString() + "-get-subfolders", new JsonRequestHandler<VaultBridge.GetSubFoldersInput>(vault.GetSubFolders) },
				{ ((int)Bridges.Vault).ToString() + "-get-lifecycle-values", new JsonRequestHandler<VaultConnectionSettings>(vault.GetLifecycleStates) },
				{ ((int)Bridges.Vault).ToString() + "-generate-additional-data", new JsonRequestHandler<Talnelia._360Sync.WindowsSync.EndPoints.VaultAdditionalData>(vault.GenerateAdditionalData) },
				{ ((int)Bridges.Vault).ToString() + "-parse-additional-data", new JsonRequestHandler<string>(vault.ParseAdditionalData) },
				// ----------------------------------------------
				// ----- Citrix Sharefile methods ---------------
				{ ((int)Bridges.CitrixSharefile).ToString() + "-upsert-connection", new JsonRequestHandler<CitrixSharefileConnectionSettings>(citrixSharefile.UpsertConnection) },
				{ ((int)Bridges.CitrixSharefile).ToString() + "-get-subfolders", new JsonRequestHandler<CitrixSharefileBridge.GetSubFoldersInput>(citrixSharefile.GetSubFolders) },
				{ ((int)Bridges.CitrixSharefile).ToString() + "-get-folder-name", new JsonRequestHandler<CitrixSharefileBridge.GetFolderInput>(citrixSharefile.GetFolder) },
				{ ((int)Bridges.CitrixSharefile).ToString() + "-get-folders", new JsonRequestHandler<CitrixSharefileConnectionSettings>(citrixSharefile.GetRootFolders) },
				{ ((int)Bridges.CitrixSharefile).ToString() + "-create-folder", new JsonRequestHandler<CitrixSharefileBridge.CreateFolderInput>(citrixSharefile.CreateFolder) },
				{ ((int)Bridges.CitrixSharefile).ToString() + "-reset-connection", new JsonRequestHandler<CitrixSharefileConnectionSettings>(citrixSharefile.ResetConnection) },
				// ----------------------------------------------
				// ----- NewForma methods -----------------------
				{ ((int)Bridges.NewForma).ToString() + "-upsert-connection", new JsonRequestHandler<NewFormaConnectionSettings>(newForma.UpsertConnection) },
				{ ((int)Bridges.NewForma).ToString() + "-get-projects", new JsonRequestHandler<NewFormaConnectionSettings>(newForma.GetProjects) },
				{ ((int)Bridges.NewForma).ToString() + "-get-folders", new JsonRequestHandler<NewFormaBridge.GetFolderInput>(newForma.GetFolders) },
				{ ((int)Bridges.NewForma).ToString() + "-get-folder-name", new JsonRequestHandler<NewFormaBridge.GetFolderInput>(newForma.GetFolderName) },
				{ ((int)Bridges.NewForma).ToString() + "-get-files", new JsonRequestHandler<NewFormaBridge.GetFolderInput>(newForma.GetFiles) },
				{ ((int)Bridges.NewForma).ToString() + "-create-folder", new JsonRequestHandler<NewFormaBridge.CreateFolderInput>(newForma.CreateFolder) },
				{ ((int)Bridges.NewForma).ToString() + "-reset-connection", new JsonRequestHandler<NewFormaConnectionSettings>(newForma.UpsertConnection) },
				// ----------------------------------------------
				// ----- PlanGrid methods -----------------------
				{ ((int)Bridges.Plangrid).ToString() + "-upsert-connection", new JsonRequestHandler<PlangridConnectionSettings>(plangrid.UpsertConnection) },
				{ ((int)Bridges.Plangrid).ToString() + "-get-projects", new JsonRequestHandler<PlangridBridge.GetProjectInput>(plangrid.GetProjects) },
				{ ((int)Bridges.Plangrid).ToString() + "-get-permission", new JsonRequestHandler<PlangridBridge.ValidateDestination>(plangrid.CheckUserHavingUploadPermissions) },
				{ ((int)Bridges.Plangrid).ToString() + "-get-subfolders", new JsonRequestHandler<PlangridBridge.GetSubFoldersInput>(plangrid.GetSubFolders) },
				{ ((int)Bridges.Plangrid).ToString() + "-get-folder-name", new JsonRequestHandler<PlangridBridge.GetFolderNameInput>(plangrid.GetFolderName) },
				{ ((int)Bridges.Plangrid).ToString() + "-reset-connection", new JsonRequestHandler<PlangridConnectionSettings>(plangrid.ResetConnection) },
				// ----------------------------------------------
				// ----- Egnyte methods -------------------------
				{ ((int)Bridges.Egnyte).ToString() + "-upsert-connection", new JsonRequestHandler<EgnyteConnectionSettings>(egnyte.UpsertConnection) },
				{ ((int)Bridges.Egnyte).ToString() + "-get-folders", new JsonRequestHandler<EgnyteBridge.GetFoldersInput>(egnyte.GetFolders) },
				{ ((int)Bridges.Egnyte).ToString() + "-create-folder", new JsonRequestHandler<EgnyteBridge.CreateFolderInput>(egnyte.CreateFolder) },
				{ ((int)Bridges.Egnyte).ToString() + "-reset-connection", new JsonRequestHandler<EgnyteConnectionSettings>(egnyte.ResetConnection) },
				// ----------------------------------------------
				// ----- Trimble methods (MEP) ------------------
				{ ((int)Bridges.Trimble).ToString() + "-upsert-connection", new JsonRequestHandler<TrimbleConnectionSettings>(trimble.UpsertConnection) },
				{ ((int)Bridges.Trimble).ToString() + "-get-portfolios", new JsonRequestHandler<TrimbleBridge.GetPortfoliosInput>(trimble.GetPortfolios) },
				{ ((int)Bridges.Trimble).ToString() + "-get-projects", new JsonRequestHandler<TrimbleBridge.GetProjectsInput>(trimble.GetProjects) },
				{ ((int)Bridges.Trimble).ToString() + "-get-folders", new JsonRequestHandler<TrimbleBridge.GetFoldersInput>(trimble.GetFolders) },
				{ ((int)Bridges.Trimble).ToString() + "-get-folder-name", new JsonRequestHandler<TrimbleBridge.GetFolderNameInput>(trimble.GetFolderName) },
				{ ((int)Bridges.Trimble).ToString() + "-create-folder", new JsonRequestHandler<TrimbleBridge.CreateFolderInput>(trimble.CreateFolder) },
				{ ((int)Bridges.Trimble).ToString() + "-reset-connection", new JsonRequestHandler<TrimbleConnectionSettings>(trimble.ResetConnection) },
				// ----------------------------------------------
				// ----- Trimble methods (EDC) ------------------
				{ ((int)Bridges.TrimbleEDC).ToString() + "-get-rfi-permission", new JsonRequestHandler<TrimbleBridge.TrimblePermissionCheck>(trimble.CheckTrimbleRFIPermission) },
				{ ((int)Bridges.TrimbleEDC).ToString() + "-get-doc-permission", new JsonRequestHandler<TrimbleBridge.TrimblePermissionCheck>(trimble.CheckTrimbleDocumentPermission) },
				{ ((int)Bridges.TrimbleEDC).ToString() + "-get-rfi-statuses", new JsonRequestHandler<TrimbleBridge.GetRFIsInput>(trimble.GetRFIStatuses) },
				{ ((int)Bridges.TrimbleEDC).ToString() + "-get-rfi-assignees", new JsonRequestHandler<TrimbleBridge.GetRFIsInput>(trimble.GetRFIAssignees) },
				// ----------------------------------------------
				// ----- AWS S3 methods -------------------------
				{ ((int)Bridges.Bim360SmartSheet).ToString() + "-upsert-connection", new JsonRequestHandler<CloudStorageConnectionSettings>(awsS3.UpsertConnection) },
				{ ((int)Bridges.Bim360SmartSheet).ToString() + "-get-buckets", new JsonRequestHandler<CloudStorageConnectionSettings>(awsS3.GetS3Buckets) },
				{ ((int)Bridges.Bim360SmartSheet).ToString() + "-get-folders", new JsonRequestHandler<Talnelia._360Sync.WindowsSync.Bridge.EndPoints.AwsS3Bridge.GetFoldersInput>(awsS3.GetFolders) },
				{ ((int)Bridges.Bim360SmartSheet).ToString() + "-create-folder", new JsonRequestHandler<Talnelia._360Sync.WindowsSync.Bridge.EndPoints.AwsS3Bridge.CreateFolderInput>(awsS3.CreateFolder) },
				{ ((int)Bridges.Bim360SmartSheet).ToString() + "-reset-connection", new JsonRequestHandler<CloudStorageConnectionSettings>(awsS3.ResetConnection) },
				// ----------------------------------------------
				// ----- Azure Blob methods ---------------------
				{ ((int)Bridges.AzureBlob).ToString() + "-upsert-connection", new JsonRequestHandler<CloudStorageConnectionSettings>(azureBlob.UpsertConnection) },
				{ ((int)Bridges.AzureBlob).ToString() + "-get-buckets", new JsonRequestHandler<CloudStorageConnectionSettings>(azureBlob.GetBlobContainers) },
				{ ((int)Bridges.AzureBlob).ToString() + "-get-folders", new JsonRequestHandler<Talnelia._360Sync.WindowsSync.Bridge.EndPoints.AzureBlobBridge.GetFoldersInput>(azureBlob.GetFolders) },
				{ ((int)Bridges.AzureBlob).ToString() + "-reset-connection", new JsonRequestHandler<CloudStorageConnectionSettings>(azureBlob.ResetConnection) },
			};
			// The table is stored only after every entry has been added, so this constructor never
			// leaves a partly built map in connections. Each listener gets its own dictionary and
			// its own bridge objects, because both are created on every constructor call.
			this.connections = routings;
		}
	}
}
