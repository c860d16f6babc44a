/*
 * Runs operations against the BIM 360 / Forge services for one caller. Connection setup and reset
 * re-authenticate a source and then store the result through BridgeUtil into one of two
 * per-instance caches keyed by connection id. A request with a connection id goes through a user
 * source and the account cache. A request without one goes through a Forge integration source and
 * the integration cache. Every query method hands a lambda to RunWithConnection with the
 * connection id and team flag. Inside the lambda, the supplied connection's settings provide the
 * access token, hub id and project id that each API call needs.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using App;
using Talnelia;
using Talnelia._360Sync.Platform;
using RalnoTo;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using HubsApi = Autodesk.Forge.Model.HubsApi;
using ProjectsApi = Autodesk.Forge.Model.ProjectsApi;
using FoldersApi = Autodesk.Forge.Model.FoldersApi;
using ItemsApi = Autodesk.Forge.Model.ItemsApi;
using VersionsApi = Autodesk.Forge.Model.VersionsApi;

namespace Talnelia._360Sync.Platform
{
    public partial class ForgeBridge
    {
        /// <summary>
        /// Filled only by the integration path. Also read back by that path's auth check, so a
        /// previously stored connection for the same id can be offered to CheckAuth.
        /// </summary>
        private Dictionary<string, DocumentClient3> integrationConnectionCache;
        /// <summary>
        /// Filled by the user-source path in UpsertConnection and ResetConnection.
        /// </summary>
        private Dictionary<string, DocumentClient3> accountConnectionCache;

        /// <summary>
        /// Both caches start empty for each instance, so nothing cached here is shared between
        /// ForgeBridge objects.
        /// </summary>
        public ForgeBridge()
        {
            integrationConnectionCache = new Dictionary<string, DocumentClient3>();
            accountConnectionCache = new Dictionary<string, DocumentClient3>();
        }

        /// <summary>
        /// Chooses the path by whether a connection id is given. With an id, the user connection is
        /// re-authenticated and then upserted into the account cache. Without one, the integration
        /// path below is used.
        /// </summary>
        public UpsertConnectionResult UpsertConnection(UpsertConnectionInput input)
        {
            if (!string.IsNullOrEmpty(input.connectionId))
            {
                //if the connection already exists, we establish a new one and compare fingerprints before returning
                //this allows us to retry a connection that has failed, such as due to permissions
                var refConnection = new Bim360UserSource(input.connectionId);

                // No cached-connection callback is passed here, unlike the integration path.
                // authResult carries the text put on the failure result.
                if (!refConnection.CheckAuth(Settings.Default.BIM360AppKey, null, out string authResult))
                {
                    var fail = new UpsertConnectionResult();
                    // Copying permissionError lets the caller tell a permission failure apart from
                    // other auth failures.
                    fail.failureDueToBim360Users = refConnection.permissionError;
                    fail.Error(authResult);
                    return fail;
                }

                // Whether the entry needs saving comes from the source, whereas the integration
                // path always passes true.
                return BridgeUtil.UpsertConnection(
                    accountConnectionCache,
                    input.connectionId,
                    refConnection.GetIntegrationConnection(true),
                    refConnection.connectionNeedsSaving);
            }
            else
            {
                return UpsertIntegrationConnection(input);
            }
        }

        /// <summary>
        /// Has three failure exits, checked in order: auth fails, no connection is produced, or the
        /// stored settings differ from the source's settings. Only a connection that passes all
        /// three is upserted, always flagged for saving.
        /// </summary>
        private UpsertConnectionResult UpsertIntegrationConnection(UpsertConnectionInput input)
        {
            var refConnection = new Bim360ForgeSource(input.connectionId);

            // The callback returns the cached connection for this id, or null when the cache has
            // no entry.
            if (!refConnection.CheckAuth(Settings.Default.BIM360AppKey,
                    () => integrationConnectionCache.TryGetValue(input.connectionId, out var cached) ? cached : null,
                    out string authResult))
            {
                var fail = new UpsertConnectionResult();
                fail.failureDueToBim360Users = refConnection.permissionError;
                fail.Error(authResult);
                return fail;
            }

            var connection = refConnection.GetIntegrationConnection(true);

            // This failure sets no Error message, only the flag, unlike the other two exits.
            if (connection == null)
            {
                var fail = new UpsertConnectionResult();
                fail.failureDueToBim360Users = false;
                return fail;
            }

            // The mismatch message shows both pairs as hubId:projectId. For example, a stored
            // h1:p1 against an attempted h1:p2 names both so the wrong project is visible.
            if (!BridgeUtil.IsSettingsEqual(connection.GetDynamicSetting<Bim360ConnectionSettings>(),
                    refConnection.settings))
            {
                var message =
                    $"{Constants.msg_ConnectionMismatchedWithProject} The project connection is {connection.GetDynamicSetting<Bim360ConnectionSettings>().hubId}:{connection.GetDynamicSetting<Bim360ConnectionSettings>().projectId} and the attempted connection was {refConnection.settings.hubId}:{refConnection.settings.projectId}";

                var fail = new UpsertConnectionResult();
                fail.failureDueToBim360Users = false;
                fail.Error(message);

                return fail;
            }

            return BridgeUtil.UpsertConnection(
                integrationConnectionCache,
                input.connectionId,
                connection,
                true);
        }


        /// <summary>
        /// Same flow as UpsertConnection, except that after a successful auth the user connection
        /// data is saved before the cache upsert. A failed auth therefore saves nothing.
        /// </summary>
        public UpsertConnectionResult ResetConnection(UpsertConnectionInput input)
        {
            if (!string.IsNullOrEmpty(input.connectionId))
            {
                //if the connection already exists, we establish a new one and compare fingerprints before returning
                //this allows us to retry a connection that has failed, such as due to permissions
                var refConnection = new Bim360UserSource(input.connectionId);

                if (!refConnection.CheckAuth(Settings.Default.BIM360AppKey, null, out string authResult))
                {
                    var fail = new UpsertConnectionResult();
                    fail.failureDueToBim360Users = refConnection.permissionError;
                    fail.Error(authResult);
                    return fail;
                }

                refConnection.SaveUserConnectionData();
                
                return BridgeUtil.UpsertConnection(
                    accountConnectionCache,
                    input.connectionId,
                    refConnection.GetIntegrationConnection(true),
                    refConnection.connectionNeedsSaving);
            }
            else
            {
                return UpsertIntegrationConnection(input);
            }
        }

        /// <summary>
        /// The HubsApi is built once per call outside the lambda, and the token is assigned inside
        /// it from whichever connection RunWithConnection supplies.
        /// </summary>
        public object GetHubs(GetHubsInput input)
        {
            var hubsApi = new HubsApi();

            return RunWithConnection(input.connectionId,
                input.isTeam,
                (connection) =>
                {
                    hubsApi.Configuration.AccessToken = connection.settings.accessToken;

                    return hubsApi.GetHubs();
                });
        }

        /// <summary>
        /// Lists projects of the hub stored in the connection settings, not of a hub named in the
        /// input.
        /// </summary>
        public object GetProjects(GetProjectsInput input)
        {
            return RunWithConnection(input.connectionId,
                input.isTeam,
                (connection) =>
                {
                    var projectsApi = new ProjectsApi();
                    projectsApi.Configuration.AccessToken = connection.settings.accessToken;

                    return projectsApi.GetHubProjects(connection.settings.hubId);
                });
        }

        public object GetProjectById(GetProjectsByIdInput input)
        {
            return RunWithConnection(input.connectionId,
                input.isTeam,
                (connection) =>
                {
                    var projectsApi = new ProjectsApi();
                    projectsApi.Configuration.AccessToken = connection.settings.accessToken;

                    var projects = projectsApi.GetHubProjects(connection.settings.hubId);

                    // Project ids in the hub listing carry a "b." prefix, so an input of "abc" is
                    // matched against "b.abc". No match returns null.
                    if (projects.data.TryFindById($"b.{input.projectId}", out dynamic project))
                    {
                        return project;
                    }


                    return null;
                });
        }
        
        /// <summary>
        /// Returns the starting id followed by the display names of its ancestors, found by
        /// repeatedly looking up parentId. For example, node n3 under "B" (n2) under "A" (n1, no
        /// parent) gives ["n3","B","A"]. A null projectId or an exception on the first lookup gives
        /// null.
        /// </summary>
        private List<string> CollectPagedValues(DocumentClient3 client, ForgeProject project, string projectId)
        {
            if (projectId == null) {
                return null;
            }
            
            try
            {
                var resp = client.FindNode(project.id, projectId);

                List<string> attributeNames = new List<string> { projectId };

                // The walk stops at a node with no parent or with an empty name. The name check
                // uses name, while the list collects displayName.
                while (resp.parentId != null && resp.name != string.Empty)
                {
                    try
                    {
                        resp = client.FindNode(project.id, resp.parentId);
    
                        if (resp == null)
                        {
                            // A missing parent or a failed lookup ends the walk but keeps what was
                            // already collected.
                            break;
                        }
                        
                        attributeNames.Add(resp.displayName);
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }

                return attributeNames;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public object GetSubItems(GetSubItemsInput input)
        {
            return RunWithConnection(input.connectionId,
                input.isTeam,
                (connection) =>
                {
                    // Only an explicit true selects folders; false or null selects items.
                    var requestType = input.isFolder == true ? Fusion360RequestType.Folders : Fusion360RequestType.Items;
                    var payload = connection.SendFusion360Request(
                        requestType,
                        Fusion360RequestMethod.GET,
                        connection.settings.projectId,
                        additionalPath: input.itemId,
                        additionalQuery: new List<KeyValuePair<string, string>> {
                            new KeyValuePair<string, string>("includeHidden", "true")
                        }
                    );
                    // Only the data part of the payload is returned, so paging and included
                    // metadata are dropped.
                    return payload.data;
                });
        }
        
        /// <summary>
        /// Gathers every page of sheet collections into one array by following pagination.nextUrl
        /// until it is absent or empty.
        /// </summary>
        public object GetSheetCollections(GetSheetCollectionsInput input)
        {
            return RunWithConnection(input.connectionId,
                input.isTeam,
                (connection) =>
                {
                    var allData = new JArray();
                    var resp = connection.SendFusion360Request(
                        Fusion360RequestType.SheetCollections,
                        Fusion360RequestMethod.GET
                    );
                    // JArray.Merge concatenates array contents by default, so each page's entries
                    // are appended after the previous ones.
                    allData.Merge(resp.data);
                    while (resp.pagination != null && resp.pagination.nextUrl != null && resp.pagination.nextUrl != string.Empty)
                    {
                        resp = connection.SendFusion360Request(
                            Fusion360RequestType.SheetCollections,
                            Fusion360RequestMethod.GET,
                            null,
                            resp.pagination.nextUrl
                        );
                        allData.Merge(resp.data);
                    }
                    return allData;
                });
        }
        
        /// <summary>
        /// Posts the caller's folder payload unchanged to the connection's project.
        /// </summary>
        public object CreateFolder(CreateFolderInput input)
        {
            return RunWithConnection(input.connectionId,
                input.isTeam,
                connection =>
                {
                    var foldersApi = new FoldersApi();
                    foldersApi.Configuration.AccessToken = connection.settings.accessToken;


                    var foldersResponse =
                        foldersApi.PostFolders(connection.settings.projectId, input.FoldersPostPayload);

                    return foldersResponse;
                });
        }

        public object CreateProject(CreateProjectInput input)
        {
            return RunWithConnection(input.connectionId,
                input.isTeam,
                connection =>
                {
                    // The full URL is built from the configured service account host, and the
                    // payload is serialized to JSON before sending. The raw response is returned.
                    var projectModifyUrl = $"{Settings.Default.BIM360UserServiceAccountHost}/projects";
                    var serializedPayload = JsonConvert.SerializeObject(input.payload);
                    var response = connection.SendRestAPIRequest(projectModifyUrl, Method.POST, serializedPayload);
                    return response;
                });
        }

        /// <summary>
        /// Builds a case-insensitive map from accountProjectId to jobNumber. Entries missing either
        /// value are skipped, and a repeated id keeps the last job number seen. The lambda returns
        /// null, and the map is filled only as a side effect, so the returned map holds whatever
        /// the lambda added.
        /// </summary>
        public Dictionary<string, string> GetProjectJobNumbers(Bim360ConnectionSettings settings, bool isTeam)
        {
            var projectCustomIdToJobNumber = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            var _ = RunWithConnection(settings, isTeam,
                (connection) =>
                {
                    // Uses the relative path "projects/search", whereas CreateProject builds a
                    // full URL.
                    var payload = connection.SendRestAPIRequest("projects/search", Method.POST);
                    var projectModelList = (JArray)payload.results;

                    foreach (var forgeProject in projectModelList)
                    {
                        var id = (string)forgeProject["accountProjectId"];
                        var jobNumber = (string)forgeProject["jobNumber"];
                        if (!string.IsNullOrEmpty(id) && !string.IsNullOrEmpty(jobNumber))
                        {
                            // The indexer overwrites rather than throws on a duplicate id,
                            // including ids differing only in case.
                            projectCustomIdToJobNumber[id] = jobNumber;
                        }
                    }
                    return null;
                });

            return projectCustomIdToJobNumber;
        }
        
        public object GetProjectTemplates(GetProjectTemplatesInput input)
        {
            return RunWithConnection(input.connectionId,
                input.isTeam,
                connection =>
                {
                    var templatesApi = new Autodesk.Forge.Model.TemplatesApi();
                    templatesApi.Configuration.AccessToken = connection.settings.accessToken;




                    // Templates are requested for the account id from settings, not from the
                    // connection or input.
                    var response = templatesApi.GetTemplateProjects(Settings.Default.BIM360AccountId);

                    return response;
                });
        }

        public object GetItemName(GetItemNameInput input)
        {
            return RunWithConnection(input.connectionId, input.isTeam, connection =>
                {
                    var itemsApi = new Autodesk.Forge.Model.ItemsApi();
                    itemsApi.Configuration.AccessToken = connection.settings.accessToken;


                    var project = connection.settings.projectId;
                    var folder = input.folderUrn;
                    var encodedFolderUrn = Uri.EscapeDataString(folder);
                    var item = input.itemUrn;
                    // Uri.EscapeDataString percent-encodes the URN, so "urn:a:b" becomes
                    // "urn%3Aa%3Ab" before it is placed in the request.
                    var encodedItemUrn = Uri.EscapeDataString(item);

                    var response = itemsApi.GetItem(project, encodedItemUrn);

                    return response;
                });
        }

        public object GetForgeFolderAttributes(GetForgeFolderAttributesInput input)
        {
            return RunWithConnection(input.connectionId, input.isTeam, 
                connection =>
            {
                // The folder URN is passed as extra path under the connection's project, and the
                // whole response is returned.
                var resp = connection.SendFusion360Request(
                    Fusion360RequestType.FolderAttributes,
                    Fusion360RequestMethod.GET,
                    connection.settings.projectId,
                    additionalPath: input.folderUrn
                );
                return resp;
            });
        }

        private static string GetFolderAttributeText(ForgeItem e)
        {
            string message = Constants.msg_ISSReqFail_GEN;
            // Picks the reason text by error code. 0 gives the 500–504 text, 403 and 429 get their
            // own texts, and any other code gets none. For example, code 404 yields the generic
            // message followed by "404".
            string reason = e.ErrorCode != 0 ? e.ErrorCode == 403 ? Constants.msg_ISSReqFail_403 : e.ErrorCode == 429 ? Constants.msg_ISSReqFail_429 : "" : Constants.msg_ISSReqFail_500to504;
            // The numeric code is always appended, even 0, and Trim removes only leading and
            // trailing whitespace.
            return string.Concat(message, reason, e.ErrorCode).Trim();
        }

        /// <summary>
        /// Copies seven filter lists from the response's includes.filters into a new object under
        /// the same keys, leaving out the rest of the response.
        /// </summary>
        public object GetForgeIssueManagementFilters(GetIssuesConfig input)
        {
            return RunWithConnection(input.connectionId,
                input.isTeam,
                connection =>
                {
                    var resp = connection.SendFusion360Request(
                        Fusion360RequestType.IssueManagement,
                        Fusion360RequestMethod.GET,
                        connection.settings.projectId
                    );
                    var filters = new JObject();
                    filters["statuses"] = resp.includes.filters.statuses;
                    filters["issueTypes"] = resp.includes.filters.issueTypes;
                    filters["startedBy"] = resp.includes.filters.startedBy;
                    filters["closedBy"] = resp.includes.filters.closedBy;
                    filters["assignedTo"] = resp.includes.filters.assignedTo;
                    filters["locations"] = resp.includes.filters.locations;
                    filters["rootCauses"] = resp.includes.filters.rootCauses;
                    return filters;
                });
        }
        
        /// <summary>
        /// Returns the whole RFI model, while GetRFIAssignees below reduces the same fetch to its
        /// assignees.
        /// </summary>
        public object GetRFIs(GetRFIsInput input)
        {
            return RunWithConnection(input.connectionId, input.isTeam,
                connection => connection.FetchRFIs());
        }
        
        public object GetRFIStatuses(GetRFIsInput input) {
            // These status and response lookups pass the connection straight to existing helpers
            // and return their results unchanged.
            return RunWithConnection(input.connectionId, input.isTeam, connection => ConnectionUtil.FetchRFIStatus(connection));
        }

        public object GetSubmittalStatuses(GetSubmittalStatusesInput input)
        {
            return RunWithConnection(input.connectionId, input.isTeam, connection => ConnectionUtil.FetchSubmittalStatus(connection));
        }

        public object GetSubmittalResponses(GetSubmittalResponsesInput input)
        {
            return RunWithConnection(input.connectionId,
                input.isTeam,
                connection => connection.FetchSubmittalResponses(input.projectId));
        }

        /// <summary>
        /// Keeps only assignees whose type is neither "group" nor "userGroup", so group entries are
        /// filtered out of the RFI assignee list.
        /// </summary>
        public object GetRFIAssignees(GetRFIsInput input)
        {
            return RunWithConnection(input.connectionId,
                input.isTeam,
                connection =>
                {
                    var model = connection.FetchRFIs();
                    var assignees = new JArray();
                    foreach (var item in ((JArray)model["assignees"]))
                    {
                        if (item["type"].ToString() != "group" && item["type"].ToString() != "userGroup")
                            assignees.Add(item);
                    }

                    return assignees;
                });
        }

        public object GetVersionSets(GetVersionSetsInput input)
        {
            return RunWithConnection(input.connectionId,
                input.isTeam,
                (connection) =>
                {
                    var resp = connection.SendFusion360Request(
                            Fusion360RequestType.VersionSet,
                            Fusion360RequestMethod.GET,
                            connection.settings.projectId
                        );

                    // totalResults is null when the response has no pagination, and then only the
                    // first page is returned.
                    var totalResults = resp.pagination?.totalResults;
                    var results = resp.results;

                    if (totalResults != null && totalResults > 0)
                    {
                        // Assumes 20 results per page and requests each further offset. For
                        // example, totalResults 45 gives offsets 20 and 40, three requests in
                        // total.
                        for (var i = 20; i < (int)totalResults; i += 20)
                        {
                            resp = connection.SendFusion360Request(
                                Fusion360RequestType.VersionSet,
                                Fusion360RequestMethod.GET,
                                connection.settings.projectId,
                                null,
                                new List<KeyValuePair<string, string>>
                                {
                                    new KeyValuePair<string, string>("offset", $"{i}")
                                }
                            );

                            var bulk = resp.results;
                            // Each page is appended to a fresh copy of the accumulated array, and
                            // that copy becomes the new accumulator.
                            var newArray = new JArray(results);
                            newArray.Merge(bulk);
                            results = newArray;
                        }
                    }
                    return results;
                });
        }

        public object CreateVersionSet(CreateVersionSetInput input)
        {
            // Posts the caller's payload to the project's version sets and returns the service
            // response as is.
            return RunWithConnection(input.connectionId,
                input.isTeam,
                connection => 
                    connection.SendFusion360Request(
                        Fusion360RequestType.VersionSet,
                        Fusion360RequestMethod.POST,
                        connection.settings.projectId,
                        null,
                        null,
                        input.payload
                    ));
        }

        /// <summary>
        /// The check runs against the resolved connection; the input supplies only the connection
        /// id and team flag.
        /// </summary>
        public object CheckUserSubmittalPermission(UserPermissionCheck input)
        {
            return RunWithConnection(input.connectionId,
                input.isTeam,
                connection => connection.CheckUserSubmittalPermission());
        }
    }
}
