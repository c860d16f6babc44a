using Talnelia._360Sync.WindowsSync.EndPoints;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Talnelia._360Sync.WindowsSync
{
    public class ConfigFileSyncMapping
    {
        string mappingId;

        /// <summary>
        ///     The unique Id associated with this mapping.  This is used to ensure that there are no mapping conflicts 
        /// </summary>
        public string MappingId
        {
            get { return mappingId; }
            set { mappingId = value; }
        }

        string name;

        /// <summary>
        ///     The friendly name of the mapping
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        bool enabled;

        /// <summary>
        ///     Toggle whether or not this mapping should be processed
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        ConfigFileSyncMappingEndPoint source = new ConfigFileSyncMappingEndPoint();

        /// <summary>
        ///     Information for the source mapping
        /// </summary>
        public ConfigFileSyncMappingEndPoint Source
        {
            get { return source; }
            set { source = value; }
        }

        /// <summary>
        ///     Information for the destination mapping
        /// </summary>
        ConfigFileSyncMappingEndPoint destination= new ConfigFileSyncMappingEndPoint();
        public ConfigFileSyncMappingEndPoint Destination
        {
            get { return destination; }
            set { destination = value; }
        }

        /// <summary>
        /// A one-time backup copies once and keeps no connection to its source afterwards.
        /// </summary>
        public enum SyncTypes
        {
            Sync,
            OneTimeBackup
        }

        public SyncTypes SyncType { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public string SourceConnectionId => Source?.ConnectionId;

        [Newtonsoft.Json.JsonIgnore]
        public string DestinationConnectionId => Destination?.ConnectionId;

        private bool isSyncAllRevisions;

        /// <summary>
        ///     A toggle to specify if we should sync changes from all versions or not
        /// </summary>
        public bool IsSyncAllRevisions
        {
            get { return isSyncAllRevisions; }
            set { isSyncAllRevisions = value; }
        }

        private List<string> includeExtensions = new List<string>();

        /// <summary>
        ///     A list of file extensions that should be contained in the source folder.  This filter will be applied to the start files selected to be synched
        /// </summary>
        public List<string> IncludeExtensions
        {
            get { return includeExtensions; }
            set { includeExtensions = value; }
        }

        private bool ignoreSubfolders;

        /// <summary>
        ///     Toggle that determines if files in subfolders should be included in the sync.  By default this is FALSE and subfolders are always synchronized.
        /// </summary>
        public bool IgnoreSubfolders
        {
            get { return ignoreSubfolders; }
            set { ignoreSubfolders = value; }
        }

        private string secondaryFilesSetting;

        /// <summary>
        ///     This value determines what to do with secondaryfiles.  The options are to include, exclude or skip.
        /// </summary>
        public string SecondaryFilesSetting
        {
            get { return secondaryFilesSetting; }
            set { secondaryFilesSetting = value; }
        }

        private List<FileNameRule> fileNameRules = new List<FileNameRule>();

        /// <summary>
        ///     Optional list of file name rules. Each rule pairs a file type with a filter mode (include or exclude) and match rules.
        /// </summary>
        public List<FileNameRule> FileNameRules
        {
            get { return fileNameRules; }
            set { fileNameRules = value; }
        }

        private string fileNameFilterLogic;

        /// <summary>
        ///     Whether the file name filter rules are joined with AND or OR. Defaults to AND when null or empty.
        /// </summary>
        public string FileNameFilterLogic
        {
            get { return fileNameFilterLogic; }
            set { fileNameFilterLogic = value; }
        }

        private bool? fileNameFilterCaseSensitive;

        /// <summary>
        ///     When null or true, file name matching is case-sensitive. When false, both the file name and the values being compared are lower-cased before matching.
        ///     Defaults to true when null.
        /// </summary>
        public bool? FileNameFilterCaseSensitive
        {
            get { return fileNameFilterCaseSensitive; }
            set { fileNameFilterCaseSensitive = value; }
        }

        public bool IsFileExtensionIncludedInSync(string fileName)
        {
            if (IncludeExtensions.Count != 0)
                return IncludeExtensions.Any(c => Path.GetExtension(fileName).Equals("." + c));
            else
                return true;
        }

        /// <summary>
        ///     Determines whether a file name passes the per-type file name rules. Returns true when the file should be synced.
        /// </summary>
        public bool IsFileNameIncludedInSync(string fileName)
        {
            return this.GetFileNameSkipReason(fileName) == null;
        }

        /// <summary>
        ///     Returns null when the file name passes the per-type file name rules; otherwise a human-readable reason for skipping.
        /// </summary>
        public string GetFileNameSkipReason(string fileName)
        {
            if (this.FileNameRules == null || this.FileNameRules.Count == 0)
                return null;

            bool caseSensitive = (this.FileNameFilterCaseSensitive ?? true);
            string baseName = Path.GetFileNameWithoutExtension(fileName);
            string processedName = caseSensitive ? baseName : baseName.ToLower();

            bool useAnd = this.FileNameFilterLogic != "OR";
            if (useAnd)
            {
                var exclude = this.FileNameRules.FirstOrDefault(r =>
                {
                    if (r == null || r.Mode == null)
                        throw new ArgumentException("FileNameRules contains a null rule or a rule with a null Mode.");
                    string op = r.Operator ?? "";
                    string[] parts = caseSensitive ? r.Value.Split(',') : r.Value.ToLower().Split(',');
                    bool matches =
                        op == "ExactMatch" ? parts.Any(p => processedName == p) :
                        op == "Contains" ? parts.Any(p => processedName.Contains(p)) :
                        op == "StartsWith" ? parts.Any(p => processedName.StartsWith(p)) :
                        op == "EndsWith" ? parts.Any(p => processedName.EndsWith(p)) :
                        false;
                    return r.Mode == "Exclude" ? matches : !matches;
                });
                if (exclude == null)
                    return null;
                string modeMarker = exclude.Mode == "Exclude" ? " [exclude]" : "";
                return "Skipped by file name rules [AND]: " + exclude.Mode + " " + exclude.Operator + " " + exclude.Value + modeMarker;
            }
            else
            {
                bool anyRulePasses = this.FileNameRules.Any(r =>
                {
                    if (r == null || r.Mode == null)
                        throw new ArgumentException("FileNameRules contains a null rule or a rule with a null Mode.");
                    string op = r.Operator ?? "";
                    string[] parts = caseSensitive ? r.Value.Split(',') : r.Value.ToLower().Split(',');
                    bool matches =
                        op == "ExactMatch" ? parts.Any(p => processedName == p) :
                        op == "Contains" ? parts.Any(p => processedName.Contains(p)) :
                        op == "StartsWith" ? parts.Any(p => processedName.StartsWith(p)) :
                        op == "EndsWith" ? parts.Any(p => processedName.EndsWith(p)) :
                        false;
                    return r.Mode == "Exclude" ? !matches : matches;
                });
                if (anyRulePasses)
                    return null;
                string joined = string.Join(", ", this.FileNameRules.Select(r =>
                {
                    string excludeMarker = r.Mode == "Exclude" ? " [exclude]" : "";
                    return r.Mode + " " + r.Operator + " " + r.Value + excludeMarker;
                }));
                return "Skipped by file name rules [OR]: " + joined;
            }
        }
    }
}
