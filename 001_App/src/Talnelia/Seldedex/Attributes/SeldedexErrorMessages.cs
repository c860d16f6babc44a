namespace Talnelia.Seldedex.Attributes
{
    using System.Collections.Generic;

    /// <summary>
    /// Messages for the failures the clients report, looked up by their key.
    /// </summary>
    public static class SeldedexErrorMessages
    {
        public const string UnableToParseRootFolderList = "UnableToParseRootFolderList";

        private static readonly Dictionary<string, string> Messages = new Dictionary<string, string>
        {
            { UnableToParseRootFolderList, "Unable to read the folder list of the workspace." }
        };

        /// <summary>
        /// An unknown key is returned as it is.
        /// </summary>
        public static string GetErrorMessage(string key) => Messages.TryGetValue(key, out var message) ? message : key;
    }
}
