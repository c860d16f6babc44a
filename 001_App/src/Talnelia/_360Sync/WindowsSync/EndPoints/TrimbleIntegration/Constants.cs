namespace Talnelia._360Sync.WindowsSync.EndPoints.TrimbleIntegration
{
    /// <summary>
    /// Keys of the "key~value" pairs in a link's additional data (see TrimbleConfig).
    /// </summary>
    internal static class Constants
    {
        internal const string ServiceType = "ServiceType";
        internal const string MergeAttachments = "MergeAttachments";
        internal const string RfiFilterStatuses = "RfiFilterStatuses";
        internal const string RfiFilterAssignees = "RfiFilterAssignees";
        internal const string RfiFilterResponsesOnly = "RfiFilterResponsesOnly";
        internal const string RfiFilterUpdatedAfter = "RfiFilterUpdatedAfter";
    }
}
