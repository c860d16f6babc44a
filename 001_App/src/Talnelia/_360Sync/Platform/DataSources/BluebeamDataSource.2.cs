using App;
using Talnelia._360Sync.Platform.Extension;

namespace Talnelia._360Sync.Platform.DataSources
{
    /// <summary>Which built-in application a sign-in is made for.</summary>
    public enum KnownClientId
    {
        Desktop
    }

    /// <summary>The signed-in user's invitation: the service host the user's projects are on.</summary>
    public class BluebeamUserInfo
    {
        public BluebeamInvitation invitation { get; set; }
    }

    public class BluebeamInvitation
    {
        public string hostUrl { get; set; }
    }

    public partial class BluebeamDataSource
    {
        /// <summary>The user signed in by Login; null before.</summary>
        public BluebeamUserInfo _userInfo;

        public static BluebeamDataSource FromSettings(BluebeamConnectionSettings settings) => new BluebeamDataSource(settings);

        /// <summary>
        /// Checks the settings and signs in; false with the reason (if any) in error when either
        /// fails. The connection is kept and the user's host noted.
        /// </summary>
        public bool Login(KnownClientId clientId, IIntegration integration, out string error)
        {
            if (!GlobalUtils.ValidateConnectionString(this, IntegrationExtensions.Requirements.Bluebeam, integration, out error))
            {
                return false;
            }
            IntegrationConnection = InitializeIntegrationConnection();
            if (IntegrationConnection == null)
            {
                return false;
            }
            _userInfo = new BluebeamUserInfo { invitation = new BluebeamInvitation { hostUrl = HttpHelper.BaseUrl } };
            return true;
        }

        /// <summary>Forgets the stored refresh token, so the next sign-in starts over.</summary>
        public void ClearTokenCache() => DeleteBluebeamRefreshToken();
    }
}
