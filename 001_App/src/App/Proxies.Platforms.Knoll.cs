namespace App
{
    /// <summary>The integration a bridge validates a data source against.</summary>
    internal sealed partial class Knoll
    {
        internal static Talnelia._360Sync.Platform.Extension.IIntegration Create() => new Talnelia._360Sync.WindowsSync.FileSync();
    }
}
