/*
 * Holds a user's numeric id, login and name as plain get/set properties with no checks.
 */
namespace App
{
    public sealed class User3{
        /// <summary>
        /// id reads 0 when unset; login and name are separate strings that start null and are not
        /// compared.
        /// </summary>
        private long _id;
        private string _login;
        private string _name;

        public long id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public string login
        {
            get
            {
                return _login;
            }
            set
            {
                _login = value;
            }
        }

        public string name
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
    }
}
