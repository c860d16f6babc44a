using Talnelia._360Sync.Util;

namespace App
{
    internal sealed partial class ViewpointDataSource
    {
        /// <summary>
        /// The application ID the service issued for this program, which the client signs in with.
        /// </summary>
        void AppConfigurations(string appId)
        {
            AppId = appId;
        }

        /// <summary>
        /// The password the settings keep for the user the client signs in as.
        /// </summary>
        void SetCredentials(string userName)
        {
            Password = _viewpointConnectionSettings.Password.ToSecureString();
        }

        /// <summary>
        /// The region whose server the client signs in to.
        /// </summary>
        void SelectServerLocation(ViewpointClient.ServerLocation serverLocation)
        {
            ServerLocation = serverLocation;
        }
    }
}
