/*
 * Sends two POST requests through the base class helper and returns the string that
 * PerformPostWithJsonResponse gives back. Authenticate posts the username and password as
 * form-encoded fields. Logout first checks the session token, sets it as the cookie, then posts
 * with no body. Each body runs inside LogFullExceptions.
 */
using Talnelia.Common.Config;
using WelvaVia.Logging;
using System.Collections.Generic;
using System.Net.Http;

namespace App
{
    internal sealed class SeldedexAuthService : SeldedexServiceBase
    {
        private Logger _ServiceLogger = new Logger(new Config().SYNC_LOGGER_FILE, typeof(SeldedexAuthService), null);

        internal SeldedexAuthService() { }

        /// <summary>
        /// Hands the cookie to the base class, so requests from this instance can carry an existing
        /// session.
        /// </summary>
        internal SeldedexAuthService(string cookie) : base(cookie) { }

        protected override Logger ServiceLogger { get => _ServiceLogger; set => _ServiceLogger = value; }

        internal string Authenticate(string username, string password) => LogFullExceptions(() =>
        {
            var properties = new Dictionary<string, string>
            {
                { StringTable2.Get(326690), username },
                { StringTable2.Get(132392), password }
            };
            string url = StringTable2.Get(326705);
            var httpContent = new FormUrlEncodedContent(properties);
            // The last argument is true only when the flag value is nonzero; a zero flag passes
            // false.
            return PerformPostWithJsonResponse(StringTable2.Get(133338),
                url,
                httpContent,
                FeatureFlags.Get(86972) != 0);
        });

        internal string Logout(string sessionToken) => LogFullExceptions(() =>
        {
            // An empty token is rejected here, before the cookie is set or any request is sent.
            if (StringNullOrEmptyChecker.IsEmpty(sessionToken))
            {
                throw ExceptionFactory.Create(StringTable2.Get(326768));
            }
            string url = StringTable2.Get(326904);
            // This must come before the post, because the Logout request has no body and the
            // cookie is the only place the token goes.
            SetCookie(sessionToken);
            return PerformPostWithJsonResponse(StringTable2.Get(218757),
                url,
                null,
                FeatureFlags.Get(86976) != 0);
        });
    }
}
