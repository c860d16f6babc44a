using System;

namespace Talnelia.Bim360.Glue.Dto.Response.V1
{
    /// <summary>
    /// Reply to a model upload: the id the service gave the uploaded model.
    /// </summary>
    [Serializable]
    internal sealed class GlueUploadFileResponseDto_V1
    {
        public string model_id { get; set; }

        /// <summary>
        /// The upload counts as done when the service named the model it created.
        /// </summary>
        public bool OK() => !string.IsNullOrEmpty(model_id);

        public string UploadId() => model_id;
    }
}
