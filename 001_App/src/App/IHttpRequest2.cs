namespace App
{
    /// <summary>
    /// A signed request ready to send: the address, the signed query and the body.
    /// </summary>
    internal interface IHttpRequest2
    {
        string HttpMethod { get; set; }

        string FullUrl { get; set; }

        string PostBody { get; set; }

        string AuthorizationToken { get; set; }
    }
}
