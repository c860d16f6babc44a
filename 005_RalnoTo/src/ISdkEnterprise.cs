using System;
using System.Runtime.InteropServices;

namespace RalnoTo
{
    /// <summary>
    /// The SDK EnterPrise object is the root for a 4Projects API implementation, and can not be created. Retrieve an EnterPrise object using the RetrieveSpecified method. Messages used within the method will carry a token that has been created using the ISDK_Authentication Interface.
    /// </summary>
    [Guid("52EF2202-D64F-468b-BFB7-8CCDCAEEDC80")]
    public interface ISdkEnterprise
    {
        /// <summary>
        /// Returns a pointer to a collection of all EnterPrise entities accessible to the caller.
        /// </summary>
        /// <param name="Token">Optional security token</param>
        /// <remarks>
        /// The Python function 'RetrieveAccessible' is called by the server within the 'RetrieveAccessibleEnterprises' interface (this is a SDK function).
        /// </remarks>
        int RetrieveAccessible(string Token, out ComSdkResult Results);

        /// <summary>
        /// Returns an SDKEnterPriseinfo interface on the EnterPrise entity indicated by EnterPrise_ID
        /// </summary>
        /// <param name="Token">Optional securirty token</param>
        /// <param name="EnterpriseID">ID of the EnterPrise</param>
        /// <returns>The SDKEnterPriseInfo that contains the requested information</returns>
        /// <remarks>
        /// The Python function 'RetrieveSpecified' is called by the server within the 'RetrieveEnterprise' interface (this is a SDK function).
        /// </remarks>
        ComSdkResult RetrieveSpecified(string Token, string EnterpriseID);
    }
}
