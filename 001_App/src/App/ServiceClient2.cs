/*
 * Wraps a ClientConfig plus an AuthSession2 and an ItemApiClient into one client that signs in and
 * then lists, looks up, checks and changes items. Each constructor fills the config through setter
 * helpers and hands the same config to both helpers, so later changes made through
 * this.ConnectionData are what they read. Connect must run before the item calls: it loads a
 * cached token through the configured loader, may call ReLogin, signs in when no value is yet
 * cached, and passes the serialized token to the save callback. Public item methods check their
 * string arguments, log the request and then delegate to ItemManager. FetchSettings is a static
 * path that builds its own config to get an AccessToken without an instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using WelvaVia.Logging;
using Newtonsoft.Json;

namespace App
{
    internal sealed class ServiceClient2
    {
        public ServiceClient2(
            string clientId,
            SecureString clientSecret,
            string appName,
            Logger logger
        )
        {
            var connectionData = new ClientConfig();
            // When logger is null, a Logger is built from the declaring type of the method
            // returned by CallerMethodReader.
            ConfigLoggerSetter.Invoke(connectionData, logger ?? new Logger(MethodBaseDeclaringTypeReader.Invoke(CallerMethodReader.Call())));
            ClientIdSetter.Invoke(connectionData, clientId);
            ClientConfigClientSecretSetter.Invoke(connectionData, clientSecret);
            // appName goes into the config through ClientConfigSubDomainSetter; Connect later
            // calls the same setter with loginToken.
            ClientConfigSubDomainSetter.Invoke(connectionData, appName);
            this.ConnectionData = connectionData;
            // Both helpers are constructed only after every setter has run, so they start from the
            // fully filled config.
            this.AuthenticationManager = new AuthSession2(this.ConnectionData);
            this.ItemManager = new ItemApiClient(this.ConnectionData);
        }

        public ServiceClient2(
            string clientId,
            Logger logger,
            Action<string> tokenSaver,
            Func<string> tokenLoader = null
        )
        {
            var connectionData = new ClientConfig();
            ConfigLoggerSetter.Invoke(connectionData, logger ?? new Logger(MethodBaseDeclaringTypeReader.Invoke(CallerMethodReader.Call())));
            ClientIdSetter.Invoke(connectionData, clientId);
            // This constructor takes no secret, so SecureStringDefaults.Empty is stored in its
            // place, and the two delegates are stored instead.
            ClientConfigClientSecretSetter.Invoke(connectionData, SecureStringDefaults.Empty);
            // tokenLoader may stay null because its parameter defaults to null.
            ClientConfigGetCurrentTokenSetter.Invoke(connectionData, tokenLoader);
            YarrowHolder2.Invoke(connectionData, tokenSaver);
            this.ConnectionData = connectionData;
            this.AuthenticationManager = new AuthSession2(this.ConnectionData);
            this.ItemManager = new ItemApiClient(this.ConnectionData);
        }

        private AuthSession2 AuthenticationManager { get; set; }

        private ItemApiClient ItemManager { get; set; }

        internal ClientConfig ConnectionData { get; set; }

        /// <summary>
        /// Reads the logger stored in the config on each access instead of keeping its own copy, so
        /// a logger replaced in ConnectionData is picked up.
        /// </summary>
        private Logger Logger => ClientConfigLoggerReader.Invoke(this.ConnectionData);

        private void LogInformation(string message)
        {
            InfoLogger.Invoke(ClientConfigLoggerReader.Invoke(this.ConnectionData), message);
        }

        public void Connect(string loginToken)
        {
            LogInformation(StringTable.Get(129550));
            // Goes through the same setter the first constructor uses for appName.
            ClientConfigSubDomainSetter.Invoke(this.ConnectionData, loginToken);
            // The string comes from whatever source TokenGetterReader returns from the config;
            // null means nothing was cached, so the deserialize step is skipped.
            var cachedLoginDataJson = StringSourceReader.Invoke(TokenGetterReader.Invoke(this.ConnectionData));
            if (cachedLoginDataJson != null)
            {
                ClientConfigTokenSetter.Invoke(
                    this.ConnectionData,
                    JsonConvert.DeserializeObject<AccessToken>(
                        cachedLoginDataJson
                    )
                );
            }
            // Sign-in runs only when the config's value from ClientConfigCallBackUrlReader is null; ReLogin then
            // throws unless a source from ClientConfigClientIdReader is configured.
            if (ClientConfigCallBackUrlReader.Invoke(this.ConnectionData) == null)
            {
                ReLogin();
            }
            // Only signs in here when neither the cached JSON nor ReLogin has left a value behind
            // for CacheValueGetter to read.
            if (CacheValueGetter.Invoke(this.ConnectionData) == null)
            {
                LogInformation(StringTable.Get(129575));
                ClientConfigTokenSetter.Invoke(this.ConnectionData, this.AuthenticationManager.Connect());
                // GetSerializedToken replaces the token getter, so later reads of the current
                // token serialize what is held in the config at that moment.
                ClientConfigGetCurrentTokenSetter.Invoke(this.ConnectionData, new Func<string>(GetSerializedToken));
            }
            LogInformation(StringTable.Get(129648));
            // Runs on every Connect, including when the token came from cache, passing the JSON
            // from JsonSerializer3 to the save callback.
            StringCallbackInvoker.Invoke(
                SaveCallbackReader.Invoke(this.ConnectionData),
                JsonSerializer3.Call(
                    CacheValueGetter.Invoke(this.ConnectionData)
                )
            );
        }

        /// <summary>
        /// Needs the value read through ClientConfigClientIdReader; without it the method throws before
        /// touching the network.
        /// </summary>
        private void ReLogin()
        {
            // The same reader value is passed to SyncApiClient2.GetResponseText below, so the null
            // check guards that call too.
            if (ClientConfigClientIdReader.Invoke(this.ConnectionData) == null)
            {
                throw ExceptionFactory.Call(StringTable.Get(129691));
            }

            if (CacheValueGetter.Invoke(this.ConnectionData) == null)
            {
                LogInformation(StringTable.Get(129835));
                // The response text is written through ClientConfigSubDomainSetter before
                // AuthenticationManager.Connect runs, so the sign-in sees it.
                ClientConfigSubDomainSetter.Invoke(this.ConnectionData,
                    SyncApiClient2.GetResponseText(
                        ClientConfigClientIdReader.Invoke(this.ConnectionData)
                    )
                );
                ClientConfigTokenSetter.Invoke(this.ConnectionData, this.AuthenticationManager.Connect());
            }
        }

        public IEnumerable<FileItem> GetItems(bool forceRefresh)
        {
            LogInformation(StringTable.Get(129924));
            // forceRefresh is passed on unchanged; the log entry is written before the fetch
            // starts.
            return this.ItemManager.ListItems(forceRefresh);
        }

        public FileItem GetItem(string key, bool forceRefresh)
        {
            if (StringNullOrEmptyChecker.Call(key))
            {
                throw ArgumentExceptionFactory.Call(StringTable.Get(129963), StringTable.Get(130032));
            }

            LogInformation(SingletonHolder0849.Call(StringTable.Get(130049), key));
            return this.ItemManager.FetchItemDetail(key, forceRefresh);
        }

        /// <summary>
        /// Not an iterator, so the fetch and the count happen at call time; only the Where filters
        /// in the callers are deferred until enumeration.
        /// </summary>
        private IEnumerable<FileEntry> GetLibrary(string path)
        {
            if (StringNullOrEmptyChecker.Call(path))
            {
                throw ArgumentExceptionFactory.Call(StringTable.Get(130096), StringTable.Get(130177));
            }

            LogInformation(SingletonHolder0849.Call(StringTable.Get(130206), path));
            // The refresh flag is read from ConstantTable rather than taken from the caller.
            var library = this.ItemManager.FetchItemDetail(path, ConstantTable.Get(40744) != 0);
            IEnumerable<FileEntry> libResults = ChildEntriesReader.Invoke(library);
            // Count() walks the child entries once just for this log line; callers then enumerate
            // them again.
            LogInformation(InstanceHolder1332.Format(StringTable.Get(130271), FileItemNameReader.Invoke(library), libResults.Count()));
            return libResults;
        }

        public IEnumerable<FileEntry> GetSharedItems(string path)
        {
            if (StringNullOrEmptyChecker.Call(path))
            {
                throw ArgumentExceptionFactory.Call(StringTable.Get(130096), StringTable.Get(130177));
            }

            LogInformation(SingletonHolder0849.Call(StringTable.Get(130352), path));
            // Keeps only entries whose EntryKindReader value cast to int equals
            // ConstantTable.Get(83528); GetPrivateItems uses 83532 instead.
            return GetLibrary(path)
                .Where(x => (int)EntryKindReader.Invoke(x) == ConstantTable.Get(83528));
        }

        public IEnumerable<FileEntry> GetPrivateItems(string key)
        {
            if (StringNullOrEmptyChecker.Call(key))
            {
                throw ArgumentExceptionFactory.Call(StringTable.Get(129963), StringTable.Get(130032));
            }

            LogInformation(SingletonHolder0849.Call(StringTable.Get(130433), key));
            // The key is passed to GetLibrary as its path, so GetLibrary's own empty check and log
            // run as well.
            return GetLibrary(key)
                .Where(x => (int)EntryKindReader.Invoke(x) == ConstantTable.Get(83532));
        }

        public RootFolder CreateItem(
            string path,
            string itemName,
            string details,
            bool failIfExists = false
        )
        {
            if (StringNullOrEmptyChecker.Call(path))
            {
                throw ArgumentExceptionFactory.Call(StringTable.Get(130096), StringTable.Get(130177));
            }

            if (StringNullOrEmptyChecker.Call(itemName))
            {
                throw ArgumentExceptionFactory.Call(StringTable.Get(130504), StringTable.Get(6642));
            }

            LogInformation(FourStringConcatenator.Call(StringTable.Get(130565), itemName, StringTable.Get(130600), path));
            // The argument order changes here: itemName comes before path in the SubmitItem call.
            return this.ItemManager.SubmitItem(itemName, path, details, failIfExists);
        }

        public bool ItemExists(string key)
        {
            if (StringNullOrEmptyChecker.Call(key))
            {
                throw ArgumentExceptionFactory.Call(StringTable.Get(129963), StringTable.Get(130032));
            }

            LogInformation(SingletonHolder0849.Call(StringTable.Get(130641), key));
            // The result is logged as one of two table strings before being returned.
            var contains = this.ItemManager.IsAvailable(key);

            var message = StringTable.Get(130692);
            var result = contains ? StringTable.Get(130721) : StringTable.Get(15723);

            LogInformation(SingletonHolder0849.Call(message, result));

            return contains;
        }

        /// <summary>
        /// Callers check path before calling; this method adds no argument checks of its own.
        /// </summary>
        private FileEntry GetSingleByPredicate(string path, Predicate<FileEntry> predicate)
        {
            LogInformation(SingletonHolder0849.Call(StringTable.Get(130740), path));
            // Keeps entries of the kind at ConstantTable.Get(83536), then applies the caller's
            // predicate; FirstOrDefault yields null when nothing matches both.
            var entry = ChildEntriesReader.Invoke(this.ItemManager.FetchItemDetail(path, ConstantTable.Get(40748) != 0))
                .Where(x => (int)EntryKindReader.Invoke(x) == ConstantTable.Get(83536))
                .Where(x => PredicateInvoker.Invoke(predicate, x))
                .FirstOrDefault();
            return entry;
        }

        public FileItem FindItemByName(string path, string name)
        {
            if (StringNullOrEmptyChecker.Call(path))
            {
                throw ArgumentExceptionFactory.Call(StringTable.Get(130096), StringTable.Get(130177));
            }

            if (StringNullOrEmptyChecker.Call(name))
            {
                throw ArgumentExceptionFactory.Call(StringTable.Get(130807), StringTable.Get(130872));
            }

            LogInformation(SingletonHolder0849.Call(StringTable.Get(130885), name));
            // The predicate passes each entry's ShareFileEntryIdReader value, not its name,
            // together with the name argument to FlagChecker.
            var item = GetSingleByPredicate(
                path,
                x => FlagChecker.Call(ShareFileEntryIdReader.Invoke(x), name)
            );
            // When no entry matches, item is null and null is returned.
            if (item == null)
            {
                return null;
            }
            // The matched entry's id is used for a second call that fetches the full FileItem.
            return this.ItemManager.GetItem(ShareFileEntryIdReader.Invoke(item));
        }

        public static AccessToken FetchSettings(
            string loginToken,
            string clientId,
            string clientSecret,
            string appName,
            string credential,
            string code
        )
        {
            // At least one of credential and code must be non-empty; if both are empty, the call
            // throws before any config is built.
            if (
                StringNullOrEmptyChecker.Call(credential)
                && StringNullOrEmptyChecker.Call(code)
            )
            {
                throw InvalidOperationFactory.Call(StringTable.Get(130926));
            }
            var connectionData = new ClientConfig();
            ClientIdSetter.Invoke(connectionData, clientId);
            ClientConfigClientSecretSetter.Invoke(connectionData, IntegrationBuilder.ToSecureString(clientSecret));
            ClientConfigSubDomainSetter.Invoke(connectionData, appName);
            // Both calls use the same setter, appName first and loginToken second.
            ClientConfigSubDomainSetter.Invoke(connectionData, loginToken);
            // Unlike the constructors, there is no logger parameter, so one is always made through
            // TypeLoggerFactory.
            ConfigLoggerSetter.Invoke(connectionData, TypeLoggerFactory.Call(MethodBaseDeclaringTypeReader.Invoke(CallerMethodReader.Call())));
            var loginManager = new AuthSession2(connectionData);
            AccessToken result;
            // When code is empty, credential is used; whenever code is non-empty, RequestCode runs
            // even if credential is also set. Example: credential "a", code "" goes to
            // Authenticate.
            if (StringNullOrEmptyChecker.Call(code))
            {
                result = loginManager.Authenticate(loginToken, credential);
            }
            else
            {
                result = loginManager.RequestCode(loginToken, code);
            }
            return result;
        }

        public FileEntry AddItem(string path, string folderName)
        {
            if (StringNullOrEmptyChecker.Call(path))
            {
                throw ArgumentExceptionFactory.Call(StringTable.Get(130096), StringTable.Get(130177));
            }

            if (StringNullOrEmptyChecker.Call(folderName))
            {
                throw ArgumentExceptionFactory.Call(StringTable.Get(131062), StringTable.Get(129195));
            }

            LogInformation(SingletonHolder0849.Call(StringTable.Get(131131), folderName));
            // Only searches the entries under path by FileEntryNameReader value; when nothing
            // matches, the result is null.
            return GetSingleByPredicate(
                path,
                x => FlagChecker.Call(FileEntryNameReader.Invoke(x), folderName)
            );
        }

        public bool IsAuthorized(string name)
        {
            if (StringNullOrEmptyChecker.Call(name))
            {
                throw ArgumentExceptionFactory.Call(StringTable.Get(130807), StringTable.Get(130872));
            }

            // Same ItemManager.IsAvailable call as ItemExists, without the log lines.
            return this.ItemManager.IsAvailable(name);
        }

        public FileEntry AddItemIfMissing(string filePath, string path, Action onFailure = null)
        {
            if (StringNullOrEmptyChecker.Call(filePath))
            {
                throw ArgumentExceptionFactory.Call(StringTable.Get(131176), StringTable.Get(56076));
            }

            if (StringNullOrEmptyChecker.Call(path))
            {
                throw ArgumentExceptionFactory.Call(StringTable.Get(130096), StringTable.Get(130177));
            }

            LogInformation(FourStringConcatenator.Call(StringTable.Get(131245), filePath, StringTable.Get(131300), path));
            // The file name is worked out before the permission check, but it is only used on the
            // success path.
            var fileName = FileNameExtractor.Call(filePath);
            // On failure onFailure runs first, then a warning is logged and null is returned; no
            // exception is thrown.
            if (!this.ItemManager.CheckPermission(filePath, path))
            {
                if (onFailure != null)
                {
                    ActionRunner.Invoke(onFailure);
                }
                ObjectWarningLogger.Invoke(Logger, StringTable.Get(64128));
                return null;
            }
            // The result depends on an existing entry whose name equals the extracted file name,
            // so it can still be null after a passed check.
            return AddItem(path, fileName);
        }

        public bool UpdateItem(string name, string filePath, Action onFailure = null)
        {
            if (StringNullOrEmptyChecker.Call(name))
            {
                throw ArgumentExceptionFactory.Call(StringTable.Get(130807), StringTable.Get(130872));
            }

            if (StringNullOrEmptyChecker.Call(filePath))
            {
                throw ArgumentExceptionFactory.Call(StringTable.Get(131176), StringTable.Get(56076));
            }

            LogInformation(FourStringConcatenator.Call(StringTable.Get(131337), name, StringTable.Get(131390), filePath));
            // Same failure pattern as AddItemIfMissing, except the boolean result is returned in
            // both cases.
            var updated = this.ItemManager.HasAccessForKey(name, filePath);
            if (!updated)
            {
                if (onFailure != null)
                {
                    ActionRunner.Invoke(onFailure);
                }
                ObjectWarningLogger.Invoke(Logger, StringTable.Get(131417));
            }
            return updated;
        }

        public bool MoveItem(string key, string filePath, Action onFailure = null)
        {
            if (StringNullOrEmptyChecker.Call(key))
            {
                throw ArgumentExceptionFactory.Call(StringTable.Get(129963), StringTable.Get(130032));
            }

            if (StringNullOrEmptyChecker.Call(filePath))
            {
                throw ArgumentExceptionFactory.Call(StringTable.Get(131176), StringTable.Get(56076));
            }

            LogInformation(FourStringConcatenator.Call(StringTable.Get(131337), key, StringTable.Get(131390), filePath));
            // Differs from UpdateItem only in calling HasAccess instead of HasAccessForKey; the
            // log and warning strings are the same.
            var moved = this.ItemManager.HasAccess(key, filePath);
            if (!moved)
            {
                if (onFailure != null)
                {
                    ActionRunner.Invoke(onFailure);
                }
                ObjectWarningLogger.Invoke(Logger, StringTable.Get(131417));
            }
            return moved;
        }

        private string GetSerializedToken()
        {
            // Used as the token getter installed by Connect.
            return JsonSerializer3.Call(CacheValueGetter.Invoke(this.ConnectionData));
        }
    }
}
