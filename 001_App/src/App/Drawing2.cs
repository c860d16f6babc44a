/*
 * Describes a drawing by id, discipline name, number and title, with an obsolete flag and a
 * reference to its current DrawingRevision; two computed properties read the flag and that
 * revision's revision_number.
 */
namespace App
{
    public sealed class Drawing2{
        /// <summary>
        /// Non-nullable, so an unset id reads as 0.
        /// </summary>
        private long _id;
        /// <summary>
        /// Discipline is a plain string here, not the Discipline type that
        /// DrawingRevision.discipline holds, so nothing links the two.
        /// </summary>
        private string _discipline;
        private string _number;
        private string _title;
        private bool _obsolete;
        /// <summary>
        /// Starts null; nothing checks that the assigned revision's current flag is set or that its
        /// drawing_id equals id.
        /// </summary>
        private DrawingRevision _currentRevision;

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

        public string discipline
        {
            get
            {
                return _discipline;
            }
            set
            {
                _discipline = value;
            }
        }

        public string number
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

        public string title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
            }
        }

        public bool obsolete
        {
            get
            {
                return _obsolete;
            }
            set
            {
                _obsolete = value;
            }
        }

        public DrawingRevision current_revision
        {
            get
            {
                return _currentRevision;
            }
            set
            {
                _currentRevision = value;
            }
        }

        /// <summary>A drawing is active while it is not obsolete.</summary>
        public bool IsActive => !obsolete;

        /// <summary>Revision number of the current revision, when there is one.</summary>
        public string Revision => current_revision?.revision_number;
    }
}
