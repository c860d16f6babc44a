/*
 * Pairs a Key string with a Value string. SignedRequest keeps a list of these as its query
 * parameters, and neither side is checked or required to be non-null.
 */
namespace App
{
    internal sealed class NameValuePair
    {
        private string _key;

        private string _value;

        public string Key
        {
            get
            {
                return _key;
            }
            set
            {
                _key = value;
            }
        }

        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }
    }

}
