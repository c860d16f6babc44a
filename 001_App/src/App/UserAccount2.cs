/*
 * Holds a minimal user account record, a numeric id plus login and name strings, as plain settable
 * properties with no validation. An unassigned id reads as 0, and the strings read as null.
 */
namespace App
{
    public sealed class UserAccount2
    {
        private long _id;

        private string _login;

        private string _name;

        public UserAccount2()
        {

        }

        public long id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }


        public string login
        {
            get
            {
                return this._login;
            }
            set
            {
                this._login = value;
            }
        }


        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }
    }
}
