/*
 * Connects callers to a BIM 360 field data client and keeps one client per connection id in a
 * dictionary shared by all calls on an instance. UpsertConnection and ResetConnection test the
 * access token before registering a client through BridgeUtil. GetProjects, GetSubFolders and
 * CreateFolder run through WithConnection, which hands BridgeUtil the map, the settings and
 * UpsertConnection. Each returns an anonymous object with a success flag. GetProjectId normalizes
 * the "b."-prefixed and "_<ProjectRoot>"-suffixed ids the callers pass in.
 */
using App;
using Talnelia.Bim360.Field;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Talnelia._360Sync.Platform
{
    public class Bim360FieldBridge
    {
        /// <summary>
        /// Keyed by the settings' ConnectionId.
        /// </summary>
        private Dictionary<string, BimFieldClient> connectionMap;
        private const String ProjectRootId = "<ProjectRoot>";
        public Bim360FieldBridge()
        {
            this.connectionMap = new Dictionary<string, BimFieldClient>();
        }

        public UpsertConnectionResult UpsertConnection(Bim360ConnectionSettings settings)
        {
            BimDataSource client = new BimDataSource(settings);
            string tokenError;
            // When the token test fails, the method returns without touching connectionMap.
            // Reauthenticate is true only when the client reports a 401, and any other failure
            // carries just the reason text.
            if (!client.TestToken(client.AccessToken, null, out tokenError))
            {
                UpsertConnectionResult expResult = new UpsertConnectionResult();
                expResult.Reauthenticate = ((client.ErrorCode == 401));
                expResult.DoNotAttemptReason = tokenError;
                return expResult;
            }
            else
            {
                return BridgeUtil.UpsertConnection<BimFieldClient>(connectionMap, settings.ConnectionId, client.InitializeIntegrationConnection(), client.LoginRequired);
            }
        }

        public UpsertConnectionResult ResetConnection(Bim360ConnectionSettings settings)
        {
            BimDataSource client = new BimDataSource(settings);
            string tokenError;
            if (!client.TestToken(client.AccessToken, null, out tokenError))
            {
                UpsertConnectionResult expResult = new UpsertConnectionResult();
                expResult.Reauthenticate = ((client.ErrorCode == 401));
                expResult.DoNotAttemptReason = tokenError;
                return expResult;
            }
            // This is the only difference from UpsertConnection: after a good token test, the
            // client forgets its stored connection before it is registered again.
            client.ForgetConnection();
            return BridgeUtil.UpsertConnection<BimFieldClient>(connectionMap, settings.ConnectionId, client.InitializeIntegrationConnection(), client.LoginRequired);
        }

        public object GetProjects(Bim360ConnectionSettings settings)
        {
            return WithConnection(settings, delegate (BimFieldClient client)
            {
                ProjectListing[] projects = client.GetProjectListings();
                // Projects are sorted by Name and reduced to Id and Name.
                return new
                {
                    success = true,
                    data = projects.OrderBy((ProjectListing p) => p.Name).Select((ProjectListing p) => new { Id = p.Id, Name = p.Name }).ToList()
                };
            });
        }

        /// <summary>
        /// For example, "b.abc_&lt;ProjectRoot&gt;" becomes "abc" and "b.xyz" becomes "xyz".
        /// "abc_&lt;ProjectRoot&gt;x" stays unchanged because the suffix pattern is anchored at the
        /// end.
        /// </summary>
        private static string GetProjectId(string projectId)
        {
            string text = Regex.Replace(projectId, "^b\\.", "");
            if (text.Contains("<ProjectRoot>"))
            {
                return Regex.Replace(text, "_<ProjectRoot>$", "");
            }
            return text;
        }

        public object GetSubFolders(GetSubFoldersInput input)
        {
            return WithConnection(input.Settings, delegate (BimFieldClient client)
            {
                client.GetFolder(GetProjectId(input.ProjectId));
                string[] subIds = client.GetFolderNames();
                // When the parent id starts with "b.", only names that begin with the normalized
                // parent id plus "_" are kept, so parent "b.p1" keeps "p1_a" but not "p10_a".
                // Regex.Escape makes dots in the id literal. For any other parent id, every name
                // is returned.
                List<string> list = ((!Regex.IsMatch(input.ParentFolderId, "^b\\.")) ? subIds.Where((string sid) => subIds.Contains(sid)).ToList() : subIds.Where((string id) => Regex.IsMatch(id, "^" + Regex.Escape(Bim360FieldBridge.GetProjectId(input.ParentFolderId)) + "_")).ToList());
                return new
                {
                    success = true,
                    data = list.Select((string sid) => new { Id = sid, Name = sid }).ToList()
                };
            });
        }

        public object CreateFolder(CreateFolderInput input)
        {
            return WithConnection(input.Settings, delegate (BimFieldClient client)
            {
                // A null result from InsertFolder counts as failure. The parent id is normalized,
                // but ProjectId is passed as given.
                if (client.InsertFolder(GetProjectId(input.ParentFolderId), input.Name, input.ProjectId) == null)
                {
                    throw new Exception("Folder insert failed.");
                }
                return new
                {
                    success = true
                };
            });
        }

        private object WithConnection(Bim360ConnectionSettings connectionSettings, Func<BimFieldClient, object> connector)
        {
            return BridgeUtil.WithConnection<Bim360ConnectionSettings, BimFieldClient>(connectionMap, connectionSettings, UpsertConnection, connector, true);
        }

        public class GetSubFoldersInput
        {
            public Bim360ConnectionSettings Settings { get; set; }

            public String ProjectId { get; set; }

            public String ParentFolderId { get; set; }
        }

        /// <summary>
        /// Inherits Settings, ProjectId and ParentFolderId and adds the new folder's name.
        /// </summary>
        public class CreateFolderInput : GetSubFoldersInput
        {
            public String Name { get; set; }
        }
    }
}
