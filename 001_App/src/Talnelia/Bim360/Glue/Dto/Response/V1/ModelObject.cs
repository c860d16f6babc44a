/*
 * Holds one model entry from a service reply. Its 23 properties match FolderContent's one for one
 * in name and type, so any change to the reply's shape may need making in both classes.
 */
using System;

namespace Talnelia.Bim360.Glue.Dto.Response.V1
{
    [Serializable]
    internal sealed class ModelObject
    {
        public ModelObject()
        {
        }
        public string type { get; set; }
        public string name { get; set; }
        public string object_id { get; set; }
        public string action_id { get; set; }
        public string version_id { get; set; }
        public int version { get; set; }
        public string created_by { get; set; }
        public string created_by_id { get; set; }
        public string created_by_first_name { get; set; }
        public string created_by_last_name { get; set; }
        /// <summary>
        /// The dates are kept as the strings received, with no parsing.
        /// </summary>
        public string created_date { get; set; }
        public string modified_date { get; set; }
        public string parent_folder_id { get; set; }
        /// <summary>
        /// is_merged_model and the ever_ and merged_model_available fields are ints, while the has_
        /// fields are bools.
        /// </summary>
        public int is_merged_model { get; set; }
        public int file_parsed_status { get; set; }
        public int ever_published { get; set; }
        public int latest_published_version_number { get; set; }
        public int ever_synchronized { get; set; }
        public int merged_model_available { get; set; }
        public string merged_model_aggregation_status { get; set; }
        public bool has_views { get; set; }
        public bool has_markups { get; set; }
        public bool has_clashes { get; set; }
    }
}
