using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using App;
using Xunit;

namespace Sync.Tests.Storage
{
    /// <summary>Request signing of the storage clients (AWS Signature Version 4) and the S3 store's folder keys.</summary>
    public class S3Tests
    {
        private static readonly Credentials2 Credentials = new Credentials2 { AccessKeyId = "AKIDEXAMPLE", SecretAccessKey = "secret", SessionToken = "session", SignatureScope = "us-east-1" };

        private static string Hex(byte[] data) => string.Concat(data.Select(b => b.ToString("x2")));

        private static byte[] Hmac(byte[] key, string text) => new HMACSHA256(key).ComputeHash(Encoding.UTF8.GetBytes(text));

        [Fact]
        public void CreateSignedRequest_SignsCanonicalRequestWithDerivedKey()
        {
            HttpRequestMessage request = new AwsSigV4Signer(Credentials, "execute-api").CreateSignedRequest(HttpMethod.Post, "/files?b=2&a=1", "{}");

            string amzDate = request.Headers.GetValues("x-amz-date").Single();
            string date = amzDate.Substring(0, 8);
            string bodyHash = Hex(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("{}")));
            string canonical = "POST\n" + request.RequestUri.AbsolutePath + "\na=1&b=2\n"
                + "host:" + request.RequestUri.Host + "\nx-amz-content-sha256:" + bodyHash + "\nx-amz-date:" + amzDate + "\nx-amz-security-token:session\n\n"
                + "host;x-amz-content-sha256;x-amz-date;x-amz-security-token\n" + bodyHash;
            string scope = date + "/us-east-1/execute-api/aws4_request";
            string toSign = "AWS4-HMAC-SHA256\n" + amzDate + "\n" + scope + "\n" + Hex(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(canonical)));
            byte[] key = Hmac(Hmac(Hmac(Hmac(Encoding.UTF8.GetBytes("AWS4secret"), date), "us-east-1"), "execute-api"), "aws4_request");

            Assert.Equal("AWS4-HMAC-SHA256 Credential=AKIDEXAMPLE/" + scope + " SignedHeaders=host;x-amz-content-sha256;x-amz-date;x-amz-security-token Signature=" + Hex(Hmac(key, toSign)),
                request.Headers.GetValues("Authorization").Single());
        }

        [Fact]
        public void CreateSignedRequest_SendsOtherMethodsAsPostWithoutBodyHashHeader()
        {
            HttpRequestMessage request = new AwsSigV4Signer(Credentials).CreateSignedRequest(HttpMethod.Get, "/files");

            Assert.Equal(HttpMethod.Post, request.Method);
            Assert.Equal(new Uri(CloudClient.BaseUrl + "/files"), request.RequestUri);
            Assert.False(request.Headers.Contains("x-amz-content-sha256"));
            Assert.Contains("SignedHeaders=host;x-amz-date;x-amz-security-token ", request.Headers.GetValues("Authorization").Single());
        }

        [Fact]
        public void ResolvePath_TakesNoFolderWhoseKeyOnlyStartsWithTheName()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                // The bucket root holds one folder, "Reports/"; a PUT (the new folder key) is answered with an ETag.
                Task.Run(() =>
                {
                    while (listener.IsListening)
                    {
                        HttpListenerContext context = listener.GetContext();
                        byte[] body = Encoding.UTF8.GetBytes(context.Request.HttpMethod != "GET" ? "" : "<?xml version=\"1.0\" encoding=\"UTF-8\"?><ListBucketResult xmlns=\"http://s3.amazonaws.com/doc/2006-03-01/\"><Name>b</Name><Prefix></Prefix><KeyCount>1</KeyCount><MaxKeys>1000</MaxKeys><Delimiter>/</Delimiter><IsTruncated>false</IsTruncated><CommonPrefixes><Prefix>Reports/</Prefix></CommonPrefixes></ListBucketResult>");
                        context.Response.AddHeader("ETag", "\"e\"");
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                });
                var store = new S3FileStore { Connection = new S3Storage("key", "secret", url, true), BucketName = "b", CharsToReplace = new char[0], Log = new WelvaVia.Logging.Logger() };

                Assert.Equal("Report", store.ResolvePath("", "Report"));
            }
        }

        [Fact]
        public void StorageClientFactory_BuildsS3ClientForS3ProviderAndRefusesUnknownOnes()
        {
            Assert.IsType<S3Storage>(StorageClientFactory.Create(alleBex.CloudStorage.CloudStorageProvider.BackBlaze, null, "key", "secret", "us-east-1"));
            Assert.Throws<NotSupportedException>(() => StorageClientFactory.Create((alleBex.CloudStorage.CloudStorageProvider)7, "x"));
        }
    }
}
