/*
 * Turns a JSON issues response into typed issue objects. PopulateIssues keeps the raw text and
 * deserializes it into a dictionary. It reads the "data" entry either as a list of issue objects
 * or as one object wrapped into a one-element array. Each entry is then mapped field by field into
 * an Issue2, and its custom attributes go through ConvertCustomAttributes. Issue2 and
 * CustomAttribute2 are plain property holders, and several of their properties are not filled by
 * this parsing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using HtmlAgilityPack;
using Newtonsoft.Json;



namespace App
{
    /// <summary>
    /// Holds one response's raw text and its parsed issues; both stay null until PopulateIssues is
    /// called with non-empty text.
    /// </summary>
    internal sealed class IssuesResponse
    {
        public string RawJsonResponse { get; set; }
        public List<Issue2> Issues { get; set; }

        /// <summary>
        /// Null or empty json returns without touching either property. The parsed top-level object
        /// must contain a "data" key, because indexing a Dictionary with a missing key throws
        /// KeyNotFoundException.
        /// </summary>
        internal void PopulateIssues(string json)
        {
            if (!String.IsNullOrEmpty(json))
            {
                Issues = new List<Issue2>();

                RawJsonResponse = json;

                Dictionary<string, object> mslocal_hubissues = JsonHelper.Deserialize<Dictionary<string, object>>(RawJsonResponse);

                Dictionary<string, object>[] arrayissues;

                // A JSON array under "data" arrives as an ArrayList here; it is turned back into
                // text through ToStringOrEmpty and deserialized again as an array of dictionaries,
                // one per issue.
                if(mslocal_hubissues["data"] as ArrayList != null)
                {
                    arrayissues = JsonHelper.Deserialize<Dictionary<string, object>[]>(JsonHelper.ToStringOrEmpty(mslocal_hubissues["data"])).ToArray();
                } else
                {
                    // Any other value under "data" is read as a single issue object and placed in
                    // a one-element array, so the mapping below handles both shapes the same way.
                    // For example, {"data":{"id":"7"}} yields a list with one Issue2 whose Id is
                    // "7".
                    Dictionary<string, object> localissues = JsonHelper.Deserialize<Dictionary<string, object>>(JsonHelper.ToStringOrEmpty(mslocal_hubissues["data"]));

                    arrayissues = new Dictionary<string, object>[1];
                    arrayissues[0] = localissues;
                }

                // Results keep the order of the entries in "data". RawJsonResponse on each Issue2
                // holds only that entry's own text, not the whole response. Answer is looked up in
                // the nested "answer" dictionary rather than at the top level of the entry. Custom
                // attributes are read as an array under a table-supplied key and converted below.
                Issues = arrayissues.Select(issue => new Issue2
                {
                    RawJsonResponse = JsonHelper.ToStringOrEmpty(issue),
                    Id = HttpRequestExtensions.GetValueOrDefault<string>(issue, "id"),
                    Title = HttpRequestExtensions.GetValueOrDefault<string>(issue, "title"),
                    DisplayId = HttpRequestExtensions.GetValueOrDefault<string>(issue, "display_id"),
                    Description = HttpRequestExtensions.GetValueOrDefault<string>(issue, "description"),
                    LocationDescription = HttpRequestExtensions.GetValueOrDefault<string>(issue, "location_description"),
                    DueDate = HttpRequestExtensions.GetValueOrDefault<string>(issue, "due_date"),
                    Status = HttpRequestExtensions.GetValueOrDefault<string>(issue, "status"),
                    AssignedTo = HttpRequestExtensions.GetValueOrDefault<string>(issue, "assigned_to"),
                    CreatedAt = HttpRequestExtensions.GetValueOrDefault<string>(issue, "created_at"),
                    CreatedBy = HttpRequestExtensions.GetValueOrDefault<string>(issue, "created_by"),
                    UpdatedAt = HttpRequestExtensions.GetValueOrDefault<string>(issue, "updated_at"),
                    UpdatedBy = HttpRequestExtensions.GetValueOrDefault<string>(issue, "updated_by"),
                    AssignedToType = HttpRequestExtensions.GetValueOrDefault<string>(issue, "assigned_to_type"),
                    Answer = HttpRequestExtensions.GetValueOrDefault<string>(HttpRequestExtensions.GetDictionary(issue, "answer"), StringTable2.Get(98555)),
                    Owner = HttpRequestExtensions.GetValueOrDefault<string>(issue, "owner"),
                    RootCauseId = HttpRequestExtensions.GetValueOrDefault<string>(issue, "root_cause_id"),
                    PermittedStatuses = HttpRequestExtensions.GetValueOrDefault<ArrayList>(issue, "permitted_statuses"),
                    LbsLocation = HttpRequestExtensions.GetValueOrDefault<string>(issue, "lbs_location"),
                    IssueSubtypeId = HttpRequestExtensions.GetValueOrDefault<string>(issue, "issue_subtype_id"),
                    IssueTypeId = HttpRequestExtensions.GetValueOrDefault<string>(issue, "issue_type_id"),
                    CustomAttributes = ConvertCustomAttributes(HttpRequestExtensions.GetValueOrDefault<ArrayList>(issue, StringTable2.Get(262310))),
                }).ToList();

            }
        }

        /// <summary>
        /// Expects an array of attribute objects and yields one CustomAttribute2 per element, in
        /// the same order. Only id, title, type and value are read, so AttributeDefinitionId stays
        /// unset on attributes built here.
        /// </summary>
        internal List<CustomAttribute2> ConvertCustomAttributes(ArrayList customAttributes)
        {
            Dictionary<string, object>[] arrayresults = JsonHelper.Deserialize<Dictionary<string, object>[]>(JsonHelper.ToStringOrEmpty(customAttributes)).ToArray();

            List<CustomAttribute2> attrlist = arrayresults.Select(result => new CustomAttribute2
            {
                Id = HttpRequestExtensions.GetValueOrDefault<string>(result, "id"),
                Title = HttpRequestExtensions.GetValueOrDefault<string>(result, "title"),
                Type = HttpRequestExtensions.GetValueOrDefault<string>(result, "type"),
                Value = HttpRequestExtensions.GetValueOrDefault<string>(result, "value")
            }).ToList();

            return attrlist;

        }
    }

    //----------------------------------------------------------Definir Issue
    public sealed class Issue2
    {
        /// <summary>
        /// Text of this single issue entry as produced in PopulateIssues; set per issue there.
        /// </summary>
        public string RawJsonResponse { get; set; }
        public string Id { get; set; }
        public string DisplayId { get; set; }
        public string CreatedAt { get; set; }
        public string UpdatedAt { get; set; }
        public string CreatedBy { get; set; }
        public string UpdatedBy { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string LocationDescription { get; set; }
        public string DueDate { get; set; }
        public string Status { get; set; }
        public string AssignedTo { get; set; }
        public string AssignedToType { get; set; }
        public string Answer { get; set; }
        public string Owner { get; set; }
        public string RootCauseId { get; set; }
        /// <summary>
        /// Kept as the untyped ArrayList read from the entry's "permitted_statuses" value, so
        /// callers must cast its elements themselves.
        /// </summary>
        public ArrayList PermittedStatuses { get; set; }
        public string LbsLocation { get; set; }
        public string IssueSubtypeId { get; set; }
        public string IssueTypeId { get; set; }
        /// <summary>
        /// Not set by PopulateIssues; it keeps the default 0 unless a caller assigns it.
        /// </summary>
        public int TempRowIndes { get; set; }
        public List<CustomAttribute2> CustomAttributes { get; set; }

        /// <summary>
        /// Fields of a spreadsheet import: who answered, the free-text location, category,
        /// priority, start date and the id the issue has in another system.
        /// </summary>
        public string AnsweredBy { get; set; }
        /// <summary>
        /// Like the other import fields here, this is not read from the API JSON by PopulateIssues,
        /// so it stays null after parsing.
        /// </summary>
        public string LocationDetails { get; set; }
        public string CategoryId { get; set; }
        public string CategoryName { get; set; }
        public string Priority { get; set; }
        public string StartDate { get; set; }
        public string ExternalId { get; set; }
    }
                   
    //----------------------------------------------------------Definir Attribute
    public sealed class CustomAttribute2
    {
        /// <summary>
        /// Filled from the "id" key by ConvertCustomAttributes.
        /// </summary>
        public string Id { get; set; }
        /// <summary>Id of the attribute definition the value belongs to.</summary>
        public string AttributeDefinitionId { get; set; }
        public string Title { get; set; }
        public string Type { get; set; }
        public string Value { get; set; }
    }
}
