using System;
using App;
using Talnelia._360Sync.Platform;
using Xunit;

namespace Sync.Tests.Platforms
{
    public class PlangridTests
    {
        [Fact]
        public void BuiltInCredentialsMustBeCompleteEachGapOnItsOwnLine()
        {
            var settings = new PlangridConnectionSettings { UserName = "ana@example.com", HasBuiltInCredentials = true, ClientId = " " };
            string reason;

            Assert.False(new PlangridIntegration(settings).ShouldAttemptConnection(null, null, out reason));
            string[] lines = reason.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Equal(3, lines.Length);
            Assert.Contains("client IDs", lines[0]);
            Assert.Contains("client secrets", lines[1]);
            Assert.Equal("Invalid or missing callback", lines[2]);
        }
    }
}
