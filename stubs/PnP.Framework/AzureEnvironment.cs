// Stand-in for PnP.Framework.AzureEnvironment (PnP.Framework package, not served here): the cloud a
// SharePoint tenant lives in. The values are those of the library, because the program lists them all
// by number (TokenCacheHelper.GetSharePointTenantRegions).
namespace PnP.Framework
{
    public enum AzureEnvironment
    {
        Production = 0,
        PPE = 1,
        China = 2,
        Germany = 3,
        USGovernment = 4,
        USGovernmentHigh = 5,
        USGovernmentDoD = 6,
        Custom = 100
    }
}
