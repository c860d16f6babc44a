/*
 * Records which license version was last checked and whether the user has already been told about
 * it; both properties are settable and start as null and false.
 */
namespace Talnelia._360Sync.Platform
{
    public class LicenseVersionChecks
    {
        private string _licenseVersionChecked;
        private bool _isNotifiedToUser;

        public LicenseVersionChecks()
        {
        }

        public string LicenseVersionChecked { get => _licenseVersionChecked; set => _licenseVersionChecked = value; }
        public bool IsNotifiedToUser { get => _isNotifiedToUser; set => _isNotifiedToUser = value; }
    }
}
