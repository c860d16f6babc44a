/*
 * Turns a vault version enum into text by formatting its underlying integer value.
 */
using App;
using Talnelia._360Sync.Platform;

public static class VaultVersionExtensions
{
    public static string GetVersionString(this VaultConnectionSettings.VaultVersion version)
    {
        int value = (int)version;
        return NumberFormatter.Format(ref value);
    }
}
