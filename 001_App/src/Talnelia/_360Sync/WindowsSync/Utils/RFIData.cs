/*
 * Holds one RFI record as a tree of property bags with no behavior: RFIData carries a Sections
 * object and a list of Activity entries, and Sections groups the details, question, references,
 * impact, category and response parts. Each class has only a public parameterless constructor and
 * get/set auto-properties, so instances are filled by setting properties after construction.
 * Nothing is initialized, so every property starts as null until assigned.
 */
using System.Collections.Generic;

namespace Talnelia._360Sync.WindowsSync.Utils
{
    public class RFIData
    {
        public RFIData()
        { }

        public Sections Sections { get; set; }
        public List<Activity> Activities { get; set; }
    }

    public class Sections
    {
        public Sections() { }

        public RfiDetails RfiDetails { get; set; }
        public Questions Questions { get; set; }
        public List<Reference> References { get; set; }
        public Impact Impact { get; set; }
        public OtherCategory OtherCategory { get; set; }
        public OfficialResponse OfficialResponse { get; set; }
    }

    public class RfiDetails
    {
        public RfiDetails() { }

        public string Status { get; set; }
        /// <summary>
        /// Values like this one are kept as strings, so any parsing or formatting is left to the
        /// code that fills or reads them.
        /// </summary>
        public string CreatedOn { get; set; }
        public string UpdatedOn { get; set; }
        /// <summary>
        /// A list rather than a single string, so it can hold several names.
        /// </summary>
        public List<string> BallInCourt { get; set; }
        public string DueDate { get; set; }
        public string ClosedOn { get; set; }
        public string Answered { get; set; }
    }

    public class Reference
    {
        public Reference() { }

        public string FileName { get; set; }
        public string FileUrl { get; set; }
    }

    public class Activity
    {
        public Activity()
        {
        }

        public string Change { get; set; }
        public string By { get; set; }
        public string At { get; set; }
    }

    public class Impact
    {
        public Impact() { }

        public string CostImpact { get; set; } 
        public string ScheduleImpact { get; set; }
    }

    public class OtherCategory
    {
        public OtherCategory()
        {

        }
        public string Priority { get; set; }
        public string Discipline { get; set; }
        public string Category { get; set; }
        public string Location { get; set; }
        public string LocationDetails { get; set; }
        public string ExternalId { get; set; }
        /// <summary>
        /// Arrays here, unlike the List properties elsewhere, cannot grow once assigned, so adding
        /// an entry means assigning a new array.
        /// </summary>
        public string[] CoReviewers { get; set; }
        /// <summary>
        /// A plain string, unrelated to the Reference class used by Sections.References.
        /// </summary>
        public string Reference { get; set; }
        /// <summary>Names of the users the RFI is distributed to.</summary>
        public string[] DistributionList { get; set; }
    }
    public class Questions
    {
        public Questions() { }

        public string Question { get; set; }
        public string SuggestedAnswer { get; set; }
    }
    public class OfficialResponse
    {
        public OfficialResponse() { }
        public string Response { get; set; }
        public string RespondedAt { get; set; }
        public string Responder { get; set; }
    }
}
