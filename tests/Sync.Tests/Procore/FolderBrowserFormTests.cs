using System;
using App;
using Xunit;

namespace Sync.Tests.Procore
{
    /// <summary>
    /// The Procore folder picker, opened on the display Xvfb provides, as far as its hidden values
    /// (read as empty) let it.
    /// </summary>
    public class FolderBrowserFormTests
    {
        /// <summary>
        /// As written, with the hidden values empty: the picker's service cannot be made, because
        /// ApiClient2's type initializer sets its HttpClient timeout from a hidden value that reads
        /// 0; and the picker itself stops in InitializeComponent, because its image stream is read
        /// under a hidden resource name, so the image list is empty when its key names are set.
        /// </summary>
        [Fact]
        public void FolderBrowserStopsAtItsHiddenValues()
        {
            var credentials = new ApiCredentials { AccessToken = "token", CreatedAt = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), ExpiresIn = 3600 };

            TypeInitializationException ex = Assert.Throws<TypeInitializationException>(() => new ApiClient2(credentials));

            Assert.IsType<ArgumentOutOfRangeException>(ex.InnerException);
            Assert.Throws<IndexOutOfRangeException>(() => new FolderBrowserForm(null));
        }
    }
}
