/*
 * Declares fields for this part of a partial class: a string-keyed connection table, a stopwatch
 * and one settings value.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Talnelia._360Sync.Platform
{
    public partial class BridgeListener
    {
        private readonly Dictionary<string, BridgeConnection> connections;
        private Stopwatch requestTimer;
        /// <summary>
        /// Static, so every instance shares one value, and it starts as null.
        /// </summary>
        private static ApplicationSettings applicationSettings = null;
    }
}
