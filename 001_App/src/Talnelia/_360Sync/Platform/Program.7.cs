/*
 * Runs an endless background check of connectors and keeps per-user, per-application refresh
 * tokens in a JSON file. VerifyConnectors reloads settings on each pass and copies the connection
 * groups. It then has SetIsValidConnectionFlag collect error messages, and emails a report only
 * when there are any. UserConnectionData reads the whole file through GetCurrent before a lookup
 * or save. It then finds the entry by user and application and rewrites the whole object to the
 * file. ApplicationRefreshToken is the record stored for each pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelvaVia.Logging;
using Newtonsoft.Json;
using Talnelia._360Sync.WindowsSync.Extension;
using Talnelia._360Sync.Platform.Extension;
using App;

namespace Talnelia._360Sync.Platform
{
    public static partial class Program
    {
        #region "Class Methods"
        private static async Task VerifyConnectors(ConnectorsToVerify connectors)
        {
            // Only the first pass waits 30 seconds. After that, every pass, whether it failed or
            // not, is followed by a five-minute wait, and the loop never exits.
            await Task.Delay(TimeSpan.FromSeconds(30));
            while (true)
            {
                try
                {
                #region "Refresh Windows Sync Area"
                LogMessage("Verifying connectors.");
                // Settings are reloaded on every pass, so a changed settings source takes effect
                // without a restart.
                Settings = ApplicationSettings.Load();

                // The List constructor copies only the outer list, so the check works on a
                // snapshot of the groups while the inner lists stay shared with AppSettingsHolder.
                List<List<IConnectionSettings>> connectionSettings = new List<List<IConnectionSettings>>(AppSettingsHolder.Value);
                List<string> errorMessageList = new List<string>();
                // The returned list replaces the empty one, so the count below is whatever
                // SetIsValidConnectionFlag hands back.
                errorMessageList = SetIsValidConnectionFlag(connectors, errorMessageList, connectionSettings);
                if (errorMessageList.Count > 0)
                {
                    SendEmailReport(errorMessageList);
                }
                LogMessage(string.Format("Connector verification finished with {0} error(s).", errorMessageList.Count));
                #endregion
                }
                catch (Exception ex)
                {
                    // The exception is only logged, so one failing pass does not stop later
                    // passes.
                    LogMessage(string.Format("Connector verification failed: {0}", ex));
                }
                await Task.Delay(TimeSpan.FromMinutes(5));
            }
        }
        #endregion
    }

    #region "Objects"
    public class UserConnectionData
    {
        #region "Properties"
        private List<ApplicationRefreshToken> m_applicationRefreshTokens;

        /// <summary>
        /// Being static and private, this path is not written into the file by
        /// JsonConvert.SerializeObject(this).
        /// </summary>
        private static string m_connectionLocation
        {
            get
            {
                return $@"{Program.FallbackIdentifier}\Connections.dat";
            }
        }
        public List<ApplicationRefreshToken> ApplicationRefreshTokens { get => m_applicationRefreshTokens; set => m_applicationRefreshTokens = value; }
        #endregion
        #region "Methods"
        internal string GetRefreshToken(string userId, string applicationId)
        {
            // Reloads from disk first, so the lookup sees tokens saved by any other instance.
            this.ApplicationRefreshTokens = GetCurrent().ApplicationRefreshTokens;
            ApplicationRefreshToken applicationRefreshToken = GetApplicationRefreshTokenForUser(userId, applicationId);
            if (applicationRefreshToken == null)
                return null;
            // A stored null token is passed on as an empty string rather than null.
            return Program.BuildConnectionUrl(applicationRefreshToken.RefreshToken ?? "", false, false);
        }
        internal void SaveRefreshToken(string userId, string applicationId, string refreshToken)
        {
            // After reloading, this either updates the matching entry or appends a new one, so
            // each user and application pair keeps a single entry before the whole object is
            // rewritten.
            this.ApplicationRefreshTokens = GetCurrent().ApplicationRefreshTokens;
            ApplicationRefreshToken applicationRefreshToken = GetApplicationRefreshTokenForUser(userId, applicationId);
            if (applicationRefreshToken == null)
            {
                applicationRefreshToken = new ApplicationRefreshToken();
                applicationRefreshToken.UserId = userId;
                applicationRefreshToken.ApplicationId = applicationId;
                this.ApplicationRefreshTokens.Add(applicationRefreshToken);
            }
            applicationRefreshToken.RefreshToken = Program.BuildConnectionUrl(refreshToken, true, false);
            Save();
        }
        internal void RemoveRefreshToken(string userId, string applicationId)
        {
            // Works on the tokens this instance already holds, with no reload, and rewrites the
            // file even when nothing matched.
            ApplicationRefreshToken applicationRefreshToken = GetApplicationRefreshTokenForUser(userId, applicationId);
            if (applicationRefreshToken != null)
                this.ApplicationRefreshTokens.Remove(applicationRefreshToken);
            Save();
        }
        private ApplicationRefreshToken GetApplicationRefreshTokenForUser(string userId, string applicationId)
        {
            // Both ids compare case-insensitively under the current culture, so "Alice" with
            // "APP1" matches a stored "ALICE" with "app1". The first match is returned.
            return this.ApplicationRefreshTokens.FirstOrDefault(f => string.Equals(f.UserId, userId, StringComparison.CurrentCultureIgnoreCase) && string.Equals(f.ApplicationId, applicationId, StringComparison.CurrentCultureIgnoreCase));
        }
        private void Save()
        {
            System.IO.File.WriteAllText(m_connectionLocation, JsonConvert.SerializeObject(this));
        }
        internal static UserConnectionData GetCurrent()
        {
            // ReadAllText throws if the file does not exist. A file holding JSON null yields a
            // fresh instance instead of null.
            var userConnectionData = JsonConvert.DeserializeObject<UserConnectionData>(System.IO.File.ReadAllText(m_connectionLocation)) ?? new UserConnectionData();
            var applicationRefreshTokens = userConnectionData.ApplicationRefreshTokens;
            // A missing list becomes an empty one, so callers can search and Add without null
            // checks.
            if (applicationRefreshTokens == null)
                applicationRefreshTokens = new List<ApplicationRefreshToken>();
            userConnectionData.ApplicationRefreshTokens = applicationRefreshTokens;
            return userConnectionData;
        }
        #endregion
    }
    public class ApplicationRefreshToken
    {
        #region "Properties"
        private string m_userId;
        private string m_applicationId;
        private string m_refreshToken;
        public string UserId { get => m_userId; set => m_userId = value; }
        public string ApplicationId { get => m_applicationId; set => m_applicationId = value; }
        public string RefreshToken { get => m_refreshToken; set => m_refreshToken = value; }
        #endregion
    }
    #endregion
}
