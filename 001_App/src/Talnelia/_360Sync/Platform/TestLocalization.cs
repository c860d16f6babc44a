namespace Talnelia._360Sync.Platform
{
    /// <summary>
    /// Texts the start shows when the licence server cannot be reached or refuses the login.
    /// </summary>
    internal static class TestLocalization
    {
        internal static class DisplayMsg
        {
            internal const string ErrorCantConnect = "The licence server could not be reached.";
            internal const string ErrorCantLogin = "The licence server refused the login.";
        }
    }
}
