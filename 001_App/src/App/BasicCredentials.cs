namespace App
{
    /// <summary>
    /// Login credentials of a Glue account; each With method returns the credentials so settings
    /// can be chained.
    /// </summary>
    internal interface BasicCredentials : IServerConfig<BasicCredentials>
    {
        string LoginName { get; set; }

        string Password { get; set; }

        string CompanyId { get; set; }

        string ApiKey { get; set; }

        string ApiSecret { get; set; }

        string AuthorizationToken { get; set; }

        string HttpMethod { get; set; }

        BasicCredentials WithPassword(string password);

        BasicCredentials WithCompanyId(string companyId);

        BasicCredentials WithApiKey(string apiKey);

        BasicCredentials WithApiSecret(string apiSecret);
    }
}
