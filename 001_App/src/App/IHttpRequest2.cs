namespace App
{
    /// <summary>
    /// A signed request ready to send: the address and the signed query.
    /// </summary>
    internal interface IHttpRequest2
    {
        string HttpMethod { get; set; }

        string FullUrl { get; set; }

        string AuthorizationToken { get; set; }
    }
}
