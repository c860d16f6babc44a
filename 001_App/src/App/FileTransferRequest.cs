/*
 * Collects file, credential, project, model, format and token values through fluent setters, then
 * Submit turns them into a signed request URL and stores it through
 * FileTransferRequestFullUrlSetter. Each With method passes its argument to a delegate and returns
 * this as ITranscriptionRequest, so calls can be chained. Submit reads the stored values back
 * through reader delegates, so every With call it relies on must come before it. Submit only
 * builds the URL and does not send it.
 */
using Talnelia.Bim360.Glue.Enumerations;

namespace App
{
    internal sealed class FileTransferRequest : ApiClientBase2, ITranscriptionRequest, IServerConfig<ITranscriptionRequest>
    {
        public FileTransferRequest()
        {
        }

        public string FileFullPath { get; set; }

        public string FileName { get; set; }

        public string ApiKey { get; set; }

        public string ApiSecret { get; set; }

        public string CompanyId { get; set; }

        public string ProjectId { get; set; }

        public string ModelId { get; set; }

        public string ResponseFormat { get; set; }

        public string AuthorizationToken { get; set; }

        public string FullUrl { get; set; }

        public string DownloadUrl { get; set; }

        public ITranscriptionRequest WithFileFullPath(string fileFullPath)
        {
            FileFullPathSetter.Invoke(this, fileFullPath);
            return this;
        }

        public ITranscriptionRequest WithFileName(string fileName)
        {
            OrderLedger2.Invoke(this, fileName);
            return this;
        }

        public ITranscriptionRequest WithApiKey(string apiKey)
        {
            FileTransferRequestApiKeySetter.Invoke(this, apiKey);
            return this;
        }

        public ITranscriptionRequest WithApiSecret(string apiSecret)
        {
            FileTransferRequestApiSecretSetter.Invoke(this, apiSecret);
            return this;
        }

        public ITranscriptionRequest WithCompanyId(string companyId)
        {
            CompanyIdBinder.Invoke(this, companyId);
            return this;
        }

        public ITranscriptionRequest ApplyServerLocation(ApiServerLocation serverLocation)
        {
            ServerLocationBinder.Invoke(this, serverLocation);
            return this;
        }

        public ITranscriptionRequest WithProjectId(string projectId)
        {
            FileTransferRequestProjectIdSetter.Invoke(this, projectId);
            return this;
        }

        public ITranscriptionRequest WithModelId(string modelId)
        {
            FileTransferRequestModelIdSetter.Invoke(this, modelId);
            return this;
        }

        public ITranscriptionRequest WithResponseFormat(string responseFormat)
        {
            ResponseFormatBinder.Invoke(this, responseFormat);
            return this;
        }

        public ITranscriptionRequest WithAuthorizationToken(string authorizationToken)
        {
            AuthorizationTokenBinder.Invoke(this, authorizationToken);
            return this;
        }

        public void Submit()
        {
            // The hour count from the base class is formatted once, and that same timestamp string
            // is both signed and placed in the query, so the two always match.
            int hours = GetHoursSinceReference();
            string timestamp = NumberFormatter.Invoke(ref hours);
            // The signature comes from the API key, the API secret and the timestamp through
            // TransformText. The secret itself is never appended to the query.
            string signature = TransformText(ApiKeyGetter.Invoke(this), FileTransferRequestApiSecretReader.Invoke(this), timestamp);

            string query = "";
            // Each step appends a StringTable2 prefix and an encoded value to the running query.
            // The project id is appended under two different prefixes, and the model id on the
            // last step goes in without ValueEncoder.
            query = ThreeStringConcatenator.Invoke(query, StringTable2.Get(281676), ValueEncoder.Invoke(FileTransferRequestFileNameReader.Invoke(this)));
            query = ThreeStringConcatenator.Invoke(query, StringTable2.Get(281699), ValueEncoder.Invoke(ApiKeyGetter.Invoke(this)));
            query = ThreeStringConcatenator.Invoke(query, StringTable2.Get(281718), ValueEncoder.Invoke(FileTransferRequestProjectIdReader.Invoke(this)));
            query = ThreeStringConcatenator.Invoke(query, StringTable2.Get(281743), ValueEncoder.Invoke(timestamp));
            query = ThreeStringConcatenator.Invoke(query, StringTable2.Get(281766), ValueEncoder.Invoke(signature));
            query = ThreeStringConcatenator.Invoke(query, StringTable2.Get(281777), ValueEncoder.Invoke(FileTransferRequestProjectIdReader.Invoke(this)));
            query = ThreeStringConcatenator.Invoke(query, StringTable2.Get(281802), ModelIdGetter.Invoke(this));

            string url = GetServerBaseUrl();
            // ConfigReader.Run receives the URL and its length minus a FeatureFlags value. When
            // SuffixMatcher matches that result against the table string, SingletonHolder0849 is
            // applied with the same string before the query is attached.
            string ending = ConfigReader.Run(url, StringLengthReader.Run(url) - FeatureFlags.Get(72584));
            if (SuffixMatcher.Invoke(ending, StringTable2.Get(33653)))
            {
                url = SingletonHolder0849.Invoke(url, StringTable2.Get(33653));
            }

            // The base URL, a table separator and the query are joined and stored as FullUrl,
            // which is the only output of Submit.
            url = ThreeStringConcatenator.Invoke(url, StringTable2.Get(281823), query);
            FileTransferRequestFullUrlSetter.Invoke(this, url);
        }
    }
}
