/*
 * Describes one file upload to a web API: the file and its bytes, the HTTP method and URL,
 * credentials and target ids, and chunking and response options, with Submit sending it.
 */
using System.IO;

namespace App
{
	internal interface IUploadRequest
	{
		FileInfo FileToUpload { get; set; }

		string FileFullPath { get; set; }

		string FileName { get; set; }

		string HttpMethod { get; set; }

		string FullUrl { get; set; }

		string ApiKey { get; set; }

		string ApiSecret { get; set; }

		string CompanyId { get; set; }

		string ProjectId { get; set; }

		string GlueTargetFolderGuid { get; set; }

		string AuthorizationToken { get; set; }

		string ResponseFormat { get; set; }

		int CHUNK_SIZE { get; set; }

		bool Pretty { get; set; }

		bool NoHttpStatus { get; set; }

		string UrlEncodedFileName { get; set; }

		string Timestamp { get; }

		string Signature { get; }

		/// <summary>
		/// Both chunked and includeAuth stay true unless a caller passes false.
		/// </summary>
		void Submit(string baseUrl, string apiPath, bool chunked = true, bool includeAuth = true);

		byte[] FileBuffer { get; set; }
	}
}
