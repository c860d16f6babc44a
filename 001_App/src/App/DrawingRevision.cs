/*
 * Describes one revision of a drawing: its dates, ids, number and title, the PDF's size and
 * location, flags and a status, plus references to the DrawingSet, DrawingArea and Discipline
 * objects it belongs to. Every property is a plain get/set with no checks, so the instance holds
 * whatever the caller assigns. Drawing2 points to one of these through current_revision and reads
 * revision_number from it.
 */
namespace App
{
    public sealed class DrawingRevision{
        /// <summary>
        /// The three DateTime fields are nullable, so a missing date reads as null rather than as
        /// default(DateTime).
        /// </summary>
        private System.Nullable<System.DateTime> _drawingDate;
        /// <summary>
        /// Non-nullable like id, so unset values read as 0; the class does not resolve this to any
        /// object.
        /// </summary>
        private long _drawingId;
        private long _id;
        /// <summary>
        /// Two separate strings: number and revision_number are set independently, and
        /// Drawing2.Revision reads only revision_number.
        /// </summary>
        private string _number;
        /// <summary>
        /// Zero until set; no unit conversion or check against the file at pdf_url happens here.
        /// </summary>
        private long _pdfSize;
        private string _pdfUrl;
        private System.Nullable<System.DateTime> _receivedDate;
        private string _title;
        private System.Nullable<System.DateTime> _updatedAt;
        private bool _floorplan;
        private string _revisionNumber;
        /// <summary>
        /// These three are object references, not ids, and start null; code reading drawing_set,
        /// drawing_area or discipline has to handle a missing link.
        /// </summary>
        private DrawingSet _drawingSet;
        private DrawingArea _drawingArea;
        /// <summary>
        /// Set by the caller only; nothing here keeps it consistent with which revision a Drawing2
        /// names as current_revision.
        /// </summary>
        private bool _current;
        private Discipline _discipline;
        private string _status;

        public System.Nullable<System.DateTime> drawing_date
        {
            get
            {
                return _drawingDate;
            }
            set
            {
                _drawingDate = value;
            }
        }

        public long drawing_id
        {
            get
            {
                return _drawingId;
            }
            set
            {
                _drawingId = value;
            }
        }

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

        public long pdf_size
        {
            get
            {
                return _pdfSize;
            }
            set
            {
                _pdfSize = value;
            }
        }

        public string pdf_url
        {
            get
            {
                return _pdfUrl;
            }
            set
            {
                _pdfUrl = value;
            }
        }

        public System.Nullable<System.DateTime> received_date
        {
            get
            {
                return _receivedDate;
            }
            set
            {
                _receivedDate = value;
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

        public System.Nullable<System.DateTime> updated_at
        {
            get
            {
                return _updatedAt;
            }
            set
            {
                _updatedAt = value;
            }
        }

        public bool floorplan
        {
            get
            {
                return _floorplan;
            }
            set
            {
                _floorplan = value;
            }
        }

        public string revision_number
        {
            get
            {
                return _revisionNumber;
            }
            set
            {
                _revisionNumber = value;
            }
        }

        public DrawingSet drawing_set
        {
            get
            {
                return _drawingSet;
            }
            set
            {
                _drawingSet = value;
            }
        }

        public DrawingArea drawing_area
        {
            get
            {
                return _drawingArea;
            }
            set
            {
                _drawingArea = value;
            }
        }

        public bool current
        {
            get
            {
                return _current;
            }
            set
            {
                _current = value;
            }
        }

        public Discipline discipline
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

        public string status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }

        /// <summary>
        /// Auto-property with no backing field, unlike the others; it starts false, so a new
        /// revision is not visible until code sets it.
        /// </summary>
        public bool IsVisible { get; set; }
    }
}
