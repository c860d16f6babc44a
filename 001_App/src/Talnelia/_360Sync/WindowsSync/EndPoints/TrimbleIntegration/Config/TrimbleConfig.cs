/*
 * Turns a link's '|'-separated "key~value" settings into typed properties in the constructor, next
 * to the project, folder and source flag given directly. The string is split into pieces, mapped
 * into a dictionary, and each known key is converted; RFI filter keys are read only for a source
 * link. The file-size limit is then set for every instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using App;


namespace Talnelia._360Sync.WindowsSync.EndPoints.TrimbleIntegration.Config
{
    /// <summary>
    /// Settings for one sync link, read from a '|'-separated list of "key~value" pairs such as
    /// "ServiceType~ProjectSightRFI|MergeAttachments~true".
    /// </summary>
    public class TrimbleConfig
    {
        private string projectId;
        private string folderId;
        private bool isSource;
        private long? unsupportedFileSize;
        private bool mergeAttachments;
        /// <summary>
        /// Null when the key is absent or the link is not a source, like the assignee list and the
        /// date.
        /// </summary>
        private List<string> rfiFilterStatuses;
        private List<string> rfiFilterAssignees;
        private bool rfiFilterResponsesOnly;
        private DateTime? rfiFilterUpdatedAfter;

        public TrimbleConfig(string additionalData, string projectId, string folderId, bool isSource)
        {
            ProjectId = projectId;
            FolderId = folderId;
            IsSource = isSource;

            // A null settings string yields no pairs, so ServiceType keeps its default enum value
            // rather than ProjectSightRFI.
            var runParams = additionalData != null ? additionalData.Split(new[] { '|' }).ToList() : new List<string>();

            // Split yields at least one piece for any non-null string, so only null skips this; an
            // empty string leaves no pairs and ServiceType becomes ProjectSightRFI.
            if (runParams.Count() > 0)
            {
                // Removes blanks from trailing or doubled pipes, which have no '~' and would fail
                // the indexing below.
                runParams.RemoveAll(string.IsNullOrEmpty);

                // Text before the first '~' is the key and the next segment the value, so "A~b~c"
                // gives A=b; a piece without '~' throws IndexOutOfRangeException, and a repeated
                // key makes ToDictionary throw.
                var paramsDictionary = runParams.SelectMany(str => new Dictionary<string, string> { { str.Split(new[] { '~' })[0], str.Split(new[] { '~' })[1] } }).ToDictionary(pair => pair.Key, pair => pair.Value);

                if (paramsDictionary.Keys.Contains(Constants.ServiceType))
                {
                    // Case-sensitive; an unknown name throws ArgumentException.
                    ServiceType = (ServiceTypes.ServiceType)Enum.Parse(typeof(ServiceTypes.ServiceType), paramsDictionary[Constants.ServiceType]);
                }
                else
                {
                    ServiceType = ServiceTypes.ServiceType.ProjectSightRFI;
                }

                if (paramsDictionary.Keys.Contains(Constants.MergeAttachments))
                {
                    // Accepts only "true" or "false" in any case; other text throws
                    // FormatException.
                    MergeAttachments = Convert.ToBoolean(paramsDictionary[Constants.MergeAttachments]);
                }

                if (isSource)
                {
                    if (paramsDictionary.Keys.Contains(Constants.RfiFilterStatuses))
                    {
                        // "Open, Closed" gives ["Open", "Closed"]; "A,,B" keeps an empty entry.
                        RfiFilterStatuses = paramsDictionary[Constants.RfiFilterStatuses].Split(new[] { ',' }).Select(p => p.Trim()).ToList();
                    }

                    if (paramsDictionary.Keys.Contains(Constants.RfiFilterAssignees))
                    {
                        RfiFilterAssignees = paramsDictionary[Constants.RfiFilterAssignees].Split(new[] { ',' }).Select(p => p.Trim()).ToList();
                    }

                    if (paramsDictionary.Keys.Contains(Constants.RfiFilterResponsesOnly))
                    {
                        // Any other value, such as "yes", leaves the flag false without error.
                        RfiFilterResponsesOnly = paramsDictionary[Constants.RfiFilterResponsesOnly].Equals("true", StringComparison.OrdinalIgnoreCase);
                    }

                    if (paramsDictionary.Keys.Contains(Constants.RfiFilterUpdatedAfter))
                    {
                        var rfiFilterUpdatedAfterDate = new DateTime();
                        // Parsed with current-culture formats; a failed parse leaves the property
                        // null.
                        if (DateTime.TryParse(paramsDictionary[Constants.RfiFilterUpdatedAfter], null, DateTimeStyles.None, out rfiFilterUpdatedAfterDate))
                        {
                            RfiFilterUpdatedAfter = rfiFilterUpdatedAfterDate;
                        }
                    }
                }

            }

            SetDefaultRfisRelatedFilters(ServiceType);
        }

        public ServiceTypes.ServiceType ServiceType { get; set; }
        public string ProjectId { get => projectId; private set => projectId = value; }
        internal string FolderId { get => folderId; set => folderId = value; }
        internal bool IsSource { get => isSource; set => isSource = value; }
        public long? UnsupportedFileSize { get => unsupportedFileSize; private set => unsupportedFileSize = value; }
        public bool MergeAttachments { get => mergeAttachments; private set => mergeAttachments = value; }
        internal List<string> RfiFilterStatuses { get => rfiFilterStatuses; set => rfiFilterStatuses = value; }
        internal List<string> RfiFilterAssignees { get => rfiFilterAssignees; set => rfiFilterAssignees = value; }
        internal bool RfiFilterResponsesOnly { get => rfiFilterResponsesOnly; set => rfiFilterResponsesOnly = value; }
        internal DateTime? RfiFilterUpdatedAfter { get => rfiFilterUpdatedAfter; set => rfiFilterUpdatedAfter = value; }

        private void SetDefaultRfisRelatedFilters(ServiceTypes.ServiceType serviceType)
        {
            // 30 * 1000 * 1000 = 30,000,000, set on each construction; this is the only assignment
            // of UnsupportedFileSize in the class.
            UnsupportedFileSize = 30 * 1000 * 1000;
        }
    }
}
