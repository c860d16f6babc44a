/*
 * Turns a JSON response text into a list of StorageItem objects and keeps the text alongside them.
 * PopulateItems stores the text and parses it into a dictionary. It then reshapes the value under
 * one key into an array of entry dictionaries and keeps only entries whose type value matches a
 * fixed string. Each remaining entry is mapped onto a StorageItem from its top-level and nested
 * values, and the result replaces Items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


using Newtonsoft.Json;

namespace App
{
    internal sealed class FolderListing2
    {
        private string rawJsonResponse;
        public string RawJsonResponse
        {
            get
            {
                return rawJsonResponse;
            }
            set
            {
                rawJsonResponse = value;
            }
        }

        private List<StorageItem> items;
        public List<StorageItem> Items
        {
            get
            {
                return items;
            }
            set
            {
                items = value;
            }
        }

        /// <summary>
        /// Sets RawJsonResponse and then an empty Items before any parsing. If parsing throws
        /// partway, Items stays empty while RawJsonResponse already holds the new text. The
        /// dictionary indexer throws on a missing key, and DateTime.Parse throws on unreadable
        /// text.
        /// </summary>
        internal void PopulateItems(string json)
        {
            // Null or empty input returns at once. RawJsonResponse and Items keep whatever an
            // earlier call left in them.
            if (string.IsNullOrEmpty(json) || json.Length == 0)
            {
                return;
            }

            RawJsonResponse = json;
            Items = new List<StorageItem>();
            var pr = JsonHelper.Deserialize<Dictionary<string, object>>(RawJsonResponse);
            Dictionary<string, object>[] dataArray;
            // The value under this key can be a list or a single object. The as-cast gives null
            // for anything that is not an ArrayList, which selects the single-object branch.
            if ((pr[StringTable2.Get(128645)] as ArrayList) != null)
            {
                // The list is serialised back to text and deserialised again as dictionaries, so
                // each element can be read by key.
                dataArray = JsonHelper.Deserialize<Dictionary<string, object>[]>(JsonHelper.ToStringOrEmpty(pr[StringTable2.Get(128645)])).ToArray();
            }
            else
            {
                var objDict = JsonHelper.Deserialize<Dictionary<string, object>>(JsonHelper.ToStringOrEmpty(pr[StringTable2.Get(128645)]));
                // A one-element array lets the filter and the mapping below handle both shapes the
                // same way.
                dataArray = new[] { objDict };
            }

            // Only entries whose value under the StringTable2.Get(6815) key equals
            // StringTable2.Get(262087) survive, so every item's Type holds that string. Most
            // fields come from a nested dictionary fetched by HttpRequestExtensions.GetDictionary
            // followed by a key lookup. Both dates go through DateTime.Parse.
            Items = dataArray.Where(entry => HttpRequestExtensions.GetValueOrDefault<string>(entry, StringTable2.Get(6815)) == StringTable2.Get(262087)).Select(entry => new StorageItem
            {
                RawJsonResponse = JsonHelper.ToStringOrEmpty(entry),
                Id = HttpRequestExtensions.GetValueOrDefault<string>(entry, StringTable2.Get(111219)),
                Type = HttpRequestExtensions.GetValueOrDefault<string>(entry, StringTable2.Get(6815)),
                SelfUrl = HttpRequestExtensions.GetValueOrDefault<string>(HttpRequestExtensions.GetDictionary(entry, StringTable2.Get(336209)), StringTable2.Get(267617)),
                ForgeType = HttpRequestExtensions.GetValueOrDefault<string>(HttpRequestExtensions.GetDictionary(entry, StringTable2.Get(336345)), StringTable2.Get(6815)),
                DisplayName = HttpRequestExtensions.GetValueOrDefault<string>(HttpRequestExtensions.GetDictionary(entry, StringTable2.Get(267928)), StringTable2.Get(163679)),
                CreateTime = DateTime.Parse(HttpRequestExtensions.GetValueOrDefault<string>(HttpRequestExtensions.GetDictionary(entry, StringTable2.Get(267928)), StringTable2.Get(336230))),
                CreateUserId = HttpRequestExtensions.GetValueOrDefault<string>(HttpRequestExtensions.GetDictionary(entry, StringTable2.Get(267928)), StringTable2.Get(336251)),
                CreateUserName = HttpRequestExtensions.GetValueOrDefault<string>(HttpRequestExtensions.GetDictionary(entry, StringTable2.Get(267928)), StringTable2.Get(336684)),
                LastModifiedTime = DateTime.Parse(HttpRequestExtensions.GetValueOrDefault<string>(HttpRequestExtensions.GetDictionary(entry, StringTable2.Get(267928)), StringTable2.Get(336276))),
                LastModifiedUserId = HttpRequestExtensions.GetValueOrDefault<string>(HttpRequestExtensions.GetDictionary(entry, StringTable2.Get(267928)), StringTable2.Get(336713)),
                LastModifiedUserName = HttpRequestExtensions.GetValueOrDefault<string>(HttpRequestExtensions.GetDictionary(entry, StringTable2.Get(267928)), StringTable2.Get(336750)),
                FileType = HttpRequestExtensions.GetValueOrDefault<string>(HttpRequestExtensions.GetDictionary(entry, StringTable2.Get(267928)), StringTable2.Get(273022)),
                ParentType = HttpRequestExtensions.GetValueOrDefault<string>(HttpRequestExtensions.GetDictionary(entry, StringTable2.Get(336386)), StringTable2.Get(6815)),
                ParentFolderId = HttpRequestExtensions.GetValueOrDefault<string>(HttpRequestExtensions.GetDictionary(entry, StringTable2.Get(336386)), StringTable2.Get(111219)),
                ParentFolderUrl = HttpRequestExtensions.GetValueOrDefault<string>(HttpRequestExtensions.GetDictionary(entry, StringTable2.Get(336791)), StringTable2.Get(267617)),
                RelatedVersionsUrl = HttpRequestExtensions.GetValueOrDefault<string>(HttpRequestExtensions.GetDictionary(entry, StringTable2.Get(336870)), StringTable2.Get(267617)),
                SourceFileName = HttpRequestExtensions.GetValueOrDefault<string>(HttpRequestExtensions.GetDictionary(entry, StringTable2.Get(336437)), StringTable2.Get(336943)),
                Description = HttpRequestExtensions.GetValueOrDefault<string>(HttpRequestExtensions.GetDictionary(entry, StringTable2.Get(336437)), StringTable2.Get(6485))
            }).ToList();
        }
    }
}
