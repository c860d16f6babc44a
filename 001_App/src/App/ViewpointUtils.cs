using System;
using System.Configuration;
using RalnoTo;

namespace App
{
    /// <summary>
    /// Signing in to the collaboration service through the SDK.
    /// </summary>
    internal static class ConnectionUtils
    {
        /// <summary>
        /// Points the SDK at the region's address, unless the program's settings name one
        /// (BaseURI), which then stays in force.
        /// </summary>
        internal static void SetBaseAddress(Uri address)
        {
            if (string.IsNullOrEmpty(ConfigurationManager.AppSettings["BaseURI"]))
            {
                SdkUtilities.BaseURI = address;
            }
        }

        internal static string Authenticate(string userName, string password, string secretKey, Guid applicationId) => SdkAuthentication.GetToken(userName, password, secretKey, applicationId);

        /// <summary>
        /// Keeps the session of the token alive.
        /// </summary>
        internal static void Connect(string token) => SdkAuthentication.RenewToken(token);
    }

    /// <summary>
    /// The signed-in user.
    /// </summary>
    internal static class UsersUtils
    {
        internal static RalnoTo.STSService.UserInfo GetCurrentUserInfo(string token) => SdkAuthentication.RetrieveLoggedInProfileInformation(token);
    }

    /// <summary>
    /// Enterprises, sites, projects and document containers read through the SDK.
    /// </summary>
    internal static class EnterpriseUtils
    {
        internal static SdkEnterprise GetEnterprise(string token, Guid id) => new SdkEnterprise(token, id);

        internal static SdkSite GetSite(Guid id, SdkSite.IDType type, string token) => new SdkSite(id, type, token);

        internal static SdkProject GetProject(Guid id, SdkProject.IDType type, string token) => new SdkProject(id, type, token);

        internal static SdkDocumentContainer GetDocumentContainer(Guid id, SdkDocumentContainer.IDType type, string token) => new SdkDocumentContainer(id, type, token);
    }

    /// <summary>
    /// Runs an SDK call and keeps its failure in the result.
    /// </summary>
    internal static class Common
    {
        /// <summary>
        /// An exception becomes a failed result whose message is errorMessage and the exception's
        /// own; a result the call returns is handed back as it is.
        /// </summary>
        internal static SdkResult TryWithErrors(Func<SdkResult> call, string errorMessage)
        {
            try
            {
                return call();
            }
            catch (Exception ex)
            {
                return new SdkResult { Success = false, Message = errorMessage + ": " + ex.Message };
            }
        }
    }
}
