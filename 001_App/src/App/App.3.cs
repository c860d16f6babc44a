/*
 * Two fluent builders gather settings for calls to a remote service: GlueUploadBuilder holds what
 * one upload needs, and GlueConnectionBuilder holds connection credentials. Each With... method
 * and ApplyServerLocation pass the builder and the new value to a matching static setter's Apply
 * method. They then return the same instance, so calls can be chained in any order. Values stay in
 * the builder's fields and properties until a caller reads them back. Neither class does any
 * network work itself.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using Talnelia.Bim360.Glue.Dto.Response.V1;
using Talnelia.Bim360.Glue.Enumerations;


namespace App
{
    /// <summary>
    /// Holds one upload's settings. Each chained method stores a value through its setter class and
    /// returns this object, so a caller can chain the calls and then read the properties.
    /// </summary>
    internal sealed class GlueUploadBuilder : IUploadBuilder, IServerConfig<IUploadBuilder>
    {
        /// <summary>
        /// Backing fields for the string properties below. Each property reads and writes its field
        /// directly with no checks, so assigning a property does not go through the setter classes
        /// the With... methods call.
        /// </summary>
        private String _fileFullPath;
        private String _fileName;
        private String _apiKey;
        private String _apiSecret;
        private String _companyId;
        private String _projectId;
        private String _glueTargetFolderGuid;
        private String _responseFormat;
        private String _authorizationToken;

        public String FileFullPath
        {
            get { return _fileFullPath; }
            set { _fileFullPath = value; }
        }
        public String FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        public String ApiKey
        {
            get { return _apiKey; }
            set { _apiKey = value; }
        }
        public String ApiSecret
        {
            get { return _apiSecret; }
            set { _apiSecret = value; }
        }
        public String CompanyId
        {
            get { return _companyId; }
            set { _companyId = value; }
        }
        /// <summary>
        /// Unlike the other settings, this has no named backing field. The enum value arrives
        /// through ApplyServerLocation or by assigning the property.
        /// </summary>
        public ApiServerLocation ServerLocation
        {
            get;
            set;
        }
        public String ProjectId
        {
            get { return _projectId; }
            set { _projectId = value; }
        }
        public String GlueTargetFolderGuid
        {
            get { return _glueTargetFolderGuid; }
            set { _glueTargetFolderGuid = value; }
        }
        public String ResponseFormat
        {
            get { return _responseFormat; }
            set { _responseFormat = value; }
        }
        public String AuthorizationToken
        {
            get { return _authorizationToken; }
            set { _authorizationToken = value; }
        }

        /// <summary>
        /// Passes this builder and the path to GlueUploadBuilderFileFullPathSetter.Apply. Each
        /// method below has the same shape, each with its own setter class.
        /// </summary>
        public IUploadBuilder WithFileFullPath(String fileFullPath)
        {
            GlueUploadBuilderFileFullPathSetter.Apply(this, fileFullPath);
            return this;
        }
        public IUploadBuilder WithFileName(String fileName)
        {
            GlueUploadBuilderFileNameSetter.Apply(this, fileName);
            return this;
        }
        public IUploadBuilder WithApiKey(String apiKey)
        {
            GlueUploadBuilderApiKeySetter.Apply(this, apiKey);
            return this;
        }
        public IUploadBuilder WithApiSecret(String apiSecret)
        {
            GlueUploadBuilderApiSecretSetter.Apply(this, apiSecret);
            return this;
        }
        public IUploadBuilder WithCompanyId(String companyId)
        {
            GlueUploadCompanyIdSetter.Apply(this, companyId);
            return this;
        }
        /// <summary>
        /// Returns IUploadBuilder, the type argument given to IServerConfig, so the server location
        /// fits into the same chain as the With... calls.
        /// </summary>
        public IUploadBuilder ApplyServerLocation(ApiServerLocation serverLocation)
        {
            GlueUploadServerLocationSetter.Apply(this, serverLocation);
            return this;
        }
        public IUploadBuilder WithProjectId(String projectId)
        {
            GlueUploadBuilderProjectIdSetter.Apply(this, projectId);
            return this;
        }
        public IUploadBuilder WithFolderGuid(String folderGuid)
        {
            GlueUploadBuilderGlueTargetFolderGuidSetter.Apply(this, folderGuid);
            return this;
        }
        public IUploadBuilder WithResponseFormat(String responseFormat)
        {
            GlueUploadResponseFormatSetter.Apply(this, responseFormat);
            return this;
        }
        public IUploadBuilder WithAuthorizationToken(String authorizationToken)
        {
            GlueUploadAuthorizationTokenSetter.Apply(this, authorizationToken);
            return this;
        }

    }

    /// <summary>
    /// Follows the same pattern as GlueUploadBuilder but holds only the company, the server
    /// location, and the key, secret and token values.
    /// </summary>
    internal sealed class GlueConnectionBuilder : IApiCredentials, IServerConfig<IApiCredentials>
    {
        private String _companyId;
        private String _apiKey;
        private String _apiSecret;
        private String _authorizationToken;

        public String CompanyId
        {
            get { return _companyId; }
            set { _companyId = value; }
        }
        public ApiServerLocation ServerLocation
        {
            get;
            set;
        }
        public String ApiKey
        {
            get { return _apiKey; }
            set { _apiKey = value; }
        }
        public String ApiSecret
        {
            get { return _apiSecret; }
            set { _apiSecret = value; }
        }
        public String AuthorizationToken
        {
            get { return _authorizationToken; }
            set { _authorizationToken = value; }
        }

        /// <summary>
        /// LoginName has no chained With... method; it is set and read only through this property.
        /// </summary>
        public String LoginName { get; set; }

        public IApiCredentials WithCompanyId(String companyId)
        {
            GlueConnectionCompanyIdSetter.Apply(this, companyId);
            return this;
        }
        /// <summary>
        /// Returns IApiCredentials to match IServerConfig&lt;IApiCredentials&gt;, so the chain
        /// stays typed as credentials.
        /// </summary>
        public IApiCredentials ApplyServerLocation(ApiServerLocation serverLocation)
        {
            GlueConnectionServerLocationSetter.Apply(this, serverLocation);
            return this;
        }
        public IApiCredentials WithApiKey(String apiKey)
        {
            GlueConnectionBuilderApiKeySetter.Apply(this, apiKey);
            return this;
        }
        public IApiCredentials WithApiSecret(String apiSecret)
        {
            GlueConnectionBuilderApiSecretSetter.Apply(this, apiSecret);
            return this;
        }
        public IApiCredentials WithAuthorizationToken(String authorizationToken)
        {
            GlueConnectionBuilderAuthorizationTokenSetter.Apply(this, authorizationToken);
            return this;
        }

    }
}
