using System.Collections.Generic;
using Talnelia.Microsoft.SharePoint;
namespace Talnelia._360Sync.Platform
{
    /// <summary>SharePoint tenant regions, keyed by their number.</summary>
    internal sealed class SharePointTenantRegions
    {
        internal static Dictionary<int, string> GetRegions() => TokenCacheHelper.GetSharePointTenantRegions();
    }
}
