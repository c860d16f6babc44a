/*
 * Wraps one FileRecord2 in its File property; SearchResults holds a list of these, and File is
 * null until set.
 */
namespace App
{
    internal sealed class SearchHit
    {
        private FileRecord2 _file;
        public FileRecord2 File
        {
            get
            {
                return _file;
            }
            set
            {
                _file = value;
            }
        }
    }
}
