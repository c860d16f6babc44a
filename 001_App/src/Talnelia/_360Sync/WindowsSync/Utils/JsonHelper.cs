using System.Collections.Generic;
using Newtonsoft.Json;
using System.IO;

namespace Talnelia._360Sync.WindowsSync.Utils
{
    /// <summary>
    /// Submittal main model  class.
    /// </summary>
    public class SubmittalData
    {
        
        /// <summary>
        /// Gets or sets the pdfsections of the report
        /// </summary>
        public PdfSections PdfSections { get; set; }
    }

    /// <summary>
    /// PdfSections class
    /// </summary>
    public class PdfSections
    {
        /// <summary>
        /// Gets or sets the submittal details of the report
        /// </summary>
        public SubmittalDetails SubmittalDetails { get; set; }
    }

    /// <summary>
    /// SubmittalDetails class
    /// </summary>
    public class SubmittalDetails
    {   /// <summary>
        /// Gets or sets the ID of the report
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Gets or sets the Status of the report
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Gets or sets the CreatedOn of the report
        /// </summary>
        public string CreatedOn { get; set; }

        /// <summary>
        ///Gets or sets the BallInCourt of the report
        /// </summary>
        public List<string> BallInCourt { get; set; }

        /// <summary>
        /// Gets or sets the DueDate of the report
        /// </summary>
        public string DueDate { get; set; }

        /// <summary>
        /// Gets or sets the Manager of the report
        /// </summary>
        public string Manager { get; set; }

        /// <summary>
        /// Gets or sets the Watchers of the report
        /// </summary>
        public string Watchers { get; set; }

        /// <summary>
        /// Gets or sets the SpecSection of the report
        /// </summary>
        public string SpecSection { get; set; }

        /// <summary>
        /// Gets or sets the SpecSubSection of the report
        /// </summary>
        public string SpecSubSection { get; set; }

        /// <summary>
        /// Gets or sets the Description of the report
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the FinalResponse of the report
        /// </summary>
        public string FinalResponse { get; set; }

        /// <summary>
        /// Gets or sets the FinalResponseComments of the report
        /// </summary>
        public string FinalResponseComments { get; set; }

        /// <summary>
        /// Gets or sets the Package of the report
        /// </summary>
        public string Package { get; set; }

        public string SubmittalItem { get; set; }

        public List<string> PreparedBy { get; set; }

        public string SubmittedBy { get; set; }

        public string Revision { get; set; }

        public string Type { get; set; }

        public string CustomFields { get; set; }

        public string Links { get; set; }

    }

    /// <summary>
    /// Static helper that keeps no state, so it needs no instance and any caller may use it.
    /// </summary>
    public class JsonHelper
    {
        /// <summary>
        /// Writes the object's public properties as indented JSON, replacing any file already at
        /// filePath. A null object is written as the JSON literal null rather than being rejected.
        /// </summary>
        public static void GenerateJsonFileFromObject(object details, string filePath)
        {
            // Indented formatting puts each property on its own line, so a SubmittalDetails with
            // BallInCourt of two names yields a nested array spread over separate lines. Null
            // properties are still written out as null, because the default serializer settings
            // keep them.
            string jsonDetails = JsonConvert.SerializeObject(details, Newtonsoft.Json.Formatting.Indented);
            // WriteAllText creates or overwrites the whole file in one call and throws if the
            // folder does not exist. The text is written as UTF-8 without a byte order mark.
            File.WriteAllText(filePath, jsonDetails);
        }
    }
}
