/*
 * Turns FolderBrowserForm.ProcoreIssues values into display text and defines the JSON model for a
 * cost code assigned to a project. CostCodeAssignment wraps a project id and a nested CostCode2,
 * which Newtonsoft.Json fills from the cost_code object.
 */
using Newtonsoft.Json;
using System;

namespace App
{
    internal static class ProcoreIssueExtensions
    {
        /// <summary>
        /// PunchList and Observation get fixed display names; every other value falls through to the default
        /// branch, which passes the enum name to a helper.
        /// </summary>
        public static string ToDisplayName(this FolderBrowserForm.ProcoreIssues issue)
        {
            switch (issue)
            {
                case FolderBrowserForm.ProcoreIssues.PunchList: return StringTable.Get(228609);
                case FolderBrowserForm.ProcoreIssues.Observation: return StringTable.Get(228632);
                // issue.ToString() gives the member name, or the number as text for an undefined
                // value, so any enum value reaches the helper without throwing.
                default: return SingletonHolder0849.Invoke(issue.ToString(),StringTable.Get(86952));
            }
        }
    }


    internal sealed class CostCodeAssignment
    {
        public CostCodeAssignment()
        {}            

        [JsonProperty("project_id")]
        public long ProjectId { get { return projectId; } set { projectId = value; } }

        [JsonProperty("cost_code")]
        public CostCode2 CostCode { get { return costCode; } set { costCode = value; } }

        private long projectId;

        private CostCode2 costCode;
    }

    internal sealed class CostCode2
    {
        public CostCode2() {}     

        [JsonProperty("code")]
        public string Code { get { return code; } set { code = value; } }

        [JsonProperty("name")]
        public string Name { get { return name; } set { name = value; } }
    
        /// <summary>
        /// Stays null when parent_id is absent or null in the JSON.
        /// </summary>
        [JsonProperty("parent_id")]
        public Nullable<long> ParentId { get { return parentId; } set { parentId = value; } }

        private string code;

        private string name;

        private Nullable<long> parentId;
    }
}
