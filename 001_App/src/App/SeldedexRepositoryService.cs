/*
 * Builds form-encoded POST requests for workspace and folder data, each sent to a URL made by
 * joining the object's ID with a path segment. GetFolderItems and GetFolderDetails both go through
 * PerformSearch. PerformSearch adds the filter to a criteria dictionary, serializes the dictionary
 * and posts the result as a single form field. GetFolderDetails first puts a nested options
 * dictionary into the criteria and passes the value SeldedexFolderFolderIDReader returns for the
 * folder as the filter. Each public method runs inside LogFullExceptions.
 */
using Talnelia.Seldedex.Dto.Folder;
using Talnelia.Seldedex.Dto.Workspace;
using Talnelia.Common.Config;
using WelvaVia.Logging;
using System.Collections.Generic;
using System.Net.Http;

namespace App
{
    internal sealed class SeldedexRepositoryService : SeldedexServiceBase
    {
        private Logger _ServiceLogger = new Logger(new Config().SYNC_LOGGER_FILE, typeof(SeldedexRepositoryService), null);

        public SeldedexRepositoryService(string cookie) : base(cookie) { }

        protected override Logger ServiceLogger { get => _ServiceLogger; set => _ServiceLogger = value; }

        /// <summary>
        /// The archived flag is sent as the text form of the bool, passed through LowerCaser first.
        /// </summary>
        public string GetWorkspaceSummary(SeldedexWorkspace SelectedWorkspace, bool includeArchived) => LogFullExceptions(() =>
        {
            // The workspace ID is the first segment, so the request path is relative to that
            // workspace; a null SelectedWorkspace fails here, before any request is made.
            string url = PathCombiner.Combine(SelectedWorkspace.WorkspaceId, StringTable2.Get(267913));
            var properties = new Dictionary<string, string>
            {
                { StringTable2.Get(326541), LowerCaser.Apply(includeArchived.ToString()) }
            };
            var httpContent = new FormUrlEncodedContent(properties);
            return PerformPostWithJsonResponse(StringTable2.Get(133338),
                url,
                httpContent,
                FeatureFlags.Get(86968) != 0);
        });

        public string GetFolderItems(SeldedexFolder SelectedFolder, string filter) => LogFullExceptions(() =>
        {
            // The caller's filter string is passed on unchanged, and PerformSearch adds it to a
            // new, otherwise empty criteria dictionary.
            string url = PathCombiner.Combine(SelectedFolder.FolderID, StringTable2.Get(326592));
            return PerformSearch(url, filter);
        });

        public string GetFolderDetails(SeldedexFolder SelectedFolder) => LogFullExceptions(() =>
        {
            var searchCriteria = new Dictionary<string, object>();
            string optionsKey = StringTable2.Get(326623);
            var options = new Dictionary<string, string>
            {
                { StringTable2.Get(326640), StringTable2.Get(12713) }
            };
            // The options sit under their own key as a nested dictionary, so they serialize as an
            // inner object next to the filter that PerformSearch adds.
            searchCriteria.Add(optionsKey, options);
            string url = PathCombiner.Combine(SelectedFolder.FolderID, StringTable2.Get(326665));
            return PerformSearch(url, SeldedexFolderFolderIDReader.Invoke(SelectedFolder), searchCriteria);
        });

        private string PerformSearch(string url, string filter, Dictionary<string, object> searchCriteria = null)
        {
            // A null argument is replaced with a fresh dictionary; a dictionary passed in by the
            // caller is changed in place.
            searchCriteria = searchCriteria ?? new Dictionary<string, object>();
            // Dictionary.Add throws if this key is already present, so callers must not put the
            // filter key into searchCriteria themselves.
            searchCriteria.Add(StringTable2.Get(218764), filter);
            // Serialization runs only after the filter has been added, so the query string holds
            // both the options and the filter.
            string searchQuery = JavaScriptObjectSerializer.Serialize(JavaScriptSerializerFactory.Create(), searchCriteria);

            var properties = new Dictionary<string, string>
            {
                { StringTable2.Get(218785), searchQuery }
            };

            var httpContent = new FormUrlEncodedContent(properties);

            // As in the other requests, the last argument is true only when the flag value is
            // nonzero.
            return PerformPostWithJsonResponse(StringTable2.Get(133338),
                url,
                httpContent,
                FeatureFlags.Get(60664) != 0);
        }
    }
}
