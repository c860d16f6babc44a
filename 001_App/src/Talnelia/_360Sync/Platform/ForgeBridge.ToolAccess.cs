using System;
using System.Collections.Generic;
using System.Linq;
using App;

namespace Talnelia._360Sync.Platform
{
    public partial class ForgeBridge
    {
        /// <summary>
        /// Whether the signed-in user may use a project tool, and at which access level.
        /// </summary>
        public sealed class ToolAccess
        {
            public bool HasAccess { get; set; }

            public string Level { get; set; }
        }

        public ToolAccess GetDocumentManagementAccess(UserPermissionCheck input) => GetToolAccess(input, "docs");

        public ToolAccess GetChecklistsAccess(UserPermissionCheck input) => GetToolAccess(input, "build");

        public ToolAccess GetIssuesAccess(UserPermissionCheck input) => GetToolAccess(input, "build", "docs");

        public bool HasAssetsAccess(UserPermissionCheck input) => GetToolAccess(input, "build").HasAccess;

        public ToolAccess GetRfisAccess(UserPermissionCheck input) => GetToolAccess(input, "build");

        public ToolAccess GetProjectMembersAccess(UserPermissionCheck input) => GetToolAccess(input, "projectAdministration");

        public ToolAccess GetSubmissionsLogAccess(UserPermissionCheck input) => GetToolAccess(input, "build");

        /// <summary>
        /// Reads the user's product access on the project and finds the first of the products
        /// with an access level other than none; a failed read gives no access.
        /// </summary>
        private ToolAccess GetToolAccess(UserPermissionCheck input, params string[] productKeys)
        {
            string projectId = input.ProjectId != null && input.ProjectId.StartsWith("b.", StringComparison.OrdinalIgnoreCase)
                ? input.ProjectId.Substring(2)
                : input.ProjectId;
            UserProducts access = RunWithConnection(input.Settings, input.IsTeam, client => client.GetFolderByPath(projectId)) as UserProducts;
            return FindToolAccess(access, productKeys);
        }

        /// <summary>
        /// The access to the first of the products the user holds at a level other than none.
        /// </summary>
        internal static ToolAccess FindToolAccess(UserProducts access, params string[] productKeys)
        {
            ProductAccess product = (access?.Products ?? new List<ProductAccess>())
                .FirstOrDefault(candidate => productKeys.Contains(candidate.Key, StringComparer.OrdinalIgnoreCase)
                                             && !string.IsNullOrEmpty(candidate.Access)
                                             && !string.Equals(candidate.Access, "none", StringComparison.OrdinalIgnoreCase));
            return new ToolAccess { HasAccess = product != null, Level = product?.Access };
        }
    }
}
