/*
 * Holds one OffsetToken string, used as FolderListing3.Paging; the token is stored as given and is
 * null until set.
 */
namespace App
{
    internal sealed class PageCursor
    {
        private string _offsetToken;

        public string OffsetToken
        {
            get
            {
                return _offsetToken;
            }
            set
            {
                _offsetToken = value;
            }
        }
    }

}
