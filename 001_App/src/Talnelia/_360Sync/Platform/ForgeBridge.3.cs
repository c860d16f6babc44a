/*
 * Defines plain data classes nested in ForgeBridge, each grouping the values for one kind of
 * request. Most of them pair a Bim360ConnectionSettings with an IsTeam flag and hub and project
 * identifiers. None of the auto-properties validates or sets a default, so an unset string or
 * settings value stays null and IsTeam stays false.
 */
using System.Net.Http;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Web.UI.WebControls;
using System.Security.Policy;

using Talnelia.Bim360.Forge;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using RalnoTo;


namespace Talnelia._360Sync.Platform
{
    public partial class ForgeBridge
    {
        public partial class GetItemNameInput
        {
            /// <summary>
            /// Reads and writes the itemId backing field directly, with no null or format check.
            /// </summary>
            public string ItemId
            {
                get { return itemId; }
                set { itemId = value; }
            }
        }

        public class GetIssuesConfig
        {
            public Bim360ConnectionSettings Settings { get; set; }
            public bool IsTeam { get; set; }
            public string ProjectId { get; set; }
            public string HubId { get; set; }
        }

        public class GetForgeFolderAttributesInput
        {
            public Bim360ConnectionSettings Settings { get; set; }
            public bool IsTeam { get; set; }
            public string HubId { get; set; }
            public string ProjectId { get; set; }
            public string FolderId { get; set; }
        }

        public class GetRFIsInput
        {
            public Bim360ConnectionSettings Settings { get; set; }
            public bool IsTeam { get; set; }
            public string HubId { get; set;}
            public string ProjectId { get; set;}
        }

        /// <summary>
        /// Unlike the sibling inputs, this class carries no hub or project identifier, only the
        /// settings and the flag.
        /// </summary>
        public class GetSubmittalStatusesInput
        {
            public Bim360ConnectionSettings Settings { get; set; }
            public bool IsTeam { get; set; }
        }

        public class GetSubmittalResponsesInput
        {
            public Bim360ConnectionSettings Settings { get; set; }
            public bool IsTeam { get; set; }
            public string HubId { get; set; }
            public string ProjectId { get; set; }
        }

        public class GetVersionSetsInput
        {
            public Bim360ConnectionSettings Settings { get; set; }
            public bool IsTeam { get; set; }
            public string HubId { get; set; }
            public string ProjectId { get; set; }
        }

        /// <summary>
        /// Carries ProjectId but no HubId, plus the Name and CollectionId values.
        /// </summary>
        public class CreateVersionSetInput
        {
            public Bim360ConnectionSettings Settings { get; set; }
            public bool IsTeam { get; set; }
            public string ProjectId { get; set; }
            public string Name { get; set; }
            public string CollectionId { get; set; }
        }

        /// <summary>
        /// Has the same four properties as GetVersionSetsInput and GetSubmittalResponsesInput.
        /// </summary>
        public class GetSheetCollectionsInput
        {
            public Bim360ConnectionSettings Settings { get; set; }
            public bool IsTeam { get; set; }
            public string HubId { get; set; }
            public string ProjectId { get; set; }
        }
    }
}
