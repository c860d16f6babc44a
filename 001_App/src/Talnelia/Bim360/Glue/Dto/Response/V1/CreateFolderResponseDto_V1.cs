using System;
using System.Web.Script.Serialization;

namespace Talnelia.Bim360.Glue.Dto.Response.V1
{
    /// <summary>
    /// Reply to a folder creation: the new folder's id.
    /// </summary>
    [Serializable]
    internal sealed class CreateFolderResponseDto_V1
    {
        public string folder_id { get; set; }

        [ScriptIgnore]
        public string Id => folder_id;
    }
}
