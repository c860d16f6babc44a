using Newtonsoft.Json;

namespace WelvaVia.Json
{
    /// <summary>
    /// Serialises any value to JSON text.
    /// </summary>
    internal static class JsonExtensions
    {
        internal static string ToJson(this object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
