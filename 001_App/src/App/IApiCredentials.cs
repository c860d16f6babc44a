/*
 * Describes API connection credentials: settable company id, key, secret and authorization token,
 * plus a read-only login name.
 */
namespace App;

internal interface IApiCredentials : IServerConfig<IApiCredentials>
{
	string CompanyId { get; set; }

	string ApiKey { get; set; }

	string ApiSecret { get; set; }

	string AuthorizationToken { get; set; }

	string LoginName { get; }

	/// <summary>
	/// Each With method returns IApiCredentials, so setting calls can be chained.
	/// </summary>
	IApiCredentials WithCompanyId(string companyId);

	IApiCredentials WithApiKey(string apiKey);

	IApiCredentials WithApiSecret(string apiSecret);

	IApiCredentials WithAuthorizationToken(string authorizationToken);
}
