namespace alleBex.Trimble.UtilitiesVault
{
    /// <summary>
    /// Texts shown to the user when a call to the service fails.
    /// </summary>
    internal static class ClientMessages
    {
        internal const string API_ERROR = "The request to the service failed. Please try again later.";
    }
}
