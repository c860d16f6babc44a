using Talnelia._360Sync.Platform;
using Xunit;

namespace Sync.Tests.Platforms
{
    public class NewFormaTests
    {
        [Fact]
        public void ConnectionWithoutClientIdAsksForSignInInsteadOfConnecting()
        {
            var settings = new NewFormaConnectionSettings { ConnectionId = "nf1", UserName = "ana@example.com", ClientSecret = "" };

            UpsertConnectionResult result = new NewFormaBridge().UpsertConnection(settings);

            Assert.False(result.Success);
            Assert.Equal(true, result.ExtraInformation["authenticationRequestRequired"]);
            Assert.Equal("A client ID is required. ", result.DoNotAttemptReason);
        }
    }
}
