using System;
using System.Runtime.InteropServices;

namespace RalnoTo
{
    /// <summary>
    /// SDKStatus implements a base SDK Object for representing the Status collection as they exist within the 4Projects application. 
    /// </summary>
    /// <remarks>
    /// SDKStatus provides access to the Status collection held within the 4projects application, and can not be created.
    /// Retrieve a Status object using the RetrieveInContext method.
    /// <item><term>CONTEXTIDs</term>
    ///<description>Current valid ContextIDs are 'SysStatusPerso' or 'SysStatusOrg.'</description>
    /// </item>
    ///</remarks>
    [Guid("5611E41B-42AA-462e-82F6-FB081186DEF3")]
    public interface ISdkStatus
    {
        /// <summary>
        /// Returns a pointer to a collection of all status entities defined within the specified context.
        /// </summary>
        /// <param name="Token">Optional security token</param>
        /// <param name="ContextID">The context for the tags as determined by ContextIDs</param>
        /// <returns>The number of items retrieved in the collection. An exception will be raised on error.</returns>
        int RetrieveInContext(string Token, string ContextID, out ComSdkResult Results);
    }
}
