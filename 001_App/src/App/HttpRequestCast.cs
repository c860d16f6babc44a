/*
 * Returns value as HttpWebRequest, or null when it is any other type.
 */
namespace App
{
    internal sealed class HttpRequestCast
    {
        internal static System.Net.HttpWebRequest As(object value) => value as System.Net.HttpWebRequest;
    }
}
