using System;
using System.Runtime.InteropServices;

namespace RalnoTo
{
    /// <summary>
    /// SdkKeyword provides access to the Keyword collection held within the 4projects application
    /// </summary>
    [Guid("FC3DC146-97EC-417b-A2A0-1C14E0E572C6")]
    public interface ISdkKeyword
    {  
        /// <summary>
        /// Returns a pointer to a collection of all keyword entities defined within the specified context (Currently valid ContextIDs are 'SysKeywordsPerso','SysKeywordsProject' and 'SysKeywordsOrg'.
        /// </summary>
        /// <param name="Token">The token. Can be null or ""</param>
        /// <param name="ContextID">The context for the tags as determined by ContextIDs.</param>
        /// <param name="Results">The collection of results</param>
        /// <returns>The number of items retrieved in the collection. An exception will be raised on error.</returns>
        int RetrieveInContext(string Token, string ContextID, out ComSdkResult Results);
    }
}
