/*
 * Holds three pieces of text about a file: content type, creation date and size. Each property
 * stores and returns exactly what was last assigned, with no parsing or checks.
 */
namespace App
{
    internal sealed class FileDetails
    {
        private string _contentType;

        private string _creationDate;

        /// <summary>
        /// Size is kept as a string here, unlike the int size on FileRecord2, so it must be parsed
        /// before any arithmetic.
        /// </summary>
        private string _sizeInBytes;

        public string ContentType
        {
            get
            {
                return _contentType;
            }
            set
            {
                _contentType = value;
            }
        }

        public string CreationDate
        {
            get
            {
                return _creationDate;
            }
            set
            {
                _creationDate = value;
            }
        }

        public string SizeInBytes
        {
            get
            {
                return _sizeInBytes;
            }
            set
            {
                _sizeInBytes = value;
            }
        }
    }

}
