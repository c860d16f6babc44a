/*
 * Holds a user's identifier and email address as two plain strings; neither is checked for format
 * or null, and both are null until set.
 */
namespace App
{
    internal sealed class UserInfo2
    {
        private string _nrn;

        private string _email;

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

        public string Email
        {
            get
            {
                return _email;
            }
            set
            {
                _email = value;
            }
        }

    }
}
