/*
 * Base for API client classes built on a shared ApiClient2 context. It exposes the context's
 * logger, auth service and token, current company and current project to subclasses, and offers
 * helpers for logging errors and turning responses into exceptions.
 */
using System;
using System.Net.Http;
using WelvaVia.Logging;

namespace App
{
    public abstract class ApiClientBase4
    {
        protected readonly ApiClient3 serializer;
        protected readonly ApiClient2 context;
        protected readonly bool isValidated;
        /// <summary>
        /// The serializer and the validation flag are read once here, while Transport, Endpoints,
        /// Cache and Options read from the context again on every access.
        /// </summary>
        protected ApiClientBase4(ApiClient2 apiClient)
        {
            context = apiClient;
            serializer = ApiClient2ApiClientReader.Invoke(apiClient);
            isValidated = ApiClient2UseSandboxReader.Invoke(apiClient);
        }
        protected Logger Log => ApiClient2.logger;
        protected ApiCredentials Transport => ClientTokenReader.Invoke(ApiClient2AuthServiceReader.Invoke(context));
        protected AppGroup Endpoints => ApiClient2CurrentCompanyReader.Invoke(context);
        protected Project2 Cache => ApiClient2CurrentProjectReader.Invoke(context);
        protected OAuthClient Options => ApiClient2AuthServiceReader.Invoke(context);
        protected void LogError(string message, Exception exception)
        {
            // Joins the message and the JSON form of the exception with two table strings into one
            // log entry.
            InfoLogger.Invoke(
                Log,
                FourStringConcatenator.Create(
                    StringTable2.Get(228664),
                    message,
                    StringTable2.Get(228713),
                    JsonSerializer3.Create(exception)));
        }
        /// <summary>
        /// Never returns normally. A status code equal to the flag value throws the exception built
        /// from the response, and any other status throws a generic exception that names the
        /// operation.
        /// </summary>
        protected void EnsureSuccess(HttpResponseMessage response, string operation)
        {
            if ((int)HttpResponseStatusCodeReader.Invoke(response) == FeatureFlags.Get(63324))
            {
                throw ApiExceptionFactory.Create(response);
            }
            throw ExceptionFactory.Create(
                SingletonHolder0849.Create(
                    StringTable2.Get(228744),
                    operation));
        }
    }
}
