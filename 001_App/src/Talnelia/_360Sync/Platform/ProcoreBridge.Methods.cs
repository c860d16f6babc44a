using System;
using System.Collections.Generic;
using System.Linq;
using App;

namespace Talnelia._360Sync.Platform
{
    /// <summary>
    /// The entry points the UI bridge routes to: each one runs its request closure on the
    /// connection kept for the settings, creating the connection on first use.
    /// </summary>
    public partial class ProcoreBridge
    {
        /// <summary>
        /// Connections kept per connection id, and the companies read for each connection.
        /// </summary>
        private readonly Dictionary<string, ApiClient2> connections = new Dictionary<string, ApiClient2>();
        private readonly Dictionary<string, List<AppGroup>> companies = new Dictionary<string, List<AppGroup>>();

        /// <summary>
        /// Signs in with the settings and keeps the connection under their connection id.
        /// </summary>
        public UpsertConnectionResult UpsertConnection(ProcoreConnectionSettings settings)
        {
            ProcoreIntegration2 dataSource = new ProcoreIntegration2(settings);
            string reason;
            if (!dataSource.ShouldAttemptConnection(null, null, out reason))
            {
                return new UpsertConnectionResult { Success = false, DoNotAttemptReason = reason };
            }
            return BridgeUtil.UpsertConnection(connections, BridgeUtil.GetConnectionKey(settings), dataSource.InitializeIntegrationConnection(), dataSource.connectionPending);
        }

        /// <summary>
        /// Drops the stored sign-in of the settings first, so the connection is made with a fresh
        /// sign-in.
        /// </summary>
        public UpsertConnectionResult ResetConnection(ProcoreConnectionSettings settings)
        {
            new ProcoreIntegration2(settings).SaveUserConnectionData();
            connections.Remove(BridgeUtil.GetConnectionKey(settings));
            return UpsertConnection(settings);
        }

        private object ExecuteRequest(ProcoreConnectionSettings settings, Func<ApiClient2, object> request)
        {
            return BridgeUtil.WithConnection(connections, settings, UpsertConnection, request);
        }

        /// <summary>
        /// The companies of the connection, read once per key unless useCache is false.
        /// </summary>
        internal List<AppGroup> GetCompanies(ApiClient2 session, string key, bool useCache)
        {
            List<AppGroup> result;
            if (useCache && key != null && companies.TryGetValue(key, out result))
            {
                return result;
            }
            result = session.GetCompanies().ToList();
            if (key != null)
            {
                companies[key] = result;
            }
            return result;
        }

        /// <summary>
        /// The names of the folders from the project root down to the folder.
        /// </summary>
        internal List<string> GetFolderPath(ApiClient2 session, string projectId, string folderId)
        {
            if (string.IsNullOrEmpty(folderId))
            {
                return new List<string>();
            }
            FolderItem folder = session.Executor.FetchChildRecords(long.Parse(projectId), long.Parse(folderId));
            return (folder.name_with_path ?? folder.name ?? string.Empty).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        private static void SelectCompany(ApiClient2 client, ProcoreBridge bridge, ProcoreConnectionSettings settings, long companyId)
        {
            client.CurrentCompany = bridge.GetCompanies(client, FilterFactory.Invoke(settings), true).First(company => company.id == companyId);
        }

        private object CreateProjectWithClient(ApiClient2 client, CreateProjectInput input, List<string> projectsToBeCreated)
        {
            SelectCompany(client, this, input.Settings, input.CompanyId);
            return client.SearchResources(input.ProjectName, projectsToBeCreated, input.TemplateId, input.ProjectNumber);
        }

        private object GetProjectToolTitlesWithClient(ApiClient2 client, GetProjectToolTitlesInput input)
        {
            SelectCompany(client, this, input.Settings, input.CompanyId);
            return client.FetchItemNames(input.ProjectId);
        }

        private object GetProjectTemplatesWithClient(ApiClient2 client, GetProjectTemplatesInput input)
        {
            SelectCompany(client, this, input.Settings, input.CompanyId);
            return client.FetchRecords(input.CompanyId);
        }

        public object GetCompanies(ProcoreConnectionSettings settings)
        {
            return ExecuteRequest(settings, client => new Result<bool, IEnumerable<Pair<long, string>>>(true,
                GetCompanies(client, FilterFactory.Invoke(settings), false).Select(company => new Pair<long, string>(company.id, company.name))));
        }

        /// <summary>
        /// The projects of the company; inactive ones only when asked for.
        /// </summary>
        public object GetProjects(GetProjectsInput input)
        {
            return ExecuteRequest(input.Settings, client =>
            {
                SelectCompany(client, this, input.Settings, long.Parse(input.CompanyId));
                IEnumerable<Project2> projects = client.ListEntries().Where(project => input.ReturnInactiveProjects || project.active);
                return new Result<bool, IEnumerable<Pair<long, string>>>(true, projects.Select(project => new Pair<long, string>(project.id, project.name)).ToList());
            });
        }

        /// <summary>
        /// The id of the company the project belongs to.
        /// </summary>
        public object GetCompanyId(GetCompanyIdInput input)
        {
            return ExecuteRequest(input.Settings, client =>
            {
                foreach (AppGroup company in GetCompanies(client, FilterFactory.Invoke(input.Settings), true))
                {
                    client.CurrentCompany = company;
                    if (client.ListEntries().Any(project => project.id.ToString() == input.ProjectId))
                    {
                        return new Result<bool, long>(true, company.id);
                    }
                }
                return new Result<bool, long>(false, 0L);
            });
        }

        public object GetSubFolders(GetSubFoldersInput input)
        {
            GetSubFoldersClosure closure = new GetSubFoldersClosure { Bridge = this, Input = input };
            return ExecuteRequest(input.Settings, closure.ExecuteGetSubFolders);
        }

        public object CreateFolder(CreateFolderInput input)
        {
            CreateFolderClosure closure = new CreateFolderClosure { Bridge = this, Input = input };
            return ExecuteRequest(input.Settings, closure.ExecuteCreateFolder);
        }

        public object GetFolderName(GetFolderNameInput input)
        {
            FolderNameClosure closure = new FolderNameClosure { Bridge = this, Input = input };
            return ExecuteRequest(input.Settings, closure.ExecuteGetFolderName);
        }

        public object GetDrawings(GetDrawingsInput input)
        {
            DrawingsClosure closure = new DrawingsClosure { Input = input };
            return ExecuteRequest(input.Settings, closure.ExecuteGetDrawings);
        }

        public object GetDrawingSets(GetDrawingSetsInput input)
        {
            GetDrawingSetsClosure closure = new GetDrawingSetsClosure { Bridge = this, Input = input };
            return ExecuteRequest(input.Settings, closure.BuildDrawingSetsResult);
        }

        public object GetDrawingAreas(GetDrawingAreasInput input)
        {
            DrawingAreasClosure closure = new DrawingAreasClosure { Input = input };
            return ExecuteRequest(input.Settings, closure.BuildDrawingAreasResult);
        }

        public object CreateDrawingSet(CreateDrawingSetInput input)
        {
            CreateDrawingSetClosure closure = new CreateDrawingSetClosure { Bridge = this, Input = input };
            return ExecuteRequest(input.Settings, closure.ExecuteCreateDrawingSet);
        }

        /// <summary>
        /// The drawing area of the name, created when the project has none.
        /// </summary>
        public object CreateDrawingArea(CreateDrawingAreaInput input)
        {
            return ExecuteRequest(input.Settings, client => new DrawingSetContainer<DrawingArea>(client.Contacts.FindRecordByName(input.ProjectId, input.Name)));
        }

        public object GetRFIs(GetRFIsInput input)
        {
            GetRfisContext closure = new GetRfisContext { Input = input };
            return ExecuteRequest(input.Settings, closure.FetchRfis);
        }

        public object GetRFIStatuses(GetRFIsInput input)
        {
            RfiStatusesClosure closure = new RfiStatusesClosure { Input = input };
            return ExecuteRequest(input.Settings, closure.FetchRfiNumbers);
        }

        public object GetRFIBallInCourtIds(GetRFIsInput input)
        {
            RfiBallInCourtClosure closure = new RfiBallInCourtClosure { Input = input };
            return ExecuteRequest(input.Settings, closure.FetchRfiTitles);
        }

        public object GetSubmittalStatuses(GetSubmittalStatusesInput input)
        {
            SubmittalStatusContext closure = new SubmittalStatusContext { Bridge = this, Input = input };
            return ExecuteRequest(input.Settings, closure.ApplySubmittalStatus);
        }

        public object GetSubmittalResponses(GetSubmittalStatusesInput input)
        {
            SubmittalHistoryContext closure = new SubmittalHistoryContext { Bridge = this, Input = input };
            return ExecuteRequest(input.Settings, closure.FetchSubmittalHistory);
        }

        /// <summary>
        /// The projections and filters the request closures apply to what the service returns.
        /// </summary>
        private sealed class DelegateCache
        {
            public static Func<FolderItem, Pair<long, string>> FolderToIdNamePair;
            public static Func<DrawingRevision, Pair<long, string>> FileToIdNamePair;
            public static Func<Rfi, Pair<long, string>> UserToIdNamePair;
            public static Func<MetadataEntry, Pair<string, string>> DocumentToNamePair;
            public static Func<KeyValuePair<string, string>, Pair<string, string>> KeyValueToNamePair;
            public static Func<CustomField2, Pair<string, string>> ProjectToNamePair;
            public static Func<MetadataEntry, Pair<string, string>> DocumentToStringPair;
            public static Func<AppGroup, bool> EntityIsValidPredicate;
            public static Func<Project2, bool> ResourceIsValidPredicate;
            public static Func<AppGroup, bool> EntityIsRootPredicate;
            public static readonly DelegateCache Instance = new DelegateCache();

            internal Pair<long, string> ToFolderIdNamePair(FolderItem folder)
            {
                return new Pair<long, string>(folder.id, folder.name);
            }

            internal Pair<long, string> ToFileIdNamePair(DrawingRevision revision)
            {
                return new Pair<long, string>(revision.id, revision.title);
            }

            internal long? ParseNullableId(string text)
            {
                long id;
                return long.TryParse(text, out id) ? id : (long?)null;
            }

            internal bool HasNullableIdValue(long? id)
            {
                return id.HasValue;
            }

            internal Pair<long, string> ToUserIdNamePair(Rfi rfi)
            {
                return new Pair<long, string>(rfi.Id, rfi.Title);
            }

            internal Pair<string, string> ToDocumentStringPair(MetadataEntry entry)
            {
                return new Pair<string, string>(entry.Key, entry.Value);
            }

            internal Pair<string, string> ToKeyValueStringPair(KeyValuePair<string, string> pair)
            {
                return new Pair<string, string>(pair.Key, pair.Value);
            }

            internal Pair<string, string> ToProjectStringPair(CustomField2 field)
            {
                return new Pair<string, string>(field.Key.ToString(), field.Value);
            }

            internal Pair<string, string> ToDocumentNamePair(MetadataEntry entry)
            {
                return new Pair<string, string>(entry.Key, entry.Value);
            }

            internal bool IsEntityRootValid(AppGroup company)
            {
                return company.is_active;
            }

            internal bool IsResourceValid(Project2 project)
            {
                return project.active;
            }

            internal bool IsEntityIdPositive(AppGroup company)
            {
                return company.id > 0;
            }
        }

        private sealed partial class GetSubFoldersClosure
        {
            public ProcoreBridge Bridge;
            public GetSubFoldersInput Input;
            public Func<AppGroup, bool> Predicate;
        }
    }
}
