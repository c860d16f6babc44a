namespace Talnelia._360Sync.Controls
{
    /// <summary>
    /// Defaults of new connection settings. Their values are not in the first commit, so each
    /// reads as empty: 0 (the first member of each location enum, no timeout, no log upload) or "".
    /// </summary>
    internal static class BimConstants
    {
        internal const int DefaultWSTimeout = 0;
        internal const int DefaultBimGlueLocation = 0;
        internal const int DefaultBimFieldLocation = 0;
        internal const int DefaultForgeLocation = 0;
        internal const int DefaultViewpointLocation = 0;
        internal const int DefaultUploadLogsValue = 0;
        internal const string ProSeriesSPLookupQuery = "";
    }
}
