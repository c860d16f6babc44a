/*
 * Obtains tokens for the session by refreshing, by an interactive authorization dialog, or by a
 * direct call. AcquireToken makes callers take turns on a named system mutex. It then tries
 * TryRefresh with the provider's refresh token and falls back to Authorize when that yields null.
 * Authorize builds the authorize URL, shows a dialog on an STA thread, and relies on IsCallbackUri
 * to store the code in AuthenticationCode before exchanging it. Each token path ends in
 * CreateResponse, which loads the TokenResponse2, raises Notified and writes a console line.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Threading;
using WelvaVia.Logging;
using Newtonsoft.Json;

namespace App
{
	internal sealed class InteractiveAuthenticator : ForgeClientBase
	{
		/// <summary>
		/// Set by Authorize before the dialog opens; IsCallbackUri compares each navigated URL
		/// against it, and TokenService.Exchange receives the same value.
		/// </summary>
		private string callbackUrl;

		/// <summary>
		/// Reset in Authorize, then filled by IsCallbackUri from the callback query on the dialog
		/// thread; it is read only after thread.Join, which makes that write visible to the caller.
		/// </summary>
		private string authenticationCode;

		private EventHandler<string> notified;

		public InteractiveAuthenticator(ForgeSession session)
			: base(session)
		{
		}

		private string CallbackUrl
		{
			get
			{
				return callbackUrl;
			}
			set
			{
				callbackUrl = value;
			}
		}

		private string AuthenticationCode
		{
			get
			{
				return authenticationCode;
			}
			set
			{
				authenticationCode = value;
			}
		}

		/// <summary>
		/// Lock-free add and remove: combine with a snapshot and swap only if the field still holds
		/// that snapshot, retrying when another thread changed it in between, so no concurrent
		/// subscription is lost.
		/// </summary>
		public event EventHandler<string> Notified
		{
			add
			{
				EventHandler<string> eventHandler = notified;
				EventHandler<string> snapshot;
				do
				{
					snapshot = eventHandler;
					EventHandler<string> updated = (EventHandler<string>)Delegate.Combine(snapshot, value);
					eventHandler = Interlocked.CompareExchange(ref notified, updated, snapshot);
				}
				while ((object)eventHandler != snapshot);
			}
			remove
			{
				EventHandler<string> eventHandler = notified;
				EventHandler<string> snapshot;
				do
				{
					snapshot = eventHandler;
					EventHandler<string> updated = (EventHandler<string>)Delegate.Remove(snapshot, value);
					eventHandler = Interlocked.CompareExchange(ref notified, updated, snapshot);
				}
				while ((object)eventHandler != snapshot);
			}
		}

		/// <summary>
		/// Matches exact runtime types only: a string is parsed as JSON and a TokenResponse3 is
		/// copied, while any other type leaves the new response unloaded.
		/// </summary>
		private TokenResponse2 CreateResponse(object value)
		{
			TokenResponse2 response = new TokenResponse2();
			if (value.GetType() == typeof(string))
			{
				response.LoadFromJson((string)value);
			}
			else if (value.GetType() == typeof(TokenResponse3))
			{
				response.LoadFromResponse((TokenResponse3)value);
			}
			if (notified != null)
			{
				notified(this, IntegrationBuilder.Invoke(AccessTokenReader.Invoke(response)));
			}
			ConsoleLineWriter.Invoke(SingletonHolder0849.Invoke(StringTable.Get(251643), IntegrationBuilder.Invoke(ResponseFieldAccessor.Invoke(response))));
			return response;
		}

		/// <summary>
		/// Fetches a token with neither refresh token nor code; when the session config is null,
		/// BuildResponse gets only DefaultPath.Value as the code.
		/// </summary>
		public TokenResponse2 GetToken()
		{
			if (ConfigAccessor.Invoke(SessionCredentialsReader.Invoke(ForgeClientBaseForgeConnectionDataReader.Wrap(this))) == null)
			{
				return BuildResponse(null, DefaultPath.Value);
			}
			string json = TokenService.Fetch(ForgeClientBaseForgeConnectionDataReader.Wrap(this));
			return CreateResponse(json);
		}

		/// <summary>
		/// Returns a token or throws; a null result from both refresh and authorization becomes an
		/// exception, never a null return.
		/// </summary>
		public TokenResponse2 AcquireToken(Func<string> refreshTokenProvider, bool silent = false, string code = null)
		{
			ForgeSession session = ForgeClientBaseForgeConnectionDataReader.Wrap(this);
			Logger logger = (session == null) ? LoggerHolder2.Log : QueryBuilder2.Invoke(session);
			TokenResponse2 response = ResponseHolder.Value;
			Mutex mutex = MutexHolder.Mutex;
			string mutexName = StringTable.Get(280002);
			TimeSpan timeout = SecondsToTimeSpanConverter.Invoke(ConstantTable.GetDouble(72092));
			bool locked = ConstantTable.Get(72100) != 0;
			try
			{
				// The mutex is named, so every process on the machine using the same name shares
				// it, and only the holder runs the refresh or authorization steps.
				mutex = new Mutex(ConstantTable.Get(72104) != 0, mutexName);
				try
				{
					// The timeout comes from ConstantTable through SecondsToTimeSpanConverter; on
					// failure the exception message includes its total seconds.
					locked = TryLock(mutex, timeout, logger);
					if (!locked)
					{
						throw LockExceptionFactory.Invoke(OneValueFormatter.Invoke(StringTable.Get(280047), TimeSpanTotalSecondsReader.Invoke(ref timeout)));
					}
					// With no provider, the refresh step is skipped unless DefaultPath.Value
					// passes the StringNullOrEmptyChecker check.
					string refreshToken = (refreshTokenProvider != null) ? refreshTokenProvider() : DefaultPath.Value;
					if (!StringNullOrEmptyChecker.Invoke(refreshToken))
					{
						// TryRefresh swallows its errors and returns ResponseHolder.Value, so a
						// failed refresh falls through to Authorize when that value is null.
						response = TryRefresh(refreshToken, logger);
					}
					if (response == null)
					{
						// Receives the same refreshToken so that silent mode can reject a missing
						// one.
						response = Authorize(silent, refreshToken, code);
					}
					if (response == null)
					{
						throw ExceptionFactory.Invoke(StringTable.Get(280166));
					}
					return response;
				}
				catch (Exception ex)
				{
					// Logged here and again by the outer catch before the exception reaches the
					// caller.
					ErrorReporter.Invoke(logger, StringTable.Get(280279), ServiceHolder077.Invoke(ex));
					throw;
				}
				finally
				{
					// Released only after a successful wait; ReleaseLock logs rather than throws,
					// so disposal still runs.
					if (locked)
					{
						ReleaseLock(mutex, logger);
					}
					if (mutex != null)
					{
						mutex.Dispose();
					}
				}
			}
			catch (Exception ex)
			{
				ErrorReporter.Invoke(logger, StringTable.Get(280437), ServiceHolder077.Invoke(ex));
				throw;
			}
			finally
			{
				if (mutex != null)
				{
					mutex.Dispose();
				}
			}
		}

		/// <summary>
		/// WaitOne returns false on timeout. An AbandonedMutexException means a previous owner
		/// ended without releasing; this thread still gains ownership, and the result then comes
		/// from ConstantTable.
		/// </summary>
		private bool TryLock(Mutex mutex, TimeSpan timeout, Logger logger)
		{
			try
			{
				return mutex.WaitOne(timeout);
			}
			catch (AbandonedMutexException)
			{
				InfoLogger.Invoke(logger, StringTable.Get(280516));
				return ConstantTable.Get(72108) != 0;
			}
		}

		private void ReleaseLock(Mutex mutex, Logger logger)
		{
			try
			{
				mutex.ReleaseMutex();
			}
			catch (Exception ex)
			{
				ErrorReporter.Invoke(logger, StringTable.Get(280615), ServiceHolder077.Invoke(ex));
			}
		}

		/// <summary>
		/// Any exception, including one from CreateResponse, is logged with its message and turned
		/// into ResponseHolder.Value.
		/// </summary>
		private TokenResponse2 TryRefresh(string refreshToken, Logger logger)
		{
			try
			{
				if (ConfigAccessor.Invoke(SessionCredentialsReader.Invoke(ForgeClientBaseForgeConnectionDataReader.Wrap(this))) == null)
				{
					return BuildResponse(refreshToken, DefaultPath.Value);
				}
				string json = TokenService.Refresh(ForgeClientBaseForgeConnectionDataReader.Wrap(this), refreshToken);
				return CreateResponse(json);
			}
			catch (Exception ex)
			{
				OneValueErrorLogger.Invoke(logger, StringTable.Get(251672), ExceptionMessageGetter.Invoke(ex));
				return ResponseHolder.Value;
			}
		}

		private TokenResponse2 Authorize(bool silent, string refreshToken, string code)
		{
			// Silent mode with no refresh token fails before any URL is built or dialog shown.
			if (silent && StringNullOrEmptyChecker.Invoke(refreshToken))
			{
				throw ExceptionFactory.Invoke(StringTable.Get(280767));
			}
			CallbackUrl = GetRedirectUrl();
			string baseUrl = StringTable.Get(251753);
			// Appends the client id and the URL-encoded callback URL after the RuntimeInfo prefix;
			// the scope parameter and a fixed suffix follow below.
			StringBuilder stringBuilder = StringBuilderAppender.Append(StringBuilderAppender.Append(StringBuilderAppender.Begin(RuntimeInfo.Invoke(), StringTable.Get(135011)), SingletonHolder0849.Invoke(StringTable.Get(135048), ClientIdReader.Invoke(SessionCredentialsReader.Invoke(ForgeClientBaseForgeConnectionDataReader.Wrap(this))))), SingletonHolder0849.Invoke(StringTable.Get(135071), ValueEncoder.Invoke(CallbackUrl)));
			string scopeKey = StringTable.Get(222325);
			string separator = ValueEncoder.Invoke(StringTable.Get(23353));
			// Both the array length and the filled index come from ConstantTable; TextJoiner joins
			// the entries with the encoded separator.
			string[] scopes = new string[ConstantTable.Get(72112)];
			scopes[ConstantTable.Get(72116)] = SessionCredentialsReader.Invoke(ForgeClientBaseForgeConnectionDataReader.Wrap(this)).BuildScopeString();
			string url = ApiClient4.BuildUrl(baseUrl, ServiceHolder077.Invoke(StringBuilderAppender.Append(StringBuilderAppender.Append(stringBuilder, SingletonHolder0849.Invoke(scopeKey, TextJoiner.Invoke(separator, scopes))), StringTable.Get(251808))));
			// Cleared first so a code from an earlier call is not reused; in silent mode no dialog
			// runs, so the check below sees DefaultPath.Value.
			AuthenticationCode = DefaultPath.Value;
			if (!silent)
			{
				// Blocks until the dialog closes; the return value is ignored because
				// IsCallbackUri has already written AuthenticationCode.
				ShowBrowserWithCode(url, code);
			}
			if (StringNullOrEmptyChecker.Invoke(AuthenticationCode))
			{
				throw ExceptionFactory.Invoke(StringTable.Get(251835));
			}
			if (ConfigAccessor.Invoke(SessionCredentialsReader.Invoke(ForgeClientBaseForgeConnectionDataReader.Wrap(this))) == null)
			{
				return BuildResponse(null, AuthenticationCode);
			}
			// The exchange passes the same CallbackUrl that was placed in the authorize URL.
			string json = TokenService.Exchange(ForgeClientBaseForgeConnectionDataReader.Wrap(this), AuthenticationCode, CallbackUrl);
			return CreateResponse(json);
		}

		/// <summary>
		/// The dialogs call this for each URL. When StringChecker matches the URL to CallbackUrl,
		/// the query parameter is copied into AuthenticationCode, which is null if that parameter
		/// is absent; both return values come from ConstantTable.
		/// </summary>
		private bool IsCallbackUri(Uri url)
		{
			if (!StringChecker.Invoke(StringConverter.Invoke(ServiceHolder077.Invoke(url)), CallbackUrl))
			{
				return ConstantTable.Get(72120) != 0;
			}
			NameValueCollection query = QueryStringParser.Invoke(UriQueryAccessor.Invoke(url));
			AuthenticationCode = query[StringTable.Get(134899)];
			return ConstantTable.Get(72124) != 0;
		}

		public AuthToken SendAuthRequest()
		{
			HttpWebRequest request = ApiClient4.CreateRequest(StringTable.Get(218757), StringTable.Get(280937), null, null, null, null, ConstantTable.Get(72128) != 0);
			HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), ConstantTable.Get(72132) != 0);
			// ReadResponse gets DefaultPath.Value as its second argument, and the body is
			// deserialized into AuthToken.
			return JsonHelper.Deserialize<AuthToken>(ReadResponse(request, DefaultPath.Value));
		}

		private string GetRedirectUrl()
		{
			return ApiClient4.BuildRedirectUrl(ClientIdReader.Invoke(SessionCredentialsReader.Invoke(ForgeClientBaseForgeConnectionDataReader.Wrap(this))));
		}

		private TokenResponse2 BuildResponse(string refreshToken = null, string code = null)
		{
			// One fresh GUID string keys every ApiClient4.Transform in this call: client id,
			// refresh token, code and scope before sending, and the returned access and refresh
			// tokens afterwards, each with its own flag pair.
			Guid guid = Guid.NewGuid();
			string key = guid.ToString();
			TokenResponse3 response = RequestToken(ApiClient4.Transform(ClientIdReader.Invoke(SessionCredentialsReader.Invoke(ForgeClientBaseForgeConnectionDataReader.Wrap(this))), key, ConstantTable.Get(72136) != 0, ConstantTable.Get(72140) != 0), ApiClient4.Transform(refreshToken, key, ConstantTable.Get(72144) != 0, ConstantTable.Get(72148) != 0), ApiClient4.Transform(code, key, ConstantTable.Get(72152) != 0, ConstantTable.Get(72156) != 0), ApiClient4.Transform(SessionCredentialsReader.Invoke(ForgeClientBaseForgeConnectionDataReader.Wrap(this)).BuildScopeString(), key, ConstantTable.Get(72160) != 0, ConstantTable.Get(72164) != 0), key);
			ResponseFieldSetter.Invoke(response, ApiClient4.Transform(TokenResponse3AccessTokenReader.Invoke(response), key, ConstantTable.Get(72168) != 0, ConstantTable.Get(72172) != 0));
			TokenReplyRefreshTokenSetter.Invoke(response, ApiClient4.Transform(TokenResponse3RefreshTokenReader.Invoke(response), key, ConstantTable.Get(72176) != 0, ConstantTable.Get(72180) != 0));
			return CreateResponse(response);
		}

		private static TokenResponse3 RequestToken(string clientId, string refreshToken, string code, string scope, string key)
		{
			// Packs the five values into TokenCredentials, serializes them with JsonSerializer3,
			// sends them via ApiClient4.Send and parses the reply with Newtonsoft.Json.
			return JsonConvert.DeserializeObject<TokenResponse3>(ApiClient4.Send(JsonSerializer3.Invoke(new TokenCredentials<string, string, string, string, string>(clientId, refreshToken, code, scope, key))));
		}

		private string ShowBrowser(string url)
		{
			// The dialog runs on its own thread; an exception there is stored in this captured
			// variable and rethrown on the calling thread after Join.
			Exception error = ExceptionHolder.Error;
			Thread thread = new Thread(delegate ()
			{
				try
				{
					int[] size = new int[ConstantTable.Get(89412)];
					size[ConstantTable.Get(89416)] = ConstantTable.Get(89420);
					using (CallbackServer dialog = new CallbackServer(url, IsCallbackUri, size, ConstantTable.Get(89424)))
					{
						dialog.ShowDialog();
					}
				}
				catch (Exception ex)
				{
					error = ex;
				}
			});
			// An STA apartment is required to host the dialog's UI components, and Join makes the
			// whole call synchronous.
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			thread.Join();
			if (error != null)
			{
				throw error;
			}
			return AuthenticationCode;
		}

		private string ShowBrowserWithCode(string url, string code)
		{
			Exception error = ExceptionHolder.Error;
			Thread thread = new Thread(delegate ()
			{
				try
				{
					// The array size and its one filled element come from ConstantTable and are
					// passed to the dialog.
					int[] size = new int[ConstantTable.Get(89428)];
					size[ConstantTable.Get(89432)] = ConstantTable.Get(89436);
					// Works like ShowBrowser, but uses AuthDialog, which also receives the
					// caller's code.
					using (AuthDialog dialog = new AuthDialog(url, IsCallbackUri, size, code, ConstantTable.Get(89440)))
					{
						dialog.ShowDialog();
					}
				}
				catch (Exception ex)
				{
					error = ex;
				}
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			thread.Join();
			if (error != null)
			{
				throw error;
			}
			return AuthenticationCode;
		}
	}
}
