using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
namespace App
{
    /// <summary>Adds a content part under a name to a multipart form.</summary>
    internal sealed class FormPartAdder
    {
        internal static void Add(MultipartFormDataContent form, HttpContent content, string name) => form.Add(content, name);
    }

    /// <summary>URL-encoded form content from name/value pairs.</summary>
    internal sealed class FormContentFactory
    {
        internal static FormUrlEncodedContent Invoke(IEnumerable<KeyValuePair<string, string>> fields) => new FormUrlEncodedContent(fields);
    }

    /// <summary>Adds a header to a request's headers, or a field to a form.</summary>
    internal sealed class FormFieldWriter
    {
        internal static void Set(WebHeaderCollection headers, string name, string value) => headers.Add(name, value);

        internal static void Invoke(WebHeaderCollection headers, string name, string value) => Set(headers, name, value);

        internal static void Call(WebHeaderCollection headers, string name, string value) => Set(headers, name, value);

        internal static void Add(Dictionary<string, string> form, string name, string value) => form.Add(name, value);
    }

    /// <summary>Sends a GET request with a completion option.</summary>
    internal sealed class HttpGetSender
    {
        internal static Task<HttpResponseMessage> Invoke(HttpClient client, string url, HttpCompletionOption option) => client.GetAsync(url, option);
    }

}
