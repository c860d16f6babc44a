using App;
using WelvaVia.Logging;
using Xunit;

namespace Sync.Tests.Autodesk
{
    /// <summary>
    /// How the BIM 360 clients build what they send: the Glue request signature, and no request
    /// for a folder the session cannot find.
    /// </summary>
    public class RequestTests
    {
        /// <summary>
        /// Reaches the signature the Glue requests derive from their client base.
        /// </summary>
        private sealed class GlueRequest : ApiClientBase2
        {
            internal static string Sign(string apiKey, string apiSecret, string timestamp) => TransformText(apiKey, apiSecret, timestamp);
        }

        [Fact]
        public void GlueSignatureIsTheLowerCaseMd5OfKeySecretAndTimestamp()
        {
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", GlueRequest.Sign("a", "b", "c"));
            Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", GlueRequest.Sign("", "", ""));
        }

        [Fact]
        public void FolderContentsWithoutALoadedProjectIsAFailedReply()
        {
            ApiResponse2 reply = new Bim360Session(Logger.INSTANCE).GetFolderContents("Models");

            Assert.Equal(0, (int)reply.StatusCode);
            Assert.Contains("Models", reply.Message);
        }
    }
}
