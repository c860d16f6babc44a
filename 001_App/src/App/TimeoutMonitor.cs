using System.Collections.Generic;
using Talnelia._360Sync.Platform.Extension;

namespace App
{
    /// <summary>
    /// Counts the calls to each endpoint kind that timed out in this process, so a data source can
    /// stop trying an endpoint that keeps timing out.
    /// </summary>
    internal sealed class TimeoutMonitor
    {
        private static readonly TimeoutMonitor Instance = new TimeoutMonitor();
        private readonly Dictionary<IntegrationExtensions.Requirements, int> timeouts = new Dictionary<IntegrationExtensions.Requirements, int>();

        internal static TimeoutMonitor GetInstance()
        {
            return Instance;
        }

        internal int GetEndPointTimeoutCount(IntegrationExtensions.Requirements endPoint)
        {
            lock (timeouts)
            {
                int count;
                return timeouts.TryGetValue(endPoint, out count) ? count : 0;
            }
        }

        internal void AddEndPointTimeout(IntegrationExtensions.Requirements endPoint)
        {
            lock (timeouts)
            {
                timeouts[endPoint] = GetEndPointTimeoutCount(endPoint) + 1;
            }
        }
    }
}
