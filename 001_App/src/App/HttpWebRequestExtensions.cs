/*
 * Writes a connection's authorization data into the headers of an outgoing HttpWebRequest.
 * WriteRequestBody first rejects a connection whose session has no access token. If that session
 * is expired, it runs the connection's fallback-credentials step and throws if that step returns
 * false. Only then does it read the token again and write it as a header value, adding the refresh
 * token only for one auth type and only when includeToken is set.
 */
namespace App
{
    internal static class HttpWebRequestExtensions
    {
        public static void WriteRequestBody(this System.Net.HttpWebRequest request, ConnectionInfo connection, bool includeToken)
        {
            if (StringNullOrEmptyChecker.Invoke(IntegrationBuilder.Extract(AuthSessionAccessTokenReader.Call(ForgeCredentialsTokenReader.Call(ConnectionProxy
                .Call(connection))))))
            {
                throw ExceptionFactory.Invoke(StringTable2.Get(250954));
            }
            // Expiry is checked only after the empty-token check, so the fallback step runs only
            // when a token is present.
            if (ForgeCredentialsTokenReader.Call(ConnectionProxy.Call(connection)).IsExpired())
            {
                InfoFormatLogger.Call(ConnectionInfoLoggerReader.Call(
                    connection), StringTable2.Get(251019), System.Array.Empty<object>());
                if (!Sentinel038.Call(ConnectionInfoFallbackCredentialsFunctionReader.Call(connection)))
                {
                    throw ExceptionFactory.Invoke(StringTable2.Get(251084));
                }
            }
            // The token is read again after the expiry branch, so any session set by the fallback
            // step is the one whose token gets written.
            var value = IntegrationBuilder.Extract(AuthSessionAccessTokenReader.Call(ForgeCredentialsTokenReader.Call(ConnectionProxy
                .Call(connection))));
            FormFieldWriter.Call(HttpWebRequestHeadersReader.Call(
                request), StringTable2.Get(131542), OneValueFormatter.Invoke(
                StringTable2.Get(131569), value));
            // The non-short-circuit & evaluates both sides, but the outcome matches && here
            // because both operands are plain bools.
            if ((int)ForgeCredentialsAuthTypeReader.Call(
                ConnectionProxy.Call(connection))
                == FeatureFlags.Get(66680) & includeToken)
            {
                // A null or empty refresh token is skipped without raising an error.
                if (!StringNullOrEmptyChecker.Invoke(ConnectionRefreshTokenReader.Call(connection)))
                {
                    FormFieldWriter.Call(
                        HttpWebRequestHeadersReader.Call(request),
                        StringTable2.Get(251157),
                        ConnectionRefreshTokenReader.Call(connection));
                }
            }
        }
    }
}
