using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace Talnelia.Bim360.Glue.Dto.Response.V1
{
    /// <summary>
    /// Details of one project: its id, name and folder tree.
    /// </summary>
    [Serializable]
    internal sealed class ProjectInfoResponseDto_V1
    {
        public string project_id { get; set; }
        public string project_name { get; set; }
        public List<FolderNode> folder_tree { get; set; }

        [ScriptIgnore]
        public string Id => project_id;
        [ScriptIgnore]
        public string Name => project_name;
        /// <summary>
        /// The top-level nodes of the folder tree; null when the field is absent.
        /// </summary>
        [ScriptIgnore]
        public List<FolderNode> Folders => folder_tree;
    }
}
