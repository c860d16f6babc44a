/*
 * Two credential holders, one per provider: the Azure Blob one needs only a connection string,
 * while the S3 one carries an access key, a secret, a region and a Wasabi flag, matching the
 * fields of the connection settings classes.
 */
namespace Talnelia._360Sync.Platform
{
    public class AzureBlobCredentialsDto
    {
        private string _connectionString;
        public AzureBlobCredentialsDto()
        {
        }

        public string ConnectionString { get => _connectionString; set => _connectionString = value; }
    }

    public class AWSS3bCredentialsDto
    {
        private string _accessKey;
        private string _secretKey;
        private string _region;
        private bool _isWasabi;

        /// <summary>
        /// Unlike AWSS3ConnectionSettings, the strings here start null, not empty.
        /// </summary>
        public AWSS3bCredentialsDto()
        {
        }

        public string AccessKey { get => _accessKey; set => _accessKey = value; }
        public string SecretKey { get => _secretKey; set => _secretKey = value; }
        public string Region { get => _region; set => _region = value; }
        public bool IsWasabi { get => _isWasabi; set => _isWasabi = value; }
    }
}
