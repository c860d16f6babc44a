using System.Collections.Generic;

namespace App
{
    internal sealed class ItemApiClient : CachedConnectionBase
    {
        private ItemGateway itemService;
        internal ItemGateway ItemService { get => itemService; set => itemService = value; }
        public ItemApiClient(ClientConfig config) :base(config)
        {
            ItemServiceSetter
                .Call(this, new ItemGateway
                                                    (ClientConfigLoggerReader.Invoke(config), config));
        }
        public IEnumerable<FileItem> ListItems(bool includeAll = false) 
        {
            return GetCached<IEnumerable<FileItem>>(StringTable.Get(135453),
                                                () =>
                                                {
                                                    string modeText = includeAll ? StringTable.Get(322004) : StringTable.Get(321989);
                                                    LogWriter.Invoke(CachedConnectionBaseManagerLoggerReader.Invoke(this), ThreeStringConcatenator.Call(StringTable.Get(321942), modeText,
                                                                                                        StringTable.Get(322013)), System.Array.Empty<object>());
                                                    string response = GatewayHolder.Call(this).ListItems(LoadCachedItem(), includeAll);
                                                    InfoLogger.Invoke(CachedConnectionBaseManagerLoggerReader.Invoke(this), StringTable.Get(322038));
                                                    return FolderSearchResultValueReader.Invoke(Newtonsoft.Json.JsonConvert.DeserializeObject<FolderSearchResult>(response));
                                                }
                );
        }
        private string FetchRaw(string key, bool includeAll) 
        {
            return GetCached<string>(StringTable.Get(135480),
                                                () =>
                                                {
                                                    LogWriter.Invoke(CachedConnectionBaseManagerLoggerReader.Invoke(this), ThreeStringConcatenator.Call(StringTable.Get(321216), key,
                                                                                                        StringTable.Get(10361)), System.Array.Empty<object>());
                                                    return GatewayHolder.Call(this).FetchItem(LoadCachedItem(), key, includeAll);
                                                }
                );
        }
        public FileItem GetItem(string itemId) 
        {
            string response = FetchRaw(itemId, ConstantTable.Get(40880) != 0);
            InfoLogger.Invoke(CachedConnectionBaseManagerLoggerReader.Invoke(this), StringTable.Get(135515));
            RootFolder result = Newtonsoft.Json.JsonConvert.DeserializeObject<RootFolder>(response);
            if (result == null)
                return null;

            if ((int)StatusCodeReader.Invoke(result) != 0)
            {
                throw ExceptionFactory
                    .Call(StringTable.Get(135562));
            }
            return result;
        }
        public RootFolder FetchItemDetail(string resourceId, bool includeAll) 
        {
            string response = FetchRaw(resourceId, includeAll);
            InfoLogger.Invoke(CachedConnectionBaseManagerLoggerReader.Invoke(this), StringTable.Get(135515));
            RootFolder result = Newtonsoft.Json.JsonConvert.DeserializeObject<RootFolder>(response);

            if (result == null)
                return null;

            if ((int)StatusCodeReader.Invoke(result) !=
                ConstantTable.Get(40884))
            {
                throw ExceptionFactory.Call
                    (StringTable.Get(135562));
            }

            return result;
        }
        public FileItem FindItem(string key) 
        {
            return GetCached<FileItem>(StringTable.Get(135758),
                                                () =>
                                                {
                                                    LogWriter.Invoke(CachedConnectionBaseManagerLoggerReader.Invoke(this), ThreeStringConcatenator.Call(StringTable.Get(321216), key,
                                                                                                        StringTable.Get(10361)), System.Array.Empty<object>());
                                                    string response = GatewayHolder.Call(this).LoadItem(LoadCachedItem(), key);
                                                    InfoLogger.Invoke(CachedConnectionBaseManagerLoggerReader.Invoke(this), StringTable.Get(321267));
                                                    return Newtonsoft.Json.JsonConvert.DeserializeObject<FileItem>(response);
                                                }
                );
        }
        public SubFolder GetProfile(string userId) 
        {
            return GetCached<SubFolder>(StringTable.Get(135801),
                                                () =>
                                                {
                                                    LogWriter.Invoke(CachedConnectionBaseManagerLoggerReader.Invoke(this), ThreeStringConcatenator.Call(StringTable.Get(321216), userId,
                                                                                                        StringTable.Get(10361)), System.Array.Empty<object>());
                                                    string response = GatewayHolder.Call(this).GetProfile(LoadCachedItem(), userId, ConstantTable.Get(83764) != 0);
                                                    InfoLogger.Invoke(CachedConnectionBaseManagerLoggerReader.Invoke(this), StringTable.Get(321267));
                                                    return Newtonsoft.Json.JsonConvert.DeserializeObject<SubFolder>(response);
                                                }
                );
        }
        public bool CheckPermission(string userName, string resource) 
        {
            return GetCached<bool>(StringTable.Get(133103),
                                                () =>
                                                {
                                                    LogWriter.Invoke(CachedConnectionBaseManagerLoggerReader.Invoke(this), ThreeStringConcatenator.Call(StringTable.Get(321352), resource,
                                                                                                        StringTable.Get(10361)), System.Array.Empty<object>());
                                                    string sResults = GatewayHolder.Call(this).CheckPermission(LoadCachedItem(), resource, userName, ApiConstants.PermissionScope);
                                                    InfoLogger.Invoke(CachedConnectionBaseManagerLoggerReader.Invoke(this), StringTable.Get(321425));
                                                    if (!StringChecker.Invoke(LowerCaser.Invoke(sResults), StringTable.Get(212423)))
                                                        return StringNullOrEmptyChecker.Call(sResults);
                                                    return ConstantTable.Get(83768) != 0;
                                                }
                );
        }
        public bool HasAccess(string resourceId, string targetPath) 
        {
            return DownloadFile(resourceId, targetPath, ConstantTable.Get(40888) != 0);
        }
        public bool HasAccessForKey(string itemId, string targetPath) 
        {
            return DownloadFile(itemId, targetPath, ConstantTable.Get(40892) != 0);
        }
        private bool DownloadFile(string key, string targetPath, bool normalize = false) 
        {
            return GetCached<bool>(StringTable.Get(135844),
                () =>
                {
                    LogWriter.Invoke(CachedConnectionBaseManagerLoggerReader.Invoke(this), ThreeStringConcatenator.Call(StringTable.Get(321498), key,
                                                         StringTable.Get(10361)), System.Array.Empty<object>());
                    string response = GatewayHolder.Call(this).GetDownloadInfo(LoadCachedItem(), key);
                    InfoLogger.Invoke(CachedConnectionBaseManagerLoggerReader.Invoke(this), StringTable.Get(321551));
                    var result = Newtonsoft.Json.JsonConvert.DeserializeObject<DownloadInfo>(response);
                    if (normalize)
                    {
                        InfoLogger.Invoke(CachedConnectionBaseManagerLoggerReader.Invoke(this), StringTable.Get(321630));
                        targetPath = ExtensionChanger.Call(targetPath, StringTable.Get(69292));
                    }
                    try
                    {
                        using (System.Net.WebClient wcDownloader = WebClientFactory.Call())
                        { WebFileDownloader.Invoke(wcDownloader, DownloadInfoDownloadUrlReader.Invoke(result), targetPath); }

                        return FileChecker.Call(targetPath);
                    }
                    catch (System.Net.WebException e)
                    {
                        ObjectWarningLogger.Invoke(CachedConnectionBaseManagerLoggerReader.Invoke(this), OneValueFormatter.Call(StringTable.Get(133765), ExceptionMessageReader.Invoke(e)));

                        System.String responseResult = System.String.Empty;

                        using (System.IO.Stream responseStream = ResponseStreamOpener.Invoke(WebExceptionResponseReader.Invoke(e)))
                        {
                            using (System.IO.StreamReader sr = StreamReaderFactory.Call(responseStream))
                            {
                                responseResult = StreamReaderRemainderReader.Invoke(sr);
                                WarningLogger.Invoke(CachedConnectionBaseManagerLoggerReader.Invoke(this), SingletonHolder0849.Call(StringTable.Get(133832), responseResult));
                                throw;
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                        throw;
                    }
                }
                );
        }
        public RootFolder SubmitItem(string itemId, string resource, string payload, bool failIfExists) 
        {
            if (StringNullOrEmptyChecker.Call(itemId))
                throw ArgumentExceptionFactory.Call(StringTable.Get(135869), StringTable.Get(135948));

            if (StringNullOrEmptyChecker.Call(resource))
                throw ArgumentExceptionFactory.Call(StringTable.Get(130096), StringTable.Get(130177));

            RootFolder cloudVersion = FetchItemDetail(resource, ConstantTable.Get(40896) != 0);
            if (cloudVersion == null)
                throw ExceptionFactory.Call(ThreeStringConcatenator.Call(StringTable.Get(135975), resource,
                                                                StringTable.Get(136016)));

            var existing = System.Linq.Enumerable.FirstOrDefault(EntryListReader.Invoke(cloudVersion), v => StringComparer.Call(InstanceHolder10610.Invoke(StringConverter.Invoke(FileEntryNameReader.Invoke(v))), InstanceHolder10610.Invoke(StringConverter.Invoke(itemId))));
            if (failIfExists && existing != null)
                throw ExceptionFactory.Call(StringTable.Get(136057));

            if (existing != null)
                return FetchItemDetail(ShareFileEntryIdReader.Invoke(existing), ConstantTable.Get(40900) != 0);

            bool isValid = IsValid(cloudVersion);
            return GetCached<RootFolder>(StringTable.Get(133057),
                                                () =>
                                                {
                                                    string[] messageParts = StringArrayFactory.CreateStringArray(ConstantTable.Get(83772));
                                                    messageParts[ConstantTable.Get(83776)] = StringTable.Get(321673);
                                                    messageParts[ConstantTable.Get(83780)] = itemId;
                                                    messageParts[ConstantTable.Get(83784)] = StringTable.Get(321706);
                                                    messageParts[ConstantTable.Get(83788)] = resource;
                                                    messageParts[ConstantTable.Get(83792)] = StringTable.Get(10361);
                                                    LogWriter.Invoke(CachedConnectionBaseManagerLoggerReader.Invoke(this), StringConcatenator.Call(messageParts), System.Array.Empty<object>());
                                                    string response = GatewayHolder.Call(this).SubmitItem(LoadCachedItem(), resource, itemId, payload,
                                                                                                                            isValid);
                                                    InfoLogger.Invoke(CachedConnectionBaseManagerLoggerReader.Invoke(this), StringTable.Get(321733));
                                                    return Newtonsoft.Json.JsonConvert.DeserializeObject<RootFolder>(response);
                                                }
                );
        }
        private bool IsValid(RootFolder folder) 
        {
            string[] document3DS_Extensions = StringArrayFactory.CreateStringArray(ConstantTable.Get(40904));

            document3DS_Extensions[ConstantTable.Get(40908)] = StringTable.Get(136134);

            document3DS_Extensions[ConstantTable.Get(40912)] = StringTable.Get(136153);

            if (!System.Linq.Enumerable.Contains(document3DS_Extensions, FileItemIdReader.Invoke(folder)))
            {
                if (ValueChecker.Invoke(RootFolderInfoReader.Invoke(folder)))
                    return FolderAccessInfoCanAddFolderReader.Invoke(RootFolderInfoReader.Invoke(folder));
                else
                    return ConstantTable.Get(40916) != 0;
            }
            return ConstantTable.Get(40920) != 0;
        }
        public bool IsAvailable(string key) 
        {
            return GetCached<bool>(StringTable.Get(133082),
                                                () =>
                                                {
                                                    LogWriter.Invoke(CachedConnectionBaseManagerLoggerReader.Invoke(this), ThreeStringConcatenator.Call(StringTable.Get(321824), key,
                                                                                                        StringTable.Get(10361)), System.Array.Empty<object>());
                                                    string response = GatewayHolder.Call(this).IsAvailable(LoadCachedItem(), key);
                                                    InfoLogger.Invoke(CachedConnectionBaseManagerLoggerReader.Invoke(this), StringTable.Get(321855));
                                                    return StringLengthReader.Apply(response) == ConstantTable.Get(83796);
                                                }
                );
        }
    }
}
