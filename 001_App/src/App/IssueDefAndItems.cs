/*
 * Plain data holders with no logic: a catalog pairs string-keyed property definitions with a list
 * of issues, each issue mapping string keys to dropdown values, and a generic record pairs a
 * source issue with its mapped destination plus tracking fields. No property has an initializer,
 * so every collection starts null and callers must assign or null-check it.
 */
using System.Collections.Generic;

namespace App
{
    internal sealed class IssueCatalog
    {
        public Dictionary<string, PropertyDefinition> IssuesPropertyDefinitions { get; set; }

        public List<IssueMap> IssuesList { get; set; }
    }

    internal sealed class IssueMap
    {
        /// <summary>
        /// Each key maps to one value with optional dropdown choices and range.
        /// </summary>
        public Dictionary<string, DropdownValue> Issue { get; set; }
    }

    internal sealed class DropdownValue
    {
        public string Value { get; set; }

        public Dictionary<string, string> DropdownList { get; set; }

        public int[] DropdownRange { get; set; }
    }

    /// <summary>
    /// This class define all the property definition for each issue type.
    /// </summary>
    internal sealed class PropertyDefinition
    {
        public string Title { get; set; }

        public string Key { get; set; }

        public int Position { get; set; }

        public bool IsEditable { get; set; }

        public bool IsRequired { get; set; }

        public Dictionary<string, string> DropdownsList { get; set; }

        public bool IsDropdownRecordSpecific { get; set; }

        /// <summary>
        /// Held as a string, not a number, so nothing here checks it as an index.
        /// </summary>
        public string DropdownsColumnIndex { get; set; }
    }

    /// <summary>
    /// TSource and TDest are unconstrained, so a value type reads as its zero value until set, not
    /// null.
    /// </summary>
    internal sealed class IssueRecord2<TSource, TDest>
    {
        private string issueName;
        private string issueId;
        private string versionIdentifier;
        /// <summary>
        /// A value type, so it reads as DateTime.MinValue until assigned.
        /// </summary>
        private System.DateTime lastUpdated;
        private string status;
        private TSource sourceIssue;
        private TDest mappedDestIssue;

        public string IssueName {
            get { return issueName; }
            set { issueName = value; }
        }

        public string IssueId {
            get { return issueId; }
            set { issueId = value; }
        }

        public string VersionIdentifier {
            get { return versionIdentifier; }
            set { versionIdentifier = value; }
        }

        public System.DateTime LastUpdated {
            get { return lastUpdated; }
            set { lastUpdated = value; }
        }

        public string Status {
            get { return status; }
            set { status = value; }
        }

        public TSource SourceIssue {
            get { return sourceIssue; }
            set { sourceIssue = value; }
        }

        public TDest MappedDestIssue {
            get { return mappedDestIssue; }
            set { mappedDestIssue = value; }
        }
    }
}
