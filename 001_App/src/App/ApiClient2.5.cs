/*
 * Adds API calls for submittals and projects to the partial ApiClient2 class, along with two
 * static filter checks. Each instance method builds its own HttpClient through
 * ApiGateway.CreateClient. That call takes the credentials from the auth settings, the company id,
 * the sandbox flag, a retry flag and a freshly reset timeout. The request itself goes out through
 * the object from ApiClient2ApiClientReader.GetClient. PersistValue downloads an attachment and
 * moves it to the requested path, and UploadAttachment gets an upload target before handing the
 * file to UploadFile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using WelvaVia.Logging;

namespace App
{
    public sealed partial class ApiClient2
    {
        /// <summary>
        /// Does nothing when the attachment has no name. Otherwise it downloads into a path
        /// combined from the directory of path and the attachment's normalized name, then moves
        /// that file onto path if the two differ. A failed move is only logged, so the downloaded
        /// file can remain at downloadPath.
        /// </summary>
        public void PersistValue(string path, Attachment2 attachment)
        {
            if (Attachment2NameReader.GetName(attachment) != null)
            {
                string fileName = HttpHelpers.NormalizePath(Attachment2NameReader.GetName(attachment));
                string[] pathParts = StringArrayFactory.CreateStringArray(FeatureFlags.Get(63552));
                pathParts[FeatureFlags.Get(63556)] = PathPartsCombiner.GetDirectoryName(path);
                pathParts[FeatureFlags.Get(63560)] = fileName;
                string downloadPath = PathPartsCombiner.Combine(pathParts);
                InfoLogger.Write(logger, SingletonHolder0849.Format(StringTable2.Get(231573), fileName));
                FetchAndSave(Attachment2UrlReader.GetUrl(attachment), downloadPath);
                // The comparison mode comes from FeatureFlags. When both paths are equal, the
                // download already sits at its target and no move is done.
                if (!StringEquality.AreEqual(downloadPath, path, (StringComparison)FeatureFlags.Get(63564)))
                {
                    string directory = PathPartsCombiner.GetDirectoryName(path);
                    // A bare file name gives an empty directory, so a directory is created only
                    // when path actually names one that does not exist yet.
                    if (!StringNullOrEmptyChecker.IsNullOrEmpty(directory) && !DirectoryHelpers.Exists(directory))
                    {
                        DirectoryHelpers.Create(directory);
                    }
                    try
                    {
                        // Any file already at path is removed first so the downloaded file can
                        // take its place.
                        if (FileOperations.Exists(path))
                        {
                            FileOperations.Delete(path);
                        }
                        FileOperations.Move(downloadPath, path);
                    }
                    catch (Exception ex)
                    {
                        // The warning text joins the two paths and the exception message. The
                        // exception is swallowed, so callers get no signal that the move failed.
                        string[] message = StringArrayFactory.CreateStringArray(FeatureFlags.Get(63568));
                        message[FeatureFlags.Get(63572)] = StringTable2.Get(231640);
                        message[FeatureFlags.Get(63576)] = downloadPath;
                        message[FeatureFlags.Get(63580)] = StringTable2.Get(10923);
                        message[FeatureFlags.Get(63584)] = path;
                        message[FeatureFlags.Get(63588)] = StringTable2.Get(15716);
                        message[FeatureFlags.Get(63592)] = ExceptionMessageGetter.GetMessage(ex);
                        WarningLogger.Write(logger, StringConcatenator.Concat(message));
                    }
                }
            }
        }

        /// <summary>
        /// Requests the detail endpoint for submittalId under the current company. It keeps only
        /// the records that pass IsValidRecord, turns each into text and drops empty results. A
        /// null response gives an empty list, never null.
        /// </summary>
        public List<string> FetchItemNames(long submittalId)
        {
            TimeSpan? timeout = default;
            try
            {
                ApiCredentials credentials = ClientTokenReader.GetCredentials(ApiClient2AuthServiceReader.GetSettings(this));
                long? companyId = new long?(AppGroupIdReader.ToId(ApiClient2CurrentCompanyReader.GetCompany(this)));
                bool useProxy = ApiClient2UseSandboxReader.GetFlag(this);
                int retry = FeatureFlags.Get(63596);
                // The timeout is reset before it reaches CreateClient, so each call starts from
                // the same timeout state rather than a value left by an earlier call.
                TimeSpanResetter.ResetTimeout(ref timeout);
                HttpClient client = ApiGateway.CreateClient(logger, credentials, companyId, useProxy, retry != 0, timeout);
                string url = OneValueFormatter.Format(ApiConstants.SubmittalEndpoints.SubmittalDetailUrl, submittalId);
                List<Dictionary<string, object>> records = ApiClient2ApiClientReader.GetClient(this).SendRequest<List<Dictionary<string, object>>>(client, StringTable2.Get(218757), url, null, null, null, HttpResponseMessageActionHolder.Value);
                if (records != null)
                {
                    return records
                        .Where(DelegateCache.Instance.IsValidRecord)
                        .Select(DelegateCache.Instance.GetRecordText)
                        .Where(DelegateCache.Instance.IsNonEmpty)
                        .ToList();
                }
                return StringListFactory.CreateEmpty();
            }
            catch (Exception ex)
            {
                // The serialized exception is logged at info level, and the bare throw rethrows it
                // with its stack trace intact.
                InfoLogger.Write(logger, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(231733), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// projectId does double duty here: it is the company id passed to CreateClient and also
        /// the value of a query parameter on the project members request. A null response is
        /// replaced with an empty list.
        /// </summary>
        public List<Dictionary<string, object>> FetchRecords(long projectId)
        {
            TimeSpan? timeout = default;
            try
            {
                ApiCredentials credentials = ClientTokenReader.GetCredentials(ApiClient2AuthServiceReader.GetSettings(this));
                long? companyId = new long?(projectId);
                bool useProxy = ApiClient2UseSandboxReader.GetFlag(this);
                int retry = FeatureFlags.Get(63600);
                TimeSpanResetter.ResetTimeout(ref timeout);
                HttpClient client = ApiGateway.CreateClient(logger, credentials, companyId, useProxy, retry != 0, timeout);
                string url = ApiConstants.ProjectEndpoints.ProjectMembersUrl;
                Dictionary<string, string> query = StringMapFactory.Create();
                // ExpiryWrapper.ToText turns projectId into the text used as the query value.
                DictionaryEntryAdder.Add(query, StringTable2.Get(229030), ExpiryWrapper.ToText(ref projectId));
                List<Dictionary<string, object>> records = ApiClient2ApiClientReader.GetClient(this).SendRequest<List<Dictionary<string, object>>>(client, StringTable2.Get(218757), url, query, null, null, HttpResponseMessageActionHolder.Value);
                if (records == null)
                {
                    records = DictionaryListFactory.CreateEmpty();
                }
                return records;
            }
            catch (Exception ex)
            {
                InfoLogger.Write(logger, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(231774), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// The filter URL joins the workspace base URL with the normalized submittalUrl, with one
        /// string-table substring removed. statusFilter picks which enum's names to test. The
        /// method returns true when any name passes matcher.StartsWithPrefix. An unrecognised
        /// statusFilter selects an empty array, so the result is false.
        /// </summary>
        public static bool MatchesApprovedStatus(string submittalUrl, string statusFilter = "1")
        {
            PrefixMatcher matcher = new PrefixMatcher();
            matcher.filterUrl = StringReplacer.Invoke(UrlJoiner.Join(DeploymentDataRootReader.GetBaseUrl(WorkspaceLoader.Load()), InstanceHolder10610.Normalize(submittalUrl)), StringTable2.Get(23353), "");
            string[] statuses;
            if (FlagChecker.Matches(statusFilter, StringTable2.Get(12713)))
            {
                statuses = EnumNamesReader.GetNames(TypeResolver2.FromHandle(typeof(ProcoreEnums.ProcoreSubmittalResponseApprovedFilterStatus).TypeHandle));
            }
            else if (FlagChecker.Matches(statusFilter, StringTable2.Get(77455)))
            {
                statuses = EnumNamesReader.GetNames(TypeResolver2.FromHandle(typeof(ProcoreEnums.ProcoreSubmittalResponseApprovedAndRejectedFilterStatus).TypeHandle));
            }
            else
            {
                statuses = Array.Empty<string>();
            }
            return statuses.Any(matcher.StartsWithPrefix);
        }

        /// <summary>
        /// Splits filters into lines on the configured separator characters and splits each line
        /// into a pair, keeping only lines that give both parts. From those pairs it builds a
        /// dictionary and reads one key into state.statusValue. ToDictionary throws on a duplicate
        /// key, so repeating a key in filters raises an exception.
        /// </summary>
        public static bool HasMatchingFilter(Submittal submittal, string filters = "")
        {
            ResponseFilterState state = new ResponseFilterState();
            string filterText = filters;
            char[] separators = CharArrayFactory.CreateArray(FeatureFlags.Get(63604));
            separators[FeatureFlags.Get(63608)] = (char)FeatureFlags.Get(63612);
            string[] lines = StringSplitter.Split(filterText, separators);
            DictionaryValueTryGetter.TryGetValue(
                lines
                    .Select(DelegateCache.Instance.SplitFilterLine)
                    .Where(DelegateCache.Instance.HasPairParts)
                    .ToDictionary(DelegateCache.Instance.GetPairKey, DelegateCache.Instance.GetPairValue),
                StringTable2.Get(231813),
                ref state.statusValue);
            // The status check runs when any approver satisfies state.MatchesScheme, or when the
            // parsed status value matches a fixed string. The status name must then equal a fixed
            // name under the configured comparison.
            if (ApproversReader.GetApprovers(submittal).Any(state.MatchesScheme) || FlagChecker.Matches(state.statusValue, StringTable2.Get(71799)))
            {
                if (StringComparisonEquality.AreEqual(SubmittalStatusNameReader.Invoke(SubmittalStatusReader.GetStatus(submittal)), StringTable2.Get(6682), (StringComparison)FeatureFlags.Get(63616)))
                {
                    // Both possible results come from FeatureFlags values tested for nonzero, so
                    // the outcome for each branch is set by configuration.
                    return FeatureFlags.Get(63620) != 0;
                }
            }
            return FeatureFlags.Get(63624) != 0;
        }

        /// <summary>
        /// Posts a multipart form to the submittal history endpoint. The form carries the file name
        /// and two fixed fields, with no file content. The response must be an UploadTarget with a
        /// URL; UploadFile then sends the file to it, and that URL is returned.
        /// </summary>
        public string UploadAttachment(long submittalId, string path)
        {
            long companyId = AppGroupIdReader.ToId(ApiClient2CurrentCompanyReader.GetCompany(this));
            string fileName = PathPartsCombiner.GetFileName(path);
            string url = OneValueFormatter.Format(ApiConstants.SubmittalEndpoints.SubmittalHistoryUrl, submittalId);
            ApiCredentials credentials = ClientTokenReader.GetCredentials(ApiClient2AuthServiceReader.GetSettings(this));
            long? company = new long?(companyId);
            bool useProxy = ApiClient2UseSandboxReader.GetFlag(this);
            int retry = FeatureFlags.Get(63628);
            TimeSpan? timeout = default;
            TimeSpanResetter.ResetTimeout(ref timeout);
            HttpClient client = ApiGateway.CreateClient(logger, credentials, company, useProxy, retry != 0, timeout);
            MultipartFormDataContent form = MultipartFormFactory.Create();
            FormPartAdder.Add(form, StringContentFactory.ToContent(fileName), StringTable2.Get(231852));
            FormPartAdder.Add(form, StringContentFactory.ToContent(StringTable2.Get(9382)), StringTable2.Get(231887));
            FormPartAdder.Add(form, StringContentFactory.ToContent(StringTable2.Get(70005)), StringTable2.Get(231930));
            UploadTarget target = ApiClient2ApiClientReader.GetClient(this).SendRequest<UploadTarget>(client, StringTable2.Get(133338), url, null, form, null, HttpResponseMessageActionHolder.Value);
            // A null target or an empty URL raises an exception before any file data is sent.
            if (target == null || StringNullOrEmptyChecker.IsNullOrEmpty(UploadTargetUrlReader.Invoke(target)))
            {
                throw ExceptionFactory.Create(StringTable2.Get(231991));
            }
            UploadFile(target, path);
            return UploadTargetUrlReader.Invoke(target);
        }
    }
}
