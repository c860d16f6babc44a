/*
 * Holds a username and password as two plain settable strings; nothing here checks, hides or
 * clears either value.
 */
namespace Talnelia._360Sync.Platform
{
    public class LoginCredentials
    {
        #region Private Fields

        private string _username;
        private string _password;

        #endregion Private Fields

        #region Public Constructors

        public LoginCredentials()
        {
        }

        #endregion Public Constructors

        #region Public Properties

        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }

        /// <summary>
        /// The getter returns the password exactly as it was stored, as plain text.
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        #endregion Public Properties
    }
}
