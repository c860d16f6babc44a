namespace App
{
    /// <summary>
    /// Host and paths of the Forge services the sheet and cost clients call. The host is set from
    /// the program's settings; each path is formatted with the ids of the call.
    /// </summary>
    internal static class ForgeEndpoints
    {
        internal static string BaseUrl { get; set; } = "";

        internal const string VersionSets = "construction/sheets/v1/projects/{0}/version-sets";
        internal const string Sheets = "construction/sheets/v1/projects/{0}/sheets";
        internal const string Collections = "construction/sheets/v1/projects/{0}/collections";
        internal const string SheetSearch = "construction/sheets/v1/projects/{0}/sheets:batch-get";
        internal const string FolderContents = "data/v1/projects/{0}/folders/{1}/search";
        internal const string ItemContent = "data/v1/projects/{0}/items/{1}";
        internal const string Budgets = "cost/v1/containers/{0}/budgets";
        internal const string Contracts = "cost/v1/containers/{0}/contracts";
        internal const string CostItems = "cost/v1/containers/{0}/cost-items";
        internal const string Payments = "cost/v1/containers/{0}/payments";
        internal const string Attachments = "cost/v1/containers/{0}/attachments";
        internal const string Templates = "cost/v1/containers/{0}/templates";
        internal const string SignedUpload = "oss/v2/buckets/{0}/objects/{1}/signeds3upload";
        internal const string SignedDownload = "oss/v2/buckets/{0}/objects/{1}/signeds3download";

        internal static string Url(string path, params object[] ids)
        {
            return BaseUrl + string.Format(path, ids);
        }
    }
}
