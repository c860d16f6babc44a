/*
 * Holds one discipline record: an optional id and position, a name, and a list of abbreviation
 * strings, all exposed through get/set properties with no checks or logic.
 */
namespace App
{
    public sealed class Discipline{
        private System.Nullable<long> _id;
        private string _name;
        private System.Nullable<int> _position;
        private System.Collections.Generic.List<string> _abbreviations;

        /// <summary>
        /// The constructor creates an empty list, so a new instance never starts with a null
        /// abbreviations value; the setter below can still replace it with null.
        /// </summary>
        public Discipline(){
        _abbreviations = new System.Collections.Generic.List<string>();
        }

        public System.Nullable<long> id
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

        public System.Nullable<int> position
        {
            get
            {
                return _position;
            }
            set
            {
                _position = value;
            }
        }

        public System.Collections.Generic.List<string> abbreviations
        {
            get
            {
                return _abbreviations;
            }
            set
            {
                _abbreviations = value;
            }
        }
    }
}
