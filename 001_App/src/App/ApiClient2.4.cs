/*
 * Makes calls to a remote API using the credentials, company id and sandbox flag that this client
 * instance holds. SyncItems reads a submittal's detail list with one request, filters the entries
 * and posts their integer ids back to the same URL. SubmitRequest and FetchAndSave first replace
 * an expired token, then hand off to DownloadFile, which streams a response body into a file on
 * disk. SubmitRequest first makes a request to find out which URL to download from. Errors in
 * those two public methods are logged and then rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using WelvaVia;
using WelvaVia.Logging;

namespace App
{
    public sealed partial class ApiClient2
    {
        /// <summary>
        /// Builds a separate HttpClient for each of its two requests. Credentials, company id and
        /// sandbox flag are read again before the second request, so the second client uses
        /// whatever values hold at that point.
        /// </summary>
        private void SyncItems(long submittalId) {
			KeyLookup lookup = new KeyLookup();
			ApiCredentials options = ClientTokenReader.Invoke(ApiClient2AuthServiceReader.Get(this));
			long? projectId = new long?(AppGroupIdReader.Invoke(ApiClient2CurrentCompanyReader.Get(this)));
			bool enabled = ApiClient2UseSandboxReader.Get(this);
			int flagValue = ConstantTable.Get(63488);
			TimeSpan? timeout = null;
			TimeSpanResetter.ResetTimeout(ref timeout);
			HttpClient httpClient = ApiGateway.CreateClient(logger, options, projectId, enabled, flagValue != 0, timeout);
			string detailUrl = OneValueFormatter.Get(ApiConstants.SubmittalEndpoints.SubmittalDetailUrl, submittalId);
			List<Dictionary<string, object>> items = ApiClient2ApiClientReader.Get(this).SendRequest<List<Dictionary<string, object>>>(httpClient, StringTable.Get(218757), detailUrl, null, null, null, HttpResponseMessageActionHolder.Value);
			HashSet<string> knownKeys = EmptyStringSetFactory.Get();
			SetHelpers.Invoke(knownKeys, StringTable.Get(88220));
			SetHelpers.Invoke(knownKeys, StringTable.Get(73492));
			SetHelpers.Invoke(knownKeys, StringTable.Get(73501));
			SetHelpers.Invoke(knownKeys, StringTable.Get(230889));
			SetHelpers.Invoke(knownKeys, StringTable.Get(73479));
			// The set must be on the lookup before the query below is consumed, because
			// lookup.HasKey is one of its filters.
			lookup.KnownKeys = knownKeys;
			List<int> idList = IdListFactory.Get();
			IEnumerable<int> ids;
			// A null response gives no error; the ids come from a holder instead of from the
			// response.
			if (items == null)
			{
				ids = IntEnumerableHolder.Ids;
			}
			else
			{
				// The LINQ chain is deferred and only runs when ListRangeAppender enumerates it.
				// For example, if 3 dictionaries come back and 2 pass both filters, idList holds 2
				// ints.
				IEnumerable<Dictionary<string, object>> source = items.Where(DelegateCache.Instance.HasCount).Where(lookup.HasKey);
				ids = source.Select(DelegateCache.Instance.GetCount);
			}
			ListRangeAppender.Invoke(idList, ids);
			// Each id becomes one Triple through MakeTriple. The array is wrapped and serialized,
			// and that text becomes the request content, so 2 ids give a two-element array.
			StringContent content = InstanceHolder0162.Get(JsonSerializer3.Get(new ToolsWrapper<Triple<int, bool, int>[]>(idList.Select(DelegateCache.Instance.MakeTriple).ToArray())), InstanceHolder04311.Get(), StringTable.Get(113697));
			ApiCredentials secondOptions = ClientTokenReader.Invoke(ApiClient2AuthServiceReader.Get(this));
			long? secondProjectId = new long?(AppGroupIdReader.Invoke(ApiClient2CurrentCompanyReader.Get(this)));
			bool secondEnabled = ApiClient2UseSandboxReader.Get(this);
			int secondFlagValue = ConstantTable.Get(63492);
			TimeSpanResetter.ResetTimeout(ref timeout);
			httpClient = ApiGateway.CreateClient(logger, secondOptions, secondProjectId, secondEnabled, secondFlagValue != 0, timeout);
			// Sends the content to the same detail URL as the first request. The typed result is
			// discarded.
			ApiClient2ApiClientReader.Get(this).SendRequest<object>(httpClient, StringTable.Get(227406), OneValueFormatter.Get(ApiConstants.SubmittalEndpoints.SubmittalDetailUrl, submittalId), null, content, null, HttpResponseMessageActionHolder.Value);
		}

        /// <summary>
        /// Sets the project's active flag from a constant-table value and returns UpdateProject's
        /// result unchanged.
        /// </summary>
        public Project2 BuildPayload(long submittalId) {
			Project2 project = new Project2();
			Project2ActiveSetter.Invoke(project, ConstantTable.Get(63496) != 0);
			return UpdateProject(submittalId, project);
		}

        /// <summary>
        /// Creates the parent directory only when the path gives a non-empty directory name that
        /// does not exist yet.
        /// </summary>
        private void DownloadFile(string url, string filePath) {
			InfoLogger.Invoke(logger, StringTable.Get(230906));
			string directory = PathNormalizer.GetDirectoryName(filePath);
			if (!StringNullOrEmptyChecker.Get(directory)) {
				if (!DirectoryHelpers.Exists(directory)) {
					DirectoryHelpers.CreateDirectory(directory);
				}
			}
			// This client is built directly instead of through CreateClient. ConfigureClient gets
			// only the credentials, with no company id or sandbox flag.
			HttpClient httpClient = HttpClientCreator.Get();
			HttpClientTimeoutSetter.Invoke(httpClient, ApiGateway.RequestTimeout);
			using (httpClient) {
				ApiGateway.ConfigureClient(ClientTokenReader.Invoke(ApiClient2AuthServiceReader.Get(this)), httpClient);
				TaskAwaiter<HttpResponseMessage> responseAwaiter = TaskAwaiterReader.Invoke(HttpGetSender.Invoke(httpClient, url, (HttpCompletionOption)ConstantTable.Get(63512)));
				HttpResponseMessage response = ResponseAccessor.Get(ref responseAwaiter);
				using (response) {
					long? contentLength = LengthConverter.Invoke(HttpContentHeadersReader.Invoke(HttpResponseMessageContentReader.Invoke(response)));
					// Logs the status code as a number and as a name, plus the content length. A
					// constant-table fallback is used when the response reports no length.
					InfoLogger.Invoke(logger, ThreeValueFormatter.Get(StringTable.Get(230957), (int)HttpResponseStatusCodeReader.Invoke(response), HttpResponseStatusCodeReader.Invoke(response), LongOrDefaultReader.Get(ref contentLength, ConstantTable.Get(63516))));
					TaskAwaiter<Stream> streamAwaiter = TaskAwaiterProvider.Invoke(ContentAsStreamReader.Invoke(HttpResponseMessageContentReader.Invoke(response)));
					Stream stream = ResponseAccessor.Get(ref streamAwaiter);
					using (stream) {
						// The nested using blocks dispose the file, the body stream, the response
						// and the client in reverse order of creation, even if copying throws.
						FileStream fileStream = FileOpener.Open(filePath, (FileMode)ConstantTable.Get(63520), (FileAccess)ConstantTable.Get(63524), (FileShare)ConstantTable.Get(63528));
						using (fileStream) {
							StreamToFileCopier.Invoke(stream, fileStream);
							InfoLogger.Invoke(logger, SingletonHolder0849.Get(StringTable.Get(231078), filePath));
						}
					}
				}
			}
		}

        public void SubmitRequest(string url, string filePath) {
			try {
				// A token is replaced only when one exists and reports expired. A null token is
				// passed on to CreateClient as is.
				if (ClientTokenReader.Invoke(ApiClient2AuthServiceReader.Get(this)) != null) {
					if (ClientTokenReader.Invoke(ApiClient2AuthServiceReader.Get(this)).IsExpired()) {
						InfoLogger.Invoke(logger, StringTable.Get(231157));
						OAuthClientTokenSetter.Invoke(ApiClient2AuthServiceReader.Get(this), ApiClient2AuthServiceReader.Get(this).AcquireToken(ConstantTable.Get(63532) != 0, ConstantTable.Get(63536) != 0));
					}
				}
				HttpClient httpClient = ApiGateway.CreateClient(logger, ClientTokenReader.Invoke(ApiClient2AuthServiceReader.Get(this)), new long?(AppGroupIdReader.Invoke(ApiClient2CurrentCompanyReader.Get(this))), ApiClient2UseSandboxReader.Get(this), ConstantTable.Get(63540) != 0, new TimeSpan?(ApiGateway.RequestTimeout));
				using (httpClient) {
					HttpResponseMessage httpResponseMessage = ApiGateway.ExecuteRequest(httpClient, logger, StringTable.Get(218757), url);
					InfoLogger.Invoke(logger, InstanceHolder1332.Format(StringTable.Get(231278), (int)HttpResponseStatusCodeReader.Invoke(httpResponseMessage), HttpResponseStatusCodeReader.Invoke(httpResponseMessage)));
					string text;
					// When the response's Location header differs from ContentTypeConstants.Value,
					// that location becomes the download URL. Otherwise the URL is built from one
					// of two format strings, chosen by the sandbox flag.
					if (UriInequalityChecker.Get(HttpResponseHeadersLocationReader.Invoke(HttpResponseMessageHeadersReader.Invoke(httpResponseMessage)), ContentTypeConstants.Value)) {
						text = ServiceHolder077.Invoke(HttpResponseHeadersLocationReader.Invoke(HttpResponseMessageHeadersReader.Invoke(httpResponseMessage)));
						InfoLogger.Invoke(logger, SingletonHolder0849.Get(StringTable.Get(231345), text));
					}
					else {
						text = SingletonHolder0849.Get(ApiClient2UseSandboxReader.Get(this) ? StringTable.Get(228148) : StringTable.Get(228099), url);
						InfoLogger.Invoke(logger, StringTable.Get(231398));
					}
					DownloadFile(text, filePath);
				}
			} catch (Exception ex) {
				// Logs the serialized exception. The bare throw then rethrows it with its original
				// stack trace.
				InfoLogger.Invoke(logger, InstanceHolder1332.Format(StringTable.Get(227142), StringTable.Get(231479), JsonSerializer3.Get(ex)));
				throw;
			}
		}

        /// <summary>
        /// Same token handling as SubmitRequest, but it downloads straight from the given URL
        /// without a first request.
        /// </summary>
        public void FetchAndSave(string url, string filePath) {
			try {
				if (ClientTokenReader.Invoke(ApiClient2AuthServiceReader.Get(this)) != null) {
					if (ClientTokenReader.Invoke(ApiClient2AuthServiceReader.Get(this)).IsExpired()) {
						InfoLogger.Invoke(logger, StringTable.Get(231157));
						OAuthClientTokenSetter.Invoke(ApiClient2AuthServiceReader.Get(this), ApiClient2AuthServiceReader.Get(this).AcquireToken(ConstantTable.Get(63544) != 0, ConstantTable.Get(63548) != 0));
					}
				}
				DownloadFile(url, filePath);
			} catch (Exception ex) {
				InfoLogger.Invoke(logger, InstanceHolder1332.Format(StringTable.Get(227142), StringTable.Get(231534), JsonSerializer3.Get(ex)));
				throw;
			}
		}
    }
}
