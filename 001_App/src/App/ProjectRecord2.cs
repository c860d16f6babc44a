/*
 * Describes one project with an identifier, name, number, type, capability strings and a flag for
 * whether it has a project folder. ProjectListResponse carries a list of these records. Every
 * property stores and returns its value unchanged.
 */
namespace App
{
    internal sealed class ProjectRecord2
    {
        private string _nrn;

        private string _name;

        /// <summary>
        /// Number is text, so leading zeros or non-digit characters are kept exactly as given.
        /// </summary>
        private string _number;

        /// <summary>
        /// An array, unlike the List capabilities on FolderListing3 and ItemEntry; the setter keeps
        /// the caller's array, so element changes made there also show here.
        /// </summary>
        private string[] _capabilities;

        private string _type;

        /// <summary>
        /// Defaults to false when never set.
        /// </summary>
        private bool _hasProjectFolder;

        public string Nrn
        {
            get
            {
                return _nrn;
            }
            set
            {
                _nrn = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string Number
        {
            get
            {
                return _number;
            }
            set
            {
                _number = value;
            }
        }

        public string[] Capabilities
        {
            get
            {
                return _capabilities;
            }
            set
            {
                _capabilities = value;
            }
        }

        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        public bool HasProjectFolder
        {
            get
            {
                return _hasProjectFolder;
            }
            set
            {
                _hasProjectFolder = value;
            }
        }
    }

}
