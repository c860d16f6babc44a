using System;

namespace Talnelia.Bim360.Field
{
    /// <summary>
    /// The service's current time.
    /// </summary>
    [Serializable]
    internal sealed class ServerTimestamp
    {
        public string timestamp { get; set; }
    }
}
