/*
 * Gives callers one entry point for Procore calls: companies, projects, folders, drawings, RFIs,
 * submittal statuses and project lookups. UpsertConnection and ResetConnection validate the
 * settings, build an App.ApiClient2 and hand it to BridgeUtil to store in the connection
 * dictionary under a key derived from the settings. Every other public call goes through
 * withConnection, which gives BridgeUtil that dictionary, the settings, UpsertConnection and a
 * callback that runs against the client. Company lists are kept per token in a second dictionary,
 * which GetProjects, GetProjectNumbers and GetProjectMetadata share. Most results come back as
 * plain object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Talnelia._360Sync.Platform
{
    /// <summary>
    /// Procore bridge class
    /// </summary>
    public partial class ProcoreBridge
    {
        /// <summary>
        /// Procore API connection dictionary
        /// </summary>
        private Dictionary<string, App.ApiClient2> _cacheConnections;

        /// <summary>
        /// API response dictionary
        /// </summary>
        private Dictionary<string, List<App.AppGroup>> _cacheCompanies;

        /// <summary>
        /// constructor
        /// </summary>
        public ProcoreBridge()
        {
            // Both dictionaries belong to this instance, so two ProcoreBridge objects share
            // neither connections nor cached company lists.
            _cacheConnections = new Dictionary<string, App.ApiClient2>();
            _cacheCompanies = new Dictionary<string, List<App.AppGroup>>();
        }

        /// <summary>
        /// Create a Procore connection
        /// </summary>
        public UpsertConnectionResult UpsertConnection(ProcoreConnectionSettings settings)
        {
            // ServicePointManager.SecurityProtocol is a process-wide static, so setting it here to
            // TLS 1.2 or 1.1 also affects every other ServicePointManager-based HTTP call in the
            // process, not just this connection.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12 | System.Net.SecurityProtocolType.Tls11;

            App.ProcoreIntegration2 connectionSettings = new App.ProcoreIntegration2(settings);
            string error;
            // Validation runs before any client is built; the out parameter carries the text
            // returned to the caller when the settings are rejected.
            bool isValid = Connect.APIConnectionFactory.ValidateConnectionSettings(connectionSettings, null, out error);
            if (!isValid)
            {
                // On rejected settings nothing is created or stored, and the result is marked as
                // not owner-operator with the validation error attached.
                var result_error = new UpsertConnectionResult();
                result_error.IsOwnerOperator = false;
                result_error.ErrorMessages = error;
                return result_error;
            }

            // A new API client is built on every call, even when the key is already in the
            // dictionary; BridgeUtil receives the key, the client and the pending flag to decide
            // how to store it.
            return BridgeUtil.UpsertConnection(
                _cacheConnections,
                BridgeUtil.GetConnectionKey(settings), 
                Connect.APIConnectionFactory.CreateProcoreAPIConnection(connectionSettings),
                connectionSettings.connectionPending);
        }

        /// <summary>
        /// Attempts to reset a Procore connection, which causes a reauth attempt
        /// </summary>
        public UpsertConnectionResult ResetConnection(ProcoreConnectionSettings settings)
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12 | System.Net.SecurityProtocolType.Tls11;
          
			// Same validation as UpsertConnection; the only difference is the save step before the
			// client is built.
			App.ProcoreIntegration2 connectionSettings = new App.ProcoreIntegration2(settings);
            string error;
            bool isValid = Connect.APIConnectionFactory.ValidateConnectionSettings(connectionSettings, null, out error);
            if (!isValid)
            {
                var result_error = new UpsertConnectionResult();
                result_error.IsOwnerOperator = false;
                result_error.ErrorMessages = error;
                return result_error;
            }

            // User connection data is saved after validation passes and before the new client is
            // created.
            connectionSettings.SaveUserConnectionData();
            return BridgeUtil.UpsertConnection(
                _cacheConnections,
                BridgeUtil.GetConnectionKey(settings),
                Connect.APIConnectionFactory.CreateProcoreAPIConnection(connectionSettings),
                connectionSettings.connectionPending);
        }

        /// <summary>
        /// The callback parameter has the same name as the method. UpsertConnection is passed as a
        /// method group, which gives BridgeUtil a way to build a connection from the same settings.
        /// </summary>
        private object withConnection(ProcoreConnectionSettings connectionSettings, Func<App.ApiClient2, object> withConnection)
        {
            return BridgeUtil.WithConnection<ProcoreConnectionSettings, App.ApiClient2>(_cacheConnections, connectionSettings, UpsertConnection, withConnection);
        }

        /// <summary>
        /// method to enforce caching for API call
        /// </summary>
        /// <param name="api"></param>
        /// <param name="token"></param>
        /// <param name="useCache"></param>
        List<App.AppGroup> GetCompaniesParsed(App.ApiClient2 api, string token, bool useCache = true)
        {
            // With useCache false the lookup is skipped, but the fresh result still overwrites the
            // entry at 106. A forced refresh therefore updates what later cached calls see.
            if (useCache)
            {
                if (_cacheCompanies.ContainsKey(token))
                {
                    // The stored list itself is returned. Callers that filter it build a new list
                    // with ToList, so the cached entry keeps all companies.
                    return _cacheCompanies[token];
                }
            }

            var items = api.GetCompanies().ToList();
            _cacheCompanies[token] = items;
            return items;
        }

        /// <summary>
        /// Fetches companies from Procore
        /// </summary>
        public object GetCompanies(ProcoreConnectionSettings settings)
        {
            // Unlike GetProjects, this goes straight to the API without the per-token company
            // cache, and the result is not materialized here.
            return withConnection(settings, api =>
            {
                return api.GetCompanies();
            });
        }

        /// <summary>
        /// input passed to GetProjects
        /// </summary>
        public class GetProjectsInput
        {
            public ProcoreConnectionSettings ConnectionSettings { get; set; }
            public GetCompanyOptions GetCompanyOptions { get; set; }
        }

        /// <summary>
        /// Project Fetching
        /// </summary>
        public object GetProjects(GetProjectsInput input)
        {
            return withConnection(input.ConnectionSettings, api =>
            {
                // GetCompanyOptions must be set, since UseCache and the filters are read from it
                // without a null check.
                var companies = GetCompaniesParsed(api, input.ConnectionSettings.Token, input.GetCompanyOptions.UseCache);

                if (input.GetCompanyOptions.FilterByName)
                {
                    var companyNames = new List<string>(input.GetCompanyOptions.CompanyNames);
                    // Company names are lowercased but the list is matched with case-sensitive
                    // Contains, so filter names must already be lowercase: "Acme" in CompanyNames
                    // never matches a company named "Acme", while "acme" does.
                    companies = companies.Where(c => companyNames.Contains(c.name.ToLower())).ToList();
                }
                else
                {
                    // Without name filtering exactly one company id is kept; an id with no match
                    // leaves an empty list, which is still passed on as an empty id sequence.
                    companies = companies.Where(c => c.id == input.GetCompanyOptions.CompanyId).ToList();
                }

                // The lookback query is used only when FilterProjects is true and Lookback has a
                // value. Otherwise every project of the selected companies is fetched.
                if (input.GetCompanyOptions.FilterProjects && input.GetCompanyOptions.Lookback.HasValue)
                {
                    var projects = api.GetProjectsLookbackParsed(input.GetCompanyOptions.Lookback.Value, input.GetCompanyOptions.LookbackPropFilter, companies.Select(c => c.id));
                    
                    return projects;
                }
                else
                {
                    var projects = api.GetProjectsParsed(companies.Select(c => c.id));
                    return projects;
                }
            });
        }

        /// <summary>
        /// A null segment, or one that does not split on '/' into exactly two parts, gives null.
        /// For example, "a/b" is used, while "a" and "a/b/c" are not. Project id and name go
        /// through ToIntOrDefault before the subfolder enumeration.
        /// </summary>
        static List<string> getCompanyIds(App.ApiClient2 api, string projectId, string name, string baseObjectPathSegment)
        {
            if (baseObjectPathSegment == null)
            {
                return null;
            }

            var splitted = baseObjectPathSegment.Split('/');
            if (splitted.Length != 2)
            {
                return null;
            }

            var enumerator = api.EnumerateSubfolders(
                Util.ToIntOrDefault(projectId),
                Util.ToIntOrDefault(name),
                new List<string>
                    {
                        baseObjectPathSegment
               });
            // The loop returns inside its first pass, so only the first batch from the enumerator
            // becomes ids. An enumerator that yields nothing gives an empty list, not null.
            foreach (List<Connect.Models.FolderModel> subfolders in enumerator) {
                List <string> ids = new List<string>();
                foreach (Connect.Models.FolderModel folder in subfolders) {
                    ids.Add(folder.id.ToString());
                }
                return ids;
            }
            return new List<string>();
        }

        /// <summary>
        /// Input passed to GetCompanyId
        /// </summary>
        public class GetCompanyIdInput 
        {
            public ProcoreConnectionSettings ConnectionSettings { get; set; }
            public string ProjectId { get; set; }
            public List<string> Names { get; set; }
            public string BaseObjectPathSegment { get; set; }
        }

        public object GetCompanyId(GetCompanyIdInput input)
        {
            return withConnection(input.ConnectionSettings, api =>
            {
                // Names must hold at least one entry, because First throws on an empty list; only
                // the first name is used.
                return getCompanyIds(api, input.ProjectId, input.Names.First(), input.BaseObjectPathSegment);
            });
        }

        /// <summary>
        /// Input passed to GetProjectById
        /// Currently only queries one parameter
        /// </summary>
        public class GetProjectsByIdInput
        {
            public ProcoreConnectionSettings ConnectionSettings { get; set; }
            public List<object> Codes { get; set; }
        }

        public object GetProjectById(GetProjectsByIdInput input)
        {
            return withConnection(input.ConnectionSettings, api =>
            {
                // Only the first code is queried; Codes must be non-empty or First throws.
                return api.GetProjectByIdParsed(input.Codes.First());
            });
        }


        /// <summary>
        /// Walks upward from the given folder and collects the ids of its ancestors, not the
        /// starting folder itself. For example, folder 30 with parent 20, whose parent 10 has no
        /// parent, yields ["20","10"], nearest ancestor first.
        /// </summary>
        private List<string> getFolderIdsBySubFolders(App.ApiClient2 api, string projectId, string parentFolderId)
        {
            if (parentFolderId == null)
            {
                return null;
            }

            try
            {
                // If this first fetch returns null, reading parent_id throws and the catch turns
                // that into a null result.
                var folder = api.Executor.FetchChildRecords(
                                                                Util.ToInt(projectId),
                                                                Util.ToInt(parentFolderId),
                                                                true,
                                                                false);
                var ids = new List<string>();
                while (folder.parent_id.HasValue)
                {
                    folder = api.Executor.FetchChildRecords(
                                                                Util.ToInt(projectId),
                                                                folder.parent_id.Value,
                                                                true,
                                                                false);
                    // A missing ancestor ends the walk early and keeps the ids collected so far.
                    if (folder == null)
                    {
                        break;
                    }
                    ids.Add(folder.id.ToString());
                }
                
                return ids;
            }
            catch
            {
                // Any exception, including failed id conversions or API errors, is reported as
                // null rather than rethrown.
                return null;
            }
        }

        /// <summary>
        /// input passed to GetSubFolders
        /// Uses fetching by company (procore project) id or name
        /// </summary>
        public class GetSubFoldersInput
        {
            public ProcoreConnectionSettings ConnectionSettings { get; set; }
            public string ProjectId { get; set; }
            public string ParentFolderId { get; set; }
            public List<string> FolderPaths { get; set; }
        }

        public object GetSubFolders(GetSubFoldersInput input)
        {
            return withConnection(input.ConnectionSettings, api =>
            {
                var folders = getFolderIdsBySubFolders(api, input.ProjectId, input.ParentFolderId);
                // Null and empty are both treated as not found. A folder whose parent has no
                // parent, or that has none itself, returns an empty list and so throws here.
                // FolderPaths is used only to build this message.
                if (folders == null || !folders.Any())
                {
                    throw new Exception("sub folders not found for " + (input.ProjectId ?? input.ConnectionSettings.DefaultProject) + " - " + string.Join("/", input.FolderPaths));
                }

                return folders;
            });
        }

        /// <summary>
        /// input passed to CreateFolder
        /// Uses fetching by company (procore project) id or name
        /// </summary>
        public class CreateFolderInput
        {
            public ProcoreConnectionSettings ConnectionSettings { get; set; }
            public string ProjectId { get; set; }
            public string ParentFolderId { get; set; }
            public string FolderName { get; set; }
        }

        public object CreateFolder(CreateFolderInput input)
        {
            return withConnection(input.ConnectionSettings, api =>
            {
                // A non-null ProMasterCompany on the settings takes precedence over the input's
                // ProjectId as the first id passed to the API.
                var folderId = api.CreateFolder(Util.ToInt(input.ConnectionSettings.ProMasterCompany ?? input.ProjectId), Util.ToInt(input.ParentFolderId), input.FolderName);
                return folderId;
            });
        }

        /// <summary>
        /// input passed to GetFolderName
        /// Uses fetching by company (procore project) id or name (exactly one required)
        /// </summary>
        public class GetFolderNameInput
        {
            public ProcoreConnectionSettings ConnectionSettings { get; set; }
            public string ProjectId { get; set; }
            public string ParentFolderId { get; set; }
        }

        /// <summary>
        /// Fetch the name of the folder for a company id
        /// </summary>
        public object GetFolderName(GetFolderNameInput input)
        {
            return withConnection(input.ConnectionSettings, api =>
            {
                // Uses the same ProMasterCompany-over-ProjectId choice as CreateFolder for the
                // first argument.
                return api.GetFolderName(Util.ToInt(input.ConnectionSettings.ProMasterCompany ?? input.ProjectId), Util.ToInt(input.ParentFolderId));
            });
        }

        /// <summary>
        /// input passed to GetDrawings
        /// </summary>
        public class GetDrawingsInput
        {
            public ProcoreConnectionSettings ConnectionSettings { get; set; }
            public string ProjectId { get; set; }
            public int? ParentId { get; set; }
        }

        /// <summary>
        /// Gets the drawings underneath a Floorplans folder ID
        /// </summary>
        public object GetDrawings(GetDrawingsInput input)
        {
            return withConnection(input.ConnectionSettings, api =>
            {
                // A null ParentId is passed through unchanged to the API call.
                return api.GetDrawings(
                    Util.ToInt(input.ProjectId),
                    input.ParentId);
            });
        }

        /// <summary>
        /// input passed to GetDrawingSets
        /// </summary>
        public class GetDrawingSetsInput
        {
            public ProcoreConnectionSettings ConnectionSettings { get; set; }
            public string ProjectId { get; set; }
        }

        /// <summary>
        /// Get higher level packages (blueprints) containing many areas
        /// Replaces disciplines in 360Connect for Procore
        /// </summary>
        public object GetDrawingSets(GetDrawingSetsInput input)
        {
            return withConnection(input.ConnectionSettings, api =>
            {
                return api.GetDrawingSets(Util.ToInt(input.ProjectId));
            });
        }

        /// <summary>
        /// input passed to GetDrawingAreas
        /// </summary>
        public class GetDrawingAreasInput
        {
            public ProcoreConnectionSettings ConnectionSettings { get; set; }
            public string ProjectId { get; set; }
            public int DrawingSetId { get; set; }
        }

        /// <summary>
        /// Get smaller groups contained within Drawing Sets, each containg many drawings
        /// </summary>
        public object GetDrawingAreas(GetDrawingAreasInput input)
        {
            return withConnection(input.ConnectionSettings, api =>
            {
                return api.GetDrawingAreas(
                    Util.ToInt(input.ProjectId),
                    input.DrawingSetId);
            });
        }

        /// <summary>
        /// input passed to CreateDrawingSet
        /// </summary>
        public class CreateDrawingSetInput
        {
            public ProcoreConnectionSettings ConnectionSettings { get; set; }
            public string ProjectId { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// Create a drawing set for a project
        /// </summary>
        public object CreateDrawingSet(CreateDrawingSetInput input)
        {
            return withConnection(input.ConnectionSettings, api =>
            {
                // The nullable id is returned boxed, so a missing id reaches the caller as null.
                int? f = api.CreateDrawingSet(
                    Util.ToInt(input.ProjectId),
                    input.Name);
                return f;
            });
        }

        /// <summary>
        /// input passed to CreateDrawingArea
        /// </summary>
        public class CreateDrawingAreaInput
        {
            public ProcoreConnectionSettings ConnectionSettings { get; set; }
            public string ProjectId { get; set; }
            public int DrawingSetId { get; set; }
            public string Name { get; set; }
        }
        /// <summary>
        /// Create a drawing area for a project
        /// </summary>
        public object CreateDrawingArea(CreateDrawingAreaInput input)
        {
            return withConnection(input.ConnectionSettings, api =>
            {
                int? f = api.CreateDrawingArea(
                    Util.ToInt(input.ProjectId),
                    input.DrawingSetId,
                    input.Name);
                return f;
            });
        }

        /// <summary>
        /// input passed to GetRFIs
        /// </summary>
        public class GetRFIsInput
        {
            public ProcoreConnectionSettings ConnectionSettings { get; set; }
            public string ProjectId { get; set; }
            public string FilterByUpdated_At { get; set; }
        }
        /// <summary>
        /// Get requests for information
        /// </summary>
        public object GetRFIs(GetRFIsInput input)
        {
            return withConnection(input.ConnectionSettings, api =>
            {
                // The updated-at filter is parsed with the invariant culture, moved one minute
                // earlier and formatted back, so records updated in that last minute are fetched
                // again. An unparseable string throws. ToList runs the query inside the connection
                // callback.
                var rfis = api.GetRFIs(
                    Util.ToInt(input.ProjectId), 
                    updated_at: input.FilterByUpdated_At == null ? null : DateTimeOffset.Parse(input.FilterByUpdated_At, CultureInfo.InvariantCulture).AddMinutes(-1).ToString(CultureInfo.InvariantCulture)).ToList();
                return rfis;
            });
        }
        /// <summary>
        /// Get RFI statuses for different procore tenants
        /// Procore returns different values, not nec. an enum
        /// </summary>
        public object GetRFIStatuses(GetRFIsInput input)
        {
            return withConnection(input.ConnectionSettings, api =>
            {
                // FilterByUpdated_At on the shared input type is ignored here; only
                // ConnectionSettings and ProjectId are read.
                IEnumerable<Connect.Models.StatusModel> statuses = api.GetRFIStatuses(Util.ToInt(input.ProjectId));
                return statuses;
            });
        }

        /// <summary>
        /// input passed to GetSubmittalStatuses
        /// </summary>
        public class GetSubmittalStatusesInput
        {
            public ProcoreConnectionSettings ConnectionSettings { get; set; }
            public string ProjectId { get; set; }
        }
        /// <summary>
        /// Get submittal statuses for different procore tenants
        /// Procore returns different values, not nec. an enum
        /// </summary>
        public object GetSubmittalStatuses(GetSubmittalStatusesInput input)
        {
            return withConnection(input.ConnectionSettings, api =>
            {
                // The statuses are returned without ToList, so any deferred enumeration happens
                // after the callback returns.
                IEnumerable<Connect.Models.StatusModel> statuses = api.GetSubmittalStatuses(Util.ToInt(input.ProjectId));
                return statuses;
            });
        }
        /// <summary>
        /// Get submittal responses for different procore tenants
        /// Procore returns different values, not nec. an enum
        /// </summary>
        public object GetSubmittalResponses(GetSubmittalStatusesInput input)
        {
            return withConnection(input.ConnectionSettings, api =>
            {
                // Reuses GetSubmittalStatusesInput because the same two fields are all it needs.
                IEnumerable<Connect.Models.StatusModel> statuses = api.GetSubmittalResponses(Util.ToInt(input.ProjectId));
                return statuses;
            });
        }
        /// <summary>
        /// Get RFI ball-in-court ids for different procore tenants
        /// </summary>
        public object GetRFIBallInCourtIds(GetRFIsInput input)
        {
            return withConnection(input.ConnectionSettings, api =>
            {
                // Shares GetRFIsInput with GetRFIs but ignores its updated-at filter.
                IEnumerable<Connect.Models.RFIBallInCourtModel> statuses = api.GetRFIBallInCourtIds(Util.ToInt(input.ProjectId));
                return statuses;
            });
        }

        /// <summary>
        /// Get the name field to the folder_path mapping to do a reverse lookup
        /// </summary>
        public Dictionary<string, string> GetProjectNumbers(ProcoreConnectionSettings settings)
        {
            // Keys ignore case, so projects named "Tower A" and "tower a" share one entry and the
            // later project's number replaces the earlier one.
            var answer = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            withConnection(settings, api =>
            {
                // Uses the default useCache of true, so the company list stored for this token is
                // reused when present.
                var companies = GetCompaniesParsed(api, settings.Token);
                var projects = api.GetProjectsParsed(companies.Select(c => c.id));
                Util.EachWithIndex(projects, (project, i) => 
                {
                    answer[project.name] = project.project_number;
                });
                // The callback's return value is discarded; results are gathered through the
                // captured dictionary instead.
                return null;
            });
            return answer;
        }

        /// <summary>
        /// Holds the project and company fields copied from the API for each project name, with its
        /// dates converted through Util.ToDateTime.
        /// </summary>
        public class ProjectMigrationData
        {
            public int Id { get; set; }
            public DateTime SourceCreatedAt { get; set; }
            public DateTime SourceUpdatedAt { get; set; }
            public string Name { get; set; }
            public DateTime ActiveOn { get; set; }
            public string DisplayName { get; set; }
            public int CompanyId { get; set; }
            public string CompanyName { get; set; }
        }

        public Dictionary<string, ProjectMigrationData> GetProjectMetadata(ProcoreConnectionSettings settings)
        {
            // Keyed by project name with case ignored, so projects whose names differ only in case
            // collapse to the last one enumerated.
            var answer = new Dictionary<string, ProjectMigrationData>(StringComparer.OrdinalIgnoreCase);
            withConnection(settings, api =>
            {
                var companies = GetCompaniesParsed(api, settings.Token);
                var projects = api.GetProjectsParsed(companies.Select(c => c.id));
                Util.EachWithIndex(projects, (project, i) => 
                {
                    // project.company is read without a null check, so each project must carry its
                    // company.
                    answer[project.name] = new ProjectMigrationData() 
                    {
                        Id = project.id,
                        SourceCreatedAt = Util.ToDateTime(project.created_at),
                        SourceUpdatedAt = Util.ToDateTime(project.updated_at),
                        Name = project.name,
                        ActiveOn = Util.ToDateTime(project.active_on),
                        DisplayName = project.display_name,
                        CompanyId = project.company.id,
                        CompanyName = project.company.name,
                    };
                });
                return null;
            });
            return answer;
        }
    }
}
