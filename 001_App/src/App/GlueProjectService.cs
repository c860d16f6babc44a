using System.Collections.Generic;
using System.Net;
using Talnelia.Bim360.Glue.Dto.Response.V1;
using WelvaVia.Logging;

namespace App
{
    /// <summary>
    /// Project calls of a Glue account: the paged project list and the details of one project
    /// with its folder tree.
    /// </summary>
    internal sealed class GlueProjectService : ServiceBase
    {
        private const string ProjectListPath = "project/list";
        private const string ProjectInfoPath = "project/info";

        public GlueProjectService(Logger logger) : base(logger)
        {
        }

        /// <summary>
        /// Every project fetched so far; a page is added to what is held, so callers clear it
        /// before a new listing.
        /// </summary>
        public List<GlueProjectListResponseDto_V1> Projects { get; set; }

        public ProjectInfoResponseDto_V1 ProjectInfo { get; set; }

        /// <summary>
        /// Requests one page of projects and adds it to Projects. A failed call leaves Projects as
        /// it was.
        /// </summary>
        public void GetProjectList(IApiCredentials credentials, int page, int pageSize, string accessToken, bool secure)
        {
            var call = new SignedRequest2(credentials);
            call.BuildSignedUrl(ProjectListPath, "", "GET", secure);
            call.AuthorizationToken += "&page=" + page + "&page_size=" + pageSize;
            ApiResponse2 response = SendRequest(call, 0, 0);
            if (response.StatusCode == HttpStatusCode.OK)
            {
                ProjectListResponseDto_V1 list = CreateSerializer().Deserialize<ProjectListResponseDto_V1>(response.Content);
                Projects = Projects ?? new List<GlueProjectListResponseDto_V1>();
                Projects.AddRange(list?.project_list ?? new List<GlueProjectListResponseDto_V1>());
            }
        }

        /// <summary>
        /// Loads one project into ProjectInfo; a failed call sets it to null.
        /// </summary>
        public void GetProjectInfo(IApiCredentials credentials, string projectId, bool secure, int timeout, bool authorizationV1, bool includeTree)
        {
            var call = new SignedRequest2(credentials);
            call.BuildSignedUrl(ProjectInfoPath, "", "GET", secure, authorizationV1);
            call.AuthorizationToken += "&project_id=" + System.Web.HttpUtility.UrlEncode(projectId);
            ApiResponse2 response = SendRequest(call, timeout, 0);
            ProjectInfo = response.StatusCode == HttpStatusCode.OK
                ? CreateSerializer().Deserialize<ProjectInfoResponseDto_V1>(response.Content)
                : null;
        }
    }
}
