using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace Talnelia.Bim360.Glue.Dto.Response.V1
{
    /// <summary>
    /// Response record for one folder tree node. Property names are lower snake case so they match
    /// the service's JSON fields by name, and renaming one stops it from being filled.
    /// </summary>
    [Serializable]
    internal sealed class FolderNode
    {
        public FolderNode()
        {
        }

        public string type { get; set; }
        /// <summary>
        /// Backed by an explicit field, but it behaves the same as the other auto-properties.
        /// </summary>
        public string name { get { return _name; } set { _name = value; } }
        public string object_id { get; set; }
        public string action_id { get; set; }
        public string version_id { get; set; }
        public int version { get; set; }
        public string created_by { get; set; }
        public string created_by_id { get; set; }
        public string created_by_first_name { get; set; }
        public string created_by_last_name { get; set; }
        public string created_date { get; set; }
        public string modified_date { get; set; }
        public string parent_folder_id { get; set; }
        /// <summary>
        /// Flags such as this one arrive as integers rather than bools, so callers compare against
        /// zero.
        /// </summary>
        public int is_merged_model { get; set; }
        public int file_parsed_status { get; set; }
        public int ever_published { get; set; }
        public string latest_published_date { get; set; }
        public int latest_published_version_number { get; set; }
        public int ever_synchronized { get; set; }
        public string latest_synchronized_date { get; set; }
        public int merged_model_available { get; set; }
        public string merged_model_aggregation_status { get; set; }
        public bool has_views { get; set; }
        public bool has_markups { get; set; }
        public bool has_clashes { get; set; }
        /// <summary>
        /// Both lists nest the same type, so a tree can be any depth; either list may be null when
        /// the field is absent.
        /// </summary>
        public List<FolderNode> merged_submodels { get; set; }
        public List<FolderNode> folder_contents { get; set; }

        private string _name;

        /// <summary>
        /// The node's object id, its parent's id and its child nodes under the names the folder
        /// walks use; not sent back to the service.
        /// </summary>
        [ScriptIgnore]
        public string Id => object_id;
        [ScriptIgnore]
        public string ParentId => parent_folder_id;
        [ScriptIgnore]
        public List<FolderNode> Children => folder_contents;

        /// <summary>Size in bytes of a model node, as the service sends it (text).</summary>
        public string file_size { get; set; }

        /// <summary>
        /// modified_date read as a date; DateTime.MinValue when absent or not a date.
        /// </summary>
        [ScriptIgnore]
        public DateTime LastModified =>
            DateTime.TryParse(modified_date, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal, out DateTime value) ? value : DateTime.MinValue;

        /// <summary>file_size as a number; null when absent or not a number.</summary>
        [ScriptIgnore]
        public long? FileSize => long.TryParse(file_size, out long size) ? size : (long?)null;
    }

}
