/*
 * Holds publish settings as plain properties serialized with Newtonsoft.Json. A configuration owns
 * a list of mappings, and each mapping has one source endpoint describing where its items live and
 * which items to publish. An endpoint keeps its item selection both as lists (ItemIds, ItemNames)
 * and as single values (ItemId, ItemName), each written under an explicit camel-case JSON name.
 * NormalizeItemData copies a lone single value into its list when that list is null or empty, so
 * it belongs after loading and before the lists are read.
 */
using Talnelia._360Sync.Platform.Extension;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Talnelia._360Sync.WindowsSync
{
    public class ConfigPublishModel : IntegrationConfigBase
    {
        private string _DisplayName;
        private bool _RetryFailedPublish;
        private List<ConfigPublishModelMapping> _Mappings;
        private bool _ShowStatistics;
        public ConfigPublishModel()
        {
            Mappings = new List<ConfigPublishModelMapping>();
        }
        public string DisplayName { get => _DisplayName; set => _DisplayName = value; }
        public bool RetryFailedPublish { get => _RetryFailedPublish; set => _RetryFailedPublish = value; }
        public List<ConfigPublishModelMapping> Mappings { get => _Mappings; set => _Mappings = value; }
        public bool ShowStatistics { get => _ShowStatistics; set => _ShowStatistics = value; }
    }

    public class ConfigPublishModelMapping
    {
        private string _MappingId;
        private string _Name;
        private bool _Enabled;
        private ConfigPublishModelMappingEndPoint _Source;
        public ConfigPublishModelMapping()
        {
            Source = new ConfigPublishModelMappingEndPoint();
        }
        public string MappingId { get => _MappingId; set => _MappingId = value; }
        public string Name { get => _Name; set => _Name = value; }
        public bool Enabled { get => _Enabled; set => _Enabled = value; }
        public ConfigPublishModelMappingEndPoint Source { get => _Source; set => _Source = value; }
        /// <summary>
        /// Read from Source and excluded from JSON; it is null when Source is null.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string ConnectionId => Source?.ConnectionId;
    }

    public class ConfigPublishModelMappingEndPoint
    {
        private string _ConnectionId;
        private string _Name;
        private string _HubId;
        private string _ProjectId;
        private string _FolderId;
        private List<string> _ItemIds;
        private List<string> _ItemNames;
        private string _ItemId;
        private string _ItemName;
        private bool _PublishWithoutLinks;
        public ConfigPublishModelMappingEndPoint()
        {
            // Both lists start out empty, and NormalizeItemData treats an empty list the same as a
            // null one.
            ItemIds = new List<string>();
            ItemNames = new List<string>();
        }
        public string ConnectionId { get => _ConnectionId; set => _ConnectionId = value; }
        public string Name { get => _Name; set => _Name = value; }
        public string HubId { get => _HubId; set => _HubId = value; }
        public string ProjectId { get => _ProjectId; set => _ProjectId = value; }
        public string FolderId { get => _FolderId; set => _FolderId = value; }
        [JsonProperty("itemIds")]
        public List<string> ItemIds { get => _ItemIds; set => _ItemIds = value; }
        [JsonProperty("itemNames")]
        public List<string> ItemNames { get => _ItemNames; set => _ItemNames = value; }
        [JsonProperty("itemId")]
        public string ItemId
        {
            get => _ItemId;
            set => _ItemId = value;
        }
        [JsonProperty("itemName")]
        public string ItemName
        {
            get => _ItemName;
            set => _ItemName = value;
        }

        [JsonProperty("publishWithoutLinks")]
        public bool PublishWithoutLinks { get => _PublishWithoutLinks; set => _PublishWithoutLinks = value; }

        /// <summary>
        /// Each list is filled only when it is null or empty and its single counterpart is not
        /// blank; an existing list is left untouched even if the single value differs. For example,
        /// an empty ItemIds with ItemId "a1" becomes ["a1"], while ItemIds ["b2"] with ItemId "a1"
        /// stays ["b2"]. The single values are never cleared.
        /// </summary>
        public void NormalizeItemData()
        {
            //If old single-item setting, port to new string list
            if (ItemIds == null || ItemIds.Count == 0)
            { 
                if(!string.IsNullOrWhiteSpace(ItemId))
                {
                    var itemIds = new List<string>();
                    itemIds.Add(ItemId);
                    // A new list is assigned rather than added to, which also covers the case
                    // where ItemIds is null.
                    ItemIds = itemIds; 
                }
            }
            //If old single-item setting, port to new string list
            if (ItemNames == null || ItemNames.Count == 0)
            {   
                // A blank or whitespace-only ItemName is not ported, so in that case ItemNames
                // stays null or empty.
                if(!string.IsNullOrWhiteSpace(ItemName))
                {
                    var itemNames = new List<string>();
                    itemNames.Add(ItemName);
                    ItemNames = itemNames;
                }
            }
        }
    }
}
