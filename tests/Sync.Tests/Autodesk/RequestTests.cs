using System.Collections.Generic;
using System.Security;
using System.Web;
using App;
using Talnelia._360Sync.WindowsSync.Utils;
using Xunit;

namespace Sync.Tests.Autodesk
{
    /// <summary>
    /// How the BIM 360 clients build what they send: the token form, the sealed values the token
    /// relay gets, the Glue request signature, and the update body that carries only changes.
    /// </summary>
    public class RequestTests
    {
        private static SecureString Secure(string text)
        {
            var secure = new SecureString();
            foreach (char c in text)
            {
                secure.AppendChar(c);
            }
            return secure;
        }

        [Fact]
        public void TokenFormCarriesTheClientCredentialsThenTheEncodedFields()
        {
            var session = new ForgeSession { Credentials = new ForgeCredentials2 { ClientId = "client 1", ClientSecret = Secure("s&cret") } };

            string form = TokenService.BuildForm(session, new Dictionary<string, string>
            {
                { "grant_type", "refresh_token" },
                { "refresh_token", "a+b/c=" },
            });

            Assert.Equal("client_id=client+1&client_secret=s%26cret&grant_type=refresh_token&refresh_token=" + HttpUtility.UrlEncode("a+b/c="), form);
        }

        [Fact]
        public void RelayValuesOpenWithTheKeyTheyWereSealedWith()
        {
            string sealedValue = ApiClient4.Transform("refresh-token-value", "key-1", true, true);

            Assert.NotEqual("refresh-token-value", sealedValue);
            Assert.DoesNotContain("+", sealedValue);
            Assert.DoesNotContain("/", sealedValue);
            Assert.Equal("refresh-token-value", ApiClient4.Transform(sealedValue, "key-1", false, true));
            Assert.Null(ApiClient4.Transform(null, "key-1", true, true));
        }

        [Fact]
        public void GlueSignatureIsTheLowerCaseMd5OfTheText()
        {
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", ApiClientBase2.EncodeValue("abc"));
            Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", ApiClientBase2.EncodeValue(""));
        }

        [Fact]
        public void SubmittalUpdateKeepsOnlyTheFieldsThatChanged()
        {
            var existing = new Submittal2 { Id = "s1", Title = "Doors", Status = "open", Revision = 2 };
            var incoming = new Submittal2 { Id = "s1", Title = "Doors and frames", Status = "open", Revision = 3 };

            Submittal2 update = ObjectManipulationHelper.RemoveMatchingProperties(incoming, existing);

            Assert.Equal("Doors and frames", update.Title);
            Assert.Equal(3, update.Revision);
            Assert.Null(update.Id);
            Assert.Null(update.Status);
        }
    }
}
