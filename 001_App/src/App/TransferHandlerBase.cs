using Microsoft.SharePoint.Client;
using System;
using System.Net.Http;

namespace App
{
    internal abstract class TransferHandlerBase
    {
        protected readonly ApiResponseHandler settingsWrapper;
        protected readonly ProjectSightClient context;

        protected TransferHandlerBase(ProjectSightClient transferContext)
        {
            context = transferContext;
            // The wrapper is captured once at construction from the same context the properties
            // below read on each access.
            settingsWrapper = ProjectSightClientApiClientReader.Call(transferContext);
        }

        protected WelvaVia.Logging.Logger Log => ProjectSightClient.logger;
        protected OAuthToken Settings => ProjectSightClientApiClientReader.Call(context).Cache;
        protected OAuthTokenClient Options => AuthServiceReader.Call(context);
        protected bool IsEnabled => ProjectSightClientIsProjectSightConnectionReader.Call(context);

        /// <summary>
        /// The exception is serialized into the message so its details reach the log as text.
        /// </summary>
        protected void LogError(string message, Exception exception)
            => InfoLogger.Call(Log, FourStringConcatenator.Invoke(StringTable.Get(302059), message, StringTable.Get(228713), JsonSerializer3.Invoke(exception)));

        /// <summary>
        /// This method never returns normally: one status code gets an exception built from the
        /// response, every other status gets a generic one carrying the description.
        /// </summary>
        protected void ThrowIfUnsuccessful(HttpResponseMessage response, string description)
        {
            if ((int)HttpResponseStatusCodeReader.Call(response) == ConstantTable.Get(76120))
                throw ApiExceptionFactory.Invoke(response);

            throw ExceptionFactory.Invoke(SingletonHolder0849.Invoke(StringTable.Get(302108), description));
        }
    }
}
