/*
 * Describes an HTTP request by its method, full URL and post body, all readable and writable.
 */
namespace App
{
    internal interface IHttpRequest
    {
        string HttpMethod { get; set; }
        string FullUrl { get; set; }
        string PostBody { get; set; }
    }
}
