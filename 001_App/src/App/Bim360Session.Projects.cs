using System.Collections.Generic;
using System.Threading.Tasks;
using Talnelia.Bim360.Glue.Dto.Response.V1;

namespace App
{
    internal sealed partial class Bim360Session
    {
        /// <summary>
        /// Pages through the account's projects and hands back the id to name map.
        /// </summary>
        public Task<Dictionary<string, string>> GetBim360Projects()
        {
            return Task.Run(() =>
            {
                WaitForUpload();
                return ProjectList;
            });
        }

        /// <summary>
        /// Loads the project with its folder tree; null when it could not be loaded.
        /// </summary>
        public Task<ProjectInfoResponseDto_V1> GetBim360ProjectById(string projectId)
        {
            return Task.Run(() => Logout(projectId) ? ProjectInfo : null);
        }
    }
}
