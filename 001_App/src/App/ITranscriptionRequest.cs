/*
 * Describes a transcription request that carries a source file, credentials, identifiers, response
 * format, token and URLs, and that can be sent with Submit. Each With method returns the interface
 * type, so settings can be chained before Submit, and IServerConfig is closed over this interface
 * itself.
 */
namespace App
{
	internal interface ITranscriptionRequest : IServerConfig<ITranscriptionRequest>
	{
		string FileFullPath
		{
			get;
			set;
		}

		string FileName
		{
			get;
			set;
		}

		string ApiKey
		{
			get;
			set;
		}

		string ApiSecret
		{
			get;
			set;
		}

		string CompanyId
		{
			get;
			set;
		}

		string ProjectId
		{
			get;
			set;
		}

		string ModelId
		{
			get;
			set;
		}

		string ResponseFormat
		{
			get;
			set;
		}

		string AuthorizationToken
		{
			get;
			set;
		}

		/// <summary>
		/// FullUrl and DownloadUrl have no With methods and are set only through their setters.
		/// </summary>
		string FullUrl
		{
			get;
			set;
		}

		string DownloadUrl
		{
			get;
			set;
		}

		ITranscriptionRequest WithFileFullPath(string fileFullPath);

		ITranscriptionRequest WithFileName(string fileName);

		ITranscriptionRequest WithApiKey(string apiKey);

		ITranscriptionRequest WithApiSecret(string apiSecret);

		ITranscriptionRequest WithCompanyId(string companyId);

		ITranscriptionRequest WithProjectId(string projectId);

		ITranscriptionRequest WithModelId(string modelId);

		ITranscriptionRequest WithResponseFormat(string responseFormat);

		ITranscriptionRequest WithAuthorizationToken(string authorizationToken);

		/// <summary>
		/// Submit returns void, so it ends a With chain.
		/// </summary>
		void Submit();
	}
}
