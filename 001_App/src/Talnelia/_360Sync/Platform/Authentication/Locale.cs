namespace Talnelia._360Sync.Platform.Authentication
{
    /// <summary>
    /// Texts the data sources give as the reason a connection is not attempted.
    /// </summary>
    public static class Locale
    {
        public const string _360syncClientIdRequired = "A client ID is required. ";
        public const string _360syncCredentialsAreInvalidClicktoupdate = "The credentials are invalid. Click to update. ";
    }
}
