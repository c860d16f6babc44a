namespace Talnelia._360Sync.Platform
{
    /// <summary>
    /// The platforms the user interface reaches through BridgeListener; a route name starts with
    /// the platform's number.
    /// </summary>
    public enum Bridges
    {
        SharePoint,
        Bluebeam,
        Procore,
        ViewPoint,
        BIM360_Document_Management,
        BIM360,
        Seldedex,
        BIM360Glue,
        Vault,
        CitrixSharefile,
        NewForma,
        Plangrid,
        Egnyte,
        Trimble,
        TrimbleEDC,
        Bim360SmartSheet,
        AzureBlob,
    }
}
