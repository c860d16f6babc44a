using System;
using System.Web.Services.Protocols;
using System.Xml;
using Autodesk.Vault.Abstractions;
using Xunit;

namespace Autodesk.Vault.Abstractions.Tests
{
    public class ErrorCodesTests
    {
        private static string Lines(string text) => text.Replace(Environment.NewLine, "\n");

        [Fact]
        public void KnownErrorCodeGivesItsNameAndDescription()
        {
            string text = ErrorCodes.DisplayErrorMessage(new Exception("1013"), "Upload failed");

            Assert.Equal("Upload failed\n\n1013\n\nGetFileFailed\nCannot get file (file id is invalid).", Lines(text));
        }

        [Fact]
        public void UnknownCodeIsShownOnceAndHasNoDescription()
        {
            Assert.Equal("Timeout", ErrorCodes.GetErrorName("Timeout"));
            Assert.Equal("", ErrorCodes.GetErrorDescription("Timeout"));
            Assert.Equal("Upload failed\n\nTimeout", Lines(ErrorCodes.DisplayErrorMessage(new Exception("Timeout"), "Upload failed")));
        }

        [Fact]
        public void SoapFaultListsItsRestrictions()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<detail xmlns:sl='urn:sl'><sl:sldetail><sl:restrictions>"
                + "<sl:restriction sl:code='1001' /></sl:restrictions></sl:sldetail></detail>");
            var fault = new SoapException("1092", SoapException.ServerFaultCode, "", doc.DocumentElement);

            string text = Lines(ErrorCodes.DisplayErrorMessage(fault));

            Assert.Contains("1001 FileCheckedOut\n" + ErrorCodes.GetRestrictionDescription("1001"), text);
            Assert.StartsWith("1092\n\n" + ErrorCodes.GetErrorName("1092"), text);
        }
    }
}
