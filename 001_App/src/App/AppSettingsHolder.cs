/*
 * Holds one process-wide, mutable list of connection-setting lists, null until assigned.
 */
using System.Collections.Generic;
using Talnelia._360Sync.Platform;
namespace App
{
    internal sealed class AppSettingsHolder
    {
        internal static List<List<IConnectionSettings>> Value;
    }
}
