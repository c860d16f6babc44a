/*
 * Extends WebClient so that each request it builds can receive a value read once from
 * ConstantTable in the constructor, and adds a static test that classes a byte array as compressed
 * using signature checks.
 */
namespace App
{
    internal sealed partial class DecompressingWebClient : global::System.Net.WebClient
    {
        private readonly int requestOption;

        private const int ZipSignature = 67324752;

        private const ushort GZipSignature = 35615;

        public DecompressingWebClient()
        {
            requestOption = ConstantTable.Get(68584);
        }

        protected override global::System.Net.WebRequest GetWebRequest(global::System.Uri address)
        {
            global::System.Net.WebRequest request = base.GetWebRequest(address);
            // The value is applied only when HttpRequestCast.As yields non-null; other requests
            // are returned unchanged.
            if (HttpRequestCast.As(request) != null)
            {
                HttpWebRequestTimeoutSetter.Invoke(HttpWebRequestCaster.Cast(request), requestOption);
            }
            return request;
        }

        internal static bool IsCompressedPayload(byte[] data)
        {
            // When IsGZip is true, the result is whether ConstantTable entry 68580 is nonzero;
            // otherwise it is IsZip's answer.
            if (!IsGZip(data))
            {
                return IsZip(data);
            }
            return ConstantTable.Get(68580) != 0;
        }
    }
}
