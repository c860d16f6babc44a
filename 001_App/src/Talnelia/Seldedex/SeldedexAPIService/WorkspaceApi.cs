namespace Talnelia.Seldedex.SeldedexAPIService
{
    using System.Collections.Generic;
    using System.Net.Http;
    using App;
    using Talnelia.Common.Config;
    using Talnelia.Seldedex.Dto.User;
    using Talnelia.Seldedex.Dto.Workspace;
    using WelvaVia.Logging;

    /// <summary>
    /// Workspace requests of the signed-in user; each returns the reply text.
    /// </summary>
    internal sealed class WorkspaceApi : SeldedexServiceBase
    {
        private Logger _ServiceLogger = new Logger(new Config().SYNC_LOGGER_FILE, typeof(WorkspaceApi), null);

        public WorkspaceApi(UserProfile user) : base(user?.SessionId) { }

        protected override Logger ServiceLogger { get => _ServiceLogger; set => _ServiceLogger = value; }

        public string GetWorkSpaces() => LogFullExceptions(() => PerformPostWithJsonResponse(StringTable2.Get(133338), "workspaces", null, true));

        public string GetPurposeOfIssue(SeldedexWorkspace workspace) => LogFullExceptions(() => PerformPostWithJsonResponse(StringTable2.Get(133338), PathCombiner.Combine(workspace?.WorkspaceId, "purposeofissues"), null, true));

        public string GetDocStatus(SeldedexWorkspace workspace) => LogFullExceptions(() => PerformPostWithJsonResponse(StringTable2.Get(133338), PathCombiner.Combine(workspace?.WorkspaceId, "docstatuses"), null, true));
    }
}
