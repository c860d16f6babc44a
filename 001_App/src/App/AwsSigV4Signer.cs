/*
 * Signs outgoing HTTP requests with AWS Signature Version 4, using the credentials, service and
 * scope fixed at construction. CreateSignedRequest builds a request against the chosen base url
 * and passes it to SignHttpRequestMessage. That method adds the date, token and content-hash
 * headers and builds the canonical request from the method, path, query and every header present.
 * It hashes that into a string to sign, derives the signing key through chained HMAC-SHA256 steps
 * and writes the Authorization header. Headers must be added before the canonical request is
 * built, because all headers present at that moment are signed.
 */
namespace App
{
	#region using

	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Net.Http;
	using System.Security.Cryptography;
	using System.Text;

	#endregion

	/// <summary>
	/// AWS Signature Version 4 signer for HTTP requests.
	/// </summary>
	internal sealed partial class AwsSigV4Signer
	{
	#region Fields

		private const string Algorithm = "AWS4-HMAC-SHA256";
		private const string DefaultService = "execute-api";

		private readonly string service;
		private readonly string accessKeyId;
		private readonly string secretAccessKey;
		private readonly string sessionToken;
		private readonly string region;
		private readonly bool UseRetry;
		private readonly string baseUrl = "AWS4-HMAC-SHA256";

	#endregion

	#region Constructor

		/// <summary>
		/// The region part of the credential scope comes from Credentials.SignatureScope. A false
		/// useV2Signing selects CloudClient.BaseUrl and a true one selects CloudClient.DevBaseUrl;
		/// the flag is also kept in UseRetry.
		/// </summary>
		public AwsSigV4Signer(
			Credentials2 Credentials, string awsService = AwsSigV4Signer.DefaultService, bool useV2Signing = false)
		{
			this.service = awsService;
			this.accessKeyId = Credentials.AccessKeyId;
			this.secretAccessKey = Credentials.SecretAccessKey;
			this.sessionToken = Credentials.SessionToken;
			this.region = Credentials.SignatureScope;
			this.UseRetry = useV2Signing;
			if (useV2Signing == false)
				this.baseUrl = CloudClient.BaseUrl;
			else
				this.baseUrl = CloudClient.DevBaseUrl;
		}

	#endregion

	#region Methods

		/// <summary>Create a signed <c>HttpRequestMessage</c>.</summary>
		/// <param name="method">HttpMethod for the request.</param>
		/// <param name="url">Url for the request, relative to the base url.</param>
		/// <param name="content">Request content.</param>
		/// <returns><c>HttpRequestMessage</c> instance for the request.</returns>
		public HttpRequestMessage CreateSignedRequest(
			HttpMethod method, string url, string content = null)
		{
			// Any method other than POST or PUT is sent as POST, so GET becomes POST. The url is
			// appended to baseUrl by plain concatenation, so any separator must already be in one
			// of the two.
			var HttpRequestMessage = new HttpRequestMessage(
				HttpRequestMethodIsPostOrPut(method) ? method : HttpMethod.Post,
				this.baseUrl + url);

			SignHttpRequestMessage(HttpRequestMessage, content);
			return HttpRequestMessage;
		}

		public static string ComputeSha256Hex(byte[] First)
		{
			// Returns the digest as lowercase hex, two characters per byte, so byte 0x0A becomes
			// "0a" and a 32-byte digest gives 64 characters.
			return FormatHash(SHA256.Create().ComputeHash(First));
		}

		private static string FormatHash(IReadOnlyCollection<byte> data)
		{
			var stringBuilder = new StringBuilder(data.Count * 2);
			foreach (var bit in data)
			{
				stringBuilder.AppendFormat("{0:x2}", bit);
			}

			return stringBuilder.ToString();
		}

		private static byte[] HmacSha256(byte[] key, string value)
		{
			return new HMACSHA256(key).ComputeHash(Encoding.UTF8.GetBytes(value));
		}

		private string HashContent(string content)
		{
			return ToHexString(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(content)));
		}

		/// <summary>This method relies on the [Canonical Form of a Request](http://docs.aws.amazon.com/general/latest/gr/sigv4-create-canonical-request.html).</summary>
		/// <param name="Request"><c>HttpRequestMessage</c> to sign.</param>
		/// <param name="Content">String content for request payload.</param>
		private void SignHttpRequestMessage(
			HttpRequestMessage Request, string Content)
		{
			var httpRequestHeaders = Request.Headers;
			var uri = Request.RequestUri;

			// Host is set explicitly so it appears in the header enumeration below and is
			// therefore signed.
			httpRequestHeaders.Host = uri.Host;

			var timestamp = DateTimeOffset.UtcNow;
			// Both stamps come from one UTC instant, so the x-amz-date header and the scope date
			// in the credential always agree.
			var amzDate = timestamp.ToString("yyyyMMddTHHmmssZ");
			var dateStamp = timestamp.ToString("yyyyMMdd");

			httpRequestHeaders.Add("x-amz-date", amzDate);
			httpRequestHeaders.Add("x-amz-security-token", this.sessionToken);
			// The content-hash header is added only for non-empty content. The canonical request
			// still ends with a payload hash in every case, using the hash of the empty string
			// when there is no content.
			if (!string.IsNullOrEmpty(Content))
				httpRequestHeaders.Add("x-amz-content-sha256", this.HashContent(Content));

			var stringBuilder = new StringBuilder();
			stringBuilder.Append($"{Request.Method?.ToString()}\n");
			// Each path segment is percent-encoded on its own and rejoined with '/', so the
			// slashes stay unescaped separators.
			stringBuilder.Append($"{string.Join("/", uri.AbsolutePath.Split(new[] { '/' }).Select(Uri.EscapeDataString))}\n");
			stringBuilder.Append($"{GetCanonicalQueryString(Request)}\n");

			var signedHeaders = new List<string>();
			// Headers are sorted by lowercase name with ordinal comparison. Each one contributes
			// "name:values", with values trimmed and comma-joined, and its name joins the signed
			// list in the same order.
			foreach (var header in httpRequestHeaders.OrderBy(h => h.Key.ToLower(), StringComparer.Ordinal))
			{
				stringBuilder.Append(header.Key.ToLower());
				stringBuilder.Append(":");
				stringBuilder.Append(string.Join(",", header.Value.Select(v => v.Trim())));
				stringBuilder.Append("\n");
				signedHeaders.Add(header.Key.ToLower());
			}

			// A blank line closes the header block. It is followed by the semicolon-joined signed
			// names and then the payload hash.
			stringBuilder.Append("\n");
			var signed = string.Join(";", signedHeaders);
			stringBuilder.Append($"{signed}\n");
			stringBuilder.Append(!string.IsNullOrEmpty(Content) ? this.HashContent(Content) : this.HashContent(string.Empty));

			// The string to sign holds the algorithm, the timestamp, the
			// date/region/service/aws4_request scope and the hex SHA-256 of the canonical request.
			var strArrays = new string[] {
				$"{AwsSigV4Signer.Algorithm}\n",
				amzDate,
				"\n",
				dateStamp,
				"/",
				this.region,
				"/",
				this.service,
				"/aws4_request\n",
				AwsSigV4Signer.ComputeSha256Hex(Encoding.UTF8.GetBytes(stringBuilder.ToString())) };

			var stringToSign = string.Concat(strArrays);

			// The key chain starts from "AWS4" plus the secret and applies HMAC over the date,
			// region, service and "aws4_request" in turn. A final HMAC over the string to sign, in
			// hex, is the signature.
			var S = FormatHash(HmacSha256(
				HmacSha256(HmacSha256(HmacSha256(
				HmacSha256(Encoding.UTF8.GetBytes($"AWS4{this.secretAccessKey}"), dateStamp), this.region),
				this.service), "aws4_request"), stringToSign));

			var Value = string.Concat(new string[] { dateStamp, "/", this.region, "/", this.service, "/aws4_request" });

			// Added without validation so the composed value is stored exactly as written.
			httpRequestHeaders.TryAddWithoutValidation(
				"Authorization",
				$"{AwsSigV4Signer.Algorithm} Credential={this.accessKeyId}/{Value} SignedHeaders={signed} Signature={S}");
		}

	#region Private Methods

		private static bool HttpRequestMethodIsPostOrPut(HttpMethod method)
			=> method == HttpMethod.Post || method == HttpMethod.Put;

	#endregion

	#endregion
	} // class
}
