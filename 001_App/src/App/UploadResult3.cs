/*
 * Collects five strings for an upload: status, session identifier, upload URL, file identifier and
 * file name. Each is stored as given and is null until set.
 */
namespace App
{
    internal sealed class UploadResult3
    {
        /// <summary>
        /// Status is free text; no set of allowed values is enforced here.
        /// </summary>
        private string _status;

        private string _uploadSessionId;

        /// <summary>
        /// The URL is kept as a string, not a Uri, so it is never parsed or validated on
        /// assignment.
        /// </summary>
        private string _uploadUrl;

        private string _fileNrn;

        private string _fileName;

        public string Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }

        public string UploadSessionId
        {
            get
            {
                return _uploadSessionId;
            }
            set
            {
                _uploadSessionId = value;
            }
        }

        public string UploadUrl
        {
            get
            {
                return _uploadUrl;
            }
            set
            {
                _uploadUrl = value;
            }
        }

        public string FileNrn
        {
            get
            {
                return _fileNrn;
            }
            set
            {
                _fileNrn = value;
            }
        }

        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                _fileName = value;
            }
        }
    }
}
