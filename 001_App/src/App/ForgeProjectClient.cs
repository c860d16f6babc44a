/*
 * Sends HTTP requests through the shared Forge client base and turns each response body into a
 * result object. Both fetch methods follow the same order: create the request with ApiClient4,
 * apply request options taken from a wrapper around this client, read the body with ReadResponse,
 * then fill a new result from it. Feature flags read on each call supply the boolean arguments.
 */
using System;
using System.Net;
using Talnelia.Bim360.Forge;
namespace App
{
    sealed class ForgeProjectClient : ForgeClientBase
    {
        public ForgeProjectClient(ForgeSession session) : base(session)
        {
        }

        #region [public]

        /// <summary>
        /// Uses a fixed table URL with no caller input.
        /// </summary>
        public ForgeTextResult FetchText()
        {
            HttpWebRequest request = ApiClient4.CreateRequest(StringTable2.Get(218757), StringTable2.Get(268222), null, null, null, null, FeatureFlags.Get(70264) != 0);

            HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(70268) != 0);

            var content = ReadResponse(request, DefaultPath.Value);

            var result = new ForgeTextResult();

            result.RetrieveFromJson(content);

            return result;
        }


        public ForgeProjectResult FetchProject(string projectId)
        {
            // Inserts projectId into a URL template.
            var url = OneValueFormatter.Format(StringTable2.Get(268253), projectId);

            HttpWebRequest request = ApiClient4.CreateRequest(StringTable2.Get(218757), url, null, null, null, null, FeatureFlags.Get(70272) != 0);

            HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(70276) != 0);

            var content = ReadResponse(request, DefaultPath.Value);

            var result = new ForgeProjectResult();

            // Base-class static mappers become delegates so parsing can convert strings to
            // ProjectType and ProjectPlatform.
            result.ProcessProjectResult(content, new Func<string, ProjectType>(ForgeClientBase.GetForgeProjectType), new Func<string, ProjectPlatform>(ForgeClientBase.GetForgeProjectPlatform));

            return result;
        }
        #endregion
    }
}
