using System.IO;
using System.Xml.Serialization;
using Talnelia.Seldedex.Dto.Document;
using Xunit;

namespace Sync.Tests.Platforms
{
    public class SeldedexReplyTests
    {
        private static T Read<T>(string xml) => (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));

        [Fact]
        public void OnlyTheErrorDescriptionMakesAReplyAnError()
        {
            var withCodeOnly = Read<DocumentListsResponse>("<seldedexDataList><errorCode>7</errorCode><errorMessage>x</errorMessage></seldedexDataList>");
            var failed = Read<DocumentListsResponse>("<seldedexDataList><errorCode>7</errorCode><errorMessage>Denied</errorMessage><errorDescription>No access</errorDescription></seldedexDataList>");

            Assert.False(withCodeOnly.HasError);
            Assert.True(failed.HasError);
            Assert.Equal("Error Code : 7   | Error Message : Denied   | Error Description : No access", failed.ErrorString);
        }
    }
}
