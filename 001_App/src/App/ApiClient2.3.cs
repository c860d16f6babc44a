using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace App
{
    public sealed partial class ApiClient2
    {
        /// <summary>
        /// Lists all projects for the current company; any failure is logged with the serialized
        /// exception and then rethrown unchanged.
        /// </summary>
        public IEnumerable<Project2> GetAllResources()
        {
            TimeSpan? timeout = default;
            try
            {
                ApiCredentials credentials = ClientTokenReader.Call(ApiClient2AuthServiceReader.Invoke(this));
                long? companyId = AppGroupIdReader.Call(ApiClient2CurrentCompanyReader.Invoke(this));
                bool settingEnabled = ApiClient2UseSandboxReader.Invoke(this);
                int flag = FeatureFlags.Get(63468);
                // The timeout is reset before the client is created so the client receives the
                // value set here rather than the default.
                TimeSpanResetter.ResetTimeout(ref timeout);
                HttpClient client = ApiGateway.CreateClient(logger, credentials, companyId, settingEnabled, flag != 0, timeout);

                ApiClient3 requestClient = ApiClient2ApiClientReader.Invoke(this);
                string method = StringTable2.Get(218757);
                string url = ApiConstants.ProjectEndpoints.ProjectListUrl;

                Dictionary<string, string> headers = StringMapFactory.Invoke();
                DictionaryWriter2.Call(headers, StringTable2.Get(229298), StringTable2.Get(101165));
                // The company id is read again and passed by ref to the header formatter, so any
                // change it makes does not touch companyId above.
                long headerValue = AppGroupIdReader.Call(ApiClient2CurrentCompanyReader.Invoke(this));
                DictionaryWriter2.Call(headers, StringTable2.Get(229030), ExpiryWrapper.Invoke(ref headerValue));

                return requestClient.SendRequest<Project2[]>(
                    client,
                    method,
                    url,
                    headers,
                    null,
                    null,
                    HttpResponseMessageActionHolder.Value);
            }
            catch (Exception e)
            {
                InfoLogger.Call(
                    logger,
                    InstanceHolder1332.Format(
                        StringTable2.Get(227142),
                        StringTable2.Get(229335),
                        JsonSerializer3.Invoke(e)));

                throw;
            }
        }

        /// <summary>
        /// Reads one project's settings by id; the company id is sent as a header, and failures are
        /// logged and rethrown.
        /// </summary>
        public Project2 GetResource(
            long resourceId)
        {
            long companyId;
            TimeSpan? timeout = default;
            try
            {
                companyId = AppGroupIdReader.Call(ApiClient2CurrentCompanyReader.Invoke(this));

                ApiCredentials credentials = ClientTokenReader.Call(ApiClient2AuthServiceReader.Invoke(this));
                bool settingEnabled = ApiClient2UseSandboxReader.Invoke(this);
                int flag = FeatureFlags.Get(63472);
                TimeSpanResetter.ResetTimeout(ref timeout);
                HttpClient client = ApiGateway.CreateClient(logger, credentials, companyId, settingEnabled, flag != 0, timeout);

                ApiClient3 requestClient = ApiClient2ApiClientReader.Invoke(this);
                string method = StringTable2.Get(218757);
                string url = OneValueFormatter.Invoke(ApiConstants.ProjectEndpoints.ProjectSettingsUrl, resourceId);

                Dictionary<string, string> headers = StringMapFactory.Invoke();
                // companyId is passed by ref, so it must be assigned before this point, which the
                // assignment at the top of the try ensures.
                DictionaryWriter2.Call(headers, StringTable2.Get(229030), ExpiryWrapper.Invoke(ref companyId));

                return requestClient.SendRequest<Project2>(
                    client,
                    method,
                    url,
                    headers,
                    null,
                    null,
                    HttpResponseMessageActionHolder.Value);
            }
            catch (Exception e)
            {
                InfoLogger.Call(
                    logger,
                    InstanceHolder1332.Format(
                        StringTable2.Get(227142),
                        StringTable2.Get(230111),
                        JsonSerializer3.Invoke(e)));

                throw;
            }
        }

        /// <summary>
        /// Fetches the submittal stream for a resource through the shared executor; the two options
        /// are passed through as given and failures are logged and rethrown.
        /// </summary>
        public FolderItem FetchStream(
            long resourceId,
            bool firstOption = false,
            bool secondOption = false)
        {
            try
            {
                return Executor.SendRequest(
                    ApiConstants.SubmittalEndpoints.SubmittalsUrl,
                    firstOption,
                    secondOption,
                    HttpHelpers.AddTimestamp(
                        resourceId,
                        ValueHolder.Value));
            }
            catch (Exception e)
            {
                InfoLogger.Call(
                    logger,
                    InstanceHolder1332.Format(
                        StringTable2.Get(227142),
                        StringTable2.Get(230140),
                        JsonSerializer3.Invoke(e)));

                throw;
            }
        }

        /// <summary>
        /// Returns an existing project matching the host suffix, or creates one from a template or
        /// source project after checking the account limit.
        /// </summary>
        public Project2 SearchResources(
            string hostSuffix,
            List<string> allowedHosts,
            string templateId = null,
            string sourceProject = null)
        {
            TimeSpan? timeout = default;
            AllowlistFilter filter = new AllowlistFilter();
            filter.AllowedHosts = allowedHosts;
            filter.HostSuffix = hostSuffix;

            ApiCredentials credentials = ClientTokenReader.Call(ApiClient2AuthServiceReader.Invoke(this));
            long? clientCompanyId = AppGroupIdReader.Call(ApiClient2CurrentCompanyReader.Invoke(this));
            bool settingEnabled = ApiClient2UseSandboxReader.Invoke(this);
            int flag = FeatureFlags.Get(63476);
            TimeSpanResetter.ResetTimeout(ref timeout);
            HttpClient client = ApiGateway.CreateClient(logger, credentials, clientCompanyId, settingEnabled, flag != 0, timeout);

            // Calls GetAllResources, which builds its own client and logs and rethrows on failure;
            // that failure happens before the try below, so it is not wrapped with the host-suffix
            // message.
            IEnumerable<Project2> resources = GetAllResources();

            // Quota arithmetic starts here: projects matching IsSet count toward usage, minus
            // those matching IsPresent, so available is a net figure that can go negative.
            int available = resources.Where(DelegateCache.Instance.IsSet).Count();
            int limit = FeatureFlags.Get(63480);
            int missing = resources.Count(DelegateCache.Instance.IsPresent);
            available -= missing;

            try
            {
                SearchTally tally = new SearchTally();
                int allowedCount = resources.Where(filter.IsAllowed).Count();
                tally.VisitedUrls = resources.Select(DelegateCache.Instance.GetText)
                    .ToHashSet((IEqualityComparer<string>)ComparerProvider.Invoke());
                // Counts allowed hosts already present among existing project texts, compared with
                // the comparer supplied for the set.
                int visitedCount = filter.AllowedHosts.Count(tally.IsVisited);

                // The project limit read from the count endpoint overwrites the feature-flag value
                // taken above; if that request throws, the catch below still sees the flag value
                // in limit.
                limit = JTokenIntConverter.Invoke(
                    TokenIndexer.Call(
                        JObjectPropertyReader.Call(
                            JsonConvert.DeserializeObject<JObject>(
                                ResponseResultHolder.Call(
                                    ContentReadHolder.Call(
                                        HttpResponseMessageContentReader.Call(
                                            ResponseResultHolder.Call(
                                                HttpClientGetSender.Call(
                                                    client,
                                                    OneValueFormatter.Invoke(
                                                        ApiConstants.ProjectEndpoints.ProjectCountUrl,
                                                        AppGroupIdReader.Call(ApiClient2CurrentCompanyReader.Invoke(this))))))))),
                            StringTable2.Get(128645)),
                        StringTable2.Get(230181)));

                // A limit of zero skips the quota check entirely, so zero means no enforced limit
                // here; the sum counts current projects plus allowed and already-visited hosts.
                if (available + allowedCount + visitedCount > limit &&
                    limit != 0)
                {
                    throw ExceptionFactory.Invoke(StringTable2.Get(230226));
                }

                // Reuse takes precedence over creation: the first project whose host ends with the
                // suffix is updated and returned, and nothing new is created.
                Project2 existing = resources.FirstOrDefault(filter.EndsWithSuffix);

                StringContent content = InstanceHolder0162.Invoke(
                    JsonSerializer3.Invoke(new
                    {
                        timeout_seconds = AppGroupIdReader.Call(ApiClient2CurrentCompanyReader.Invoke(this)),
                        parameters = new
                        {
                            reason_required = FeatureFlags.Get(63484) != 0
                        }
                    }),
                    InstanceHolder04311.Invoke(),
                    StringTable2.Get(113697));

                // The settings update on an existing project reuses the body built above; its
                // result is discarded and the existing object is returned unchanged.
                if (existing != null)
                {
                    ApiClient2ApiClientReader.Invoke(this).SendRequest<Project2>(
                        client,
                        StringTable2.Get(227406),
                        OneValueFormatter.Invoke(ApiConstants.ProjectEndpoints.ProjectSettingsUrl,
                            Project2IdReader.Call(existing)),
                        null,
                        content,
                        null,
                        HttpResponseMessageActionHolder.Value);
                    return existing;
                }

                long companyId = AppGroupIdReader.Call(ApiClient2CurrentCompanyReader.Invoke(this));

                object parameters;
                // Only non-empty identifiers go into the request parameters; with both given both
                // are sent, with neither only request_id is sent.
                if (!StringNullOrEmptyChecker.Invoke(templateId) && !StringNullOrEmptyChecker.Invoke(sourceProject))
                {
                    parameters = new
                    {
                        request_id = filter.HostSuffix,
                        id = templateId,
                        source_project = sourceProject
                    };
                }
                else if (StringNullOrEmptyChecker.Invoke(templateId))
                {
                    if (StringNullOrEmptyChecker.Invoke(sourceProject))
                    {
                        parameters = new
                        {
                            request_id = filter.HostSuffix
                        };
                    }
                    else
                    {
                        parameters = new
                        {
                            request_id = filter.HostSuffix,
                            source_project = sourceProject
                        };
                    }
                }
                else
                {
                    parameters = new
                    {
                        request_id = filter.HostSuffix,
                        id = templateId
                    };
                }

                StringContent createContent = InstanceHolder0162.Invoke(
                    JsonSerializer3.Invoke(new
                    {
                        timeout_seconds = companyId,
                        parameters = parameters
                    }),
                    InstanceHolder04311.Invoke(),
                    StringTable2.Get(113697));

                Project2 created = ApiClient2ApiClientReader.Invoke(this).SendRequest<Project2>(
                    client,
                    StringTable2.Get(133338),
                    ApiConstants.ProjectEndpoints.ProjectListUrl,
                    null,
                    createContent,
                    null,
                    HttpResponseMessageActionHolder.Value);

                // Items are synced only for a newly created project, never for a reused one.
                SyncItems(Project2IdReader.Call(created));

                return created;
            }
            catch (Exception ex)
            {
                if (ErrorCodeComparer.Call(ExceptionMessageGetter.Call(ex), StringTable2.Get(230448)))
                {
                    // When the failure matches that error code, the message depends on the
                    // remaining headroom: exactly zero gets a fixed message, otherwise the
                    // remaining count is formatted in, e.g. limit 10 and available 7 reports 3.
                    if (limit - available == 0)
                    {
                        throw ExceptionFactory.Invoke(StringTable2.Get(230471));
                    }

                    throw ExceptionFactory.Invoke(
                        OneValueFormatter.Invoke(StringTable2.Get(230627), limit - available));
                }

                // Any other failure, including the quota exception thrown above, is rethrown as a
                // new exception naming the host suffix, so the original exception type does not
                // reach the caller.
                throw ExceptionFactory.Invoke(
                    ThreeStringConcatenator.Invoke(
                        StringTable2.Get(230831),
                        filter.HostSuffix,
                        StringTable2.Get(230884)));
            }
        }
    }
}
