/*
 * Holds a drawing area's id, name, description and a stored drawing count as plain get/set
 * properties.
 */
namespace App
{
    public sealed class DrawingArea{
        private long _id;
        private string _name;
        /// <summary>
        /// Stored value only: it is not computed from any collection, so it stays 0 until set and
        /// is not kept in step with any drawings this program holds.
        /// </summary>
        private int _drawingsCount;
        private string _description;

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

        public int drawings_count
        {
            get
            {
                return _drawingsCount;
            }
            set
            {
                _drawingsCount = value;
            }
        }

        public string description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }
    }
}
