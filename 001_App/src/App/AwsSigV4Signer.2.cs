namespace App
{
	using System;
	using System.Linq;
	using System.Net.Http;

	internal sealed partial class AwsSigV4Signer
	{
		private static string ToHexString(byte[] data) => FormatHash(data);

		/// <summary>
		/// The query as SigV4 wants it: each name and value URI-encoded, the pairs sorted by name
		/// (then value) in ordinal order and joined with "&amp;"; empty when there is no query.
		/// </summary>
		private static string GetCanonicalQueryString(HttpRequestMessage request)
		{
			string query = request.RequestUri.Query.TrimStart('?');
			if (query.Length == 0)
				return string.Empty;
			return string.Join("&", query.Split('&')
				.Select(pair => pair.Split(new[] { '=' }, 2))
				.Select(parts => new
				{
					Name = Uri.EscapeDataString(Uri.UnescapeDataString(parts[0])),
					Value = parts.Length > 1 ? Uri.EscapeDataString(Uri.UnescapeDataString(parts[1])) : string.Empty
				})
				.OrderBy(p => p.Name, StringComparer.Ordinal)
				.ThenBy(p => p.Value, StringComparer.Ordinal)
				.Select(p => p.Name + "=" + p.Value));
		}
	}
}
