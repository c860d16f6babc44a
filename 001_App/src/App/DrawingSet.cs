/*
 * Holds a drawing set's ids, name, ordering position, a code, and several timestamps;
 * DrawingRevision.drawing_set holds a reference to one instance. All members are plain get/set
 * properties.
 */
namespace App
{
    public sealed class DrawingSet{
        private long _id;
        /// <summary>
        /// project_id is non-nullable and reads 0 when unset, while company_id further down is
        /// nullable and reads null when unset.
        /// </summary>
        private long _projectId;
        private string _name;
        private System.Nullable<System.DateTime> _createdAt;
        private System.Nullable<System.DateTime> _updatedAt;
        /// <summary>
        /// date is a separate value from created_at and updated_at; the class never fills or
        /// compares any of them.
        /// </summary>
        private System.Nullable<System.DateTime> _date;
        /// <summary>
        /// Nullable like Discipline.position, so code that orders sets by it must decide where null
        /// values go.
        /// </summary>
        private System.Nullable<int> _position;
        private System.Nullable<long> _companyId;
        /// <summary>
        /// A fourth nullable timestamp, kept apart from updated_at with no rule linking the two.
        /// </summary>
        private System.Nullable<System.DateTime> _auditTransactionTimestamp;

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

        public System.Nullable<System.DateTime> created_at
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

        public System.Nullable<System.DateTime> date
        {
            get
            {
                return _date;
            }
            set
            {
                _date = value;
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

        public System.Nullable<long> company_id
        {
            get
            {
                return _companyId;
            }
            set
            {
                _companyId = value;
            }
        }

        public System.Nullable<System.DateTime> audit_transaction_timestamp
        {
            get
            {
                return _auditTransactionTimestamp;
            }
            set
            {
                _auditTransactionTimestamp = value;
            }
        }

        /// <summary>
        /// Auto-property without a backing field, unlike the members above; starts null and is not
        /// checked for format.
        /// </summary>
        public string code { get; set; }
    }
}
