using System;
using System.Runtime.InteropServices;

namespace RalnoTo
{
    /// <summary>
    /// SdkUser provides access to the User collection held within the 4projects application
    /// </summary>
    [Guid("5CE8FA73-07DA-431e-B23A-63A72CADC023")]
    public interface ISdkUser
    {
        /// <summary>
        /// Returns a pointer to a collection of all user profile entities which currently have access to a specified context.
        /// </summary>
        /// <param name="ContextID">The context for the tags as determined by ContextIDs</param>
        /// <returns>The number of items retrieved in the collection. An exception will be raised on error.</returns>
        int RetrieveInContext(string Token, string ContextID, out ComSdkResult Results);
    }
}
