/*
 * Holds per-project settings and progress flags: ids of the project, creator and a drawing area,
 * creation and update times, email and deletion flags, a status and language string, and options
 * about filenames and revisions. Each member is a plain get/set property, so no flag affects
 * another and nothing enforces an order of changes.
 */
namespace App
{
    public sealed class ProjectSettings{
        private long _id;
        private long _projectId;
        private long _createdById;
        /// <summary>
        /// Unlike the nullable dates elsewhere, these two are plain DateTime, so an unset value
        /// reads as DateTime.MinValue rather than null; code testing for a missing time must
        /// compare against that.
        /// </summary>
        private System.DateTime _createdAt;
        private System.DateTime _updatedAt;
        /// <summary>
        /// All bools start false. error_email_sent and success_email_sent are separate fields, so
        /// nothing stops both being true at once; this class does not keep them exclusive.
        /// </summary>
        private bool _errorEmailSent;
        private bool _notifyOnSuccess;
        /// <summary>
        /// Plain flag with no lock or timestamp; setting it does not delete anything by itself.
        /// </summary>
        private bool _deletionInProgress;
        private bool _successEmailSent;
        /// <summary>
        /// A long id, not a DrawingArea reference, and 0 when unset; it can be matched against
        /// DrawingArea.id by value.
        /// </summary>
        private long _drawingAreaId;
        /// <summary>
        /// Free-form string with no fixed set of values checked here; null until assigned.
        /// </summary>
        private string _status;
        private bool _preAdaptiveComplete;
        /// <summary>
        /// Both option flags default to false, so a new settings object has them switched off until
        /// assigned.
        /// </summary>
        private bool _drawingNumberContainsRevision;
        private bool _getInfoFromFilename;
        /// <summary>
        /// Null until assigned; no format check is applied.
        /// </summary>
        private string _language;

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

        public long project_id
        {
            get
            {
                return _projectId;
            }
            set
            {
                _projectId = value;
            }
        }

        public long created_by_id
        {
            get
            {
                return _createdById;
            }
            set
            {
                _createdById = value;
            }
        }

        public System.DateTime created_at
        {
            get
            {
                return _createdAt;
            }
            set
            {
                _createdAt = value;
            }
        }

        public System.DateTime updated_at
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

        public bool error_email_sent
        {
            get
            {
                return _errorEmailSent;
            }
            set
            {
                _errorEmailSent = value;
            }
        }

        public bool notify_on_success
        {
            get
            {
                return _notifyOnSuccess;
            }
            set
            {
                _notifyOnSuccess = value;
            }
        }

        public bool deletion_in_progress
        {
            get
            {
                return _deletionInProgress;
            }
            set
            {
                _deletionInProgress = value;
            }
        }

        public bool success_email_sent
        {
            get
            {
                return _successEmailSent;
            }
            set
            {
                _successEmailSent = value;
            }
        }

        public long drawing_area_id
        {
            get
            {
                return _drawingAreaId;
            }
            set
            {
                _drawingAreaId = value;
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

        public bool pre_adaptive_complete
        {
            get
            {
                return _preAdaptiveComplete;
            }
            set
            {
                _preAdaptiveComplete = value;
            }
        }

        public bool drawing_number_contains_revision
        {
            get
            {
                return _drawingNumberContainsRevision;
            }
            set
            {
                _drawingNumberContainsRevision = value;
            }
        }

        public bool get_info_from_filename
        {
            get
            {
                return _getInfoFromFilename;
            }
            set
            {
                _getInfoFromFilename = value;
            }
        }

        public string language
        {
            get
            {
                return _language;
            }
            set
            {
                _language = value;
            }
        }
    }
}
