/*
 * Carries the values describing one drawing upload: drawing and received dates, a revision string,
 * an upload id string, a drawing id and a file name.
 */
namespace App
{
    public sealed class DrawingUpload{
        private System.Nullable<System.DateTime> _drawingDate;
        private System.Nullable<System.DateTime> _receivedDate;
        private string _revision;
        private string _uploadUuid;
        /// <summary>
        /// Held as a string, while DrawingRevision.drawing_id and Drawing2.id are long, so code
        /// moving values between them must convert.
        /// </summary>
        private string _drawingId;

        /// <summary>
        /// Properties here use PascalCase names, unlike the lowercase underscore names of the other
        /// classes, so the two styles don't line up by name.
        /// </summary>
        public System.Nullable<System.DateTime> DrawingDate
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

        public System.Nullable<System.DateTime> ReceivedDate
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

        public string Revision
        {
            get
            {
                return _revision;
            }
            set
            {
                _revision = value;
            }
        }

        public string UploadUUid
        {
            get
            {
                return _uploadUuid;
            }
            set
            {
                _uploadUuid = value;
            }
        }

        public string DrawingId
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

        public string FileName { get; set; }
    }
}
