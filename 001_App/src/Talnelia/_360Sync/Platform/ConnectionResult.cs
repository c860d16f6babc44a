namespace Talnelia._360Sync.Platform
{
    /// <summary>
    /// The empty result a bridge returns when it can't connect to run a request.
    /// </summary>
    public class ConnectionResult<T>
    {
    }
}

namespace ConnectionResult.Enums
{
    /// <summary>
    /// Why a connection was refused.
    /// </summary>
    public enum ErrorCodes
    {
        InvalidCredentials,
    }
}
