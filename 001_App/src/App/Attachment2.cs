/*
 * Holds one attachment record as plain settable properties: two numeric ids, a link, update and
 * attach times, file and display names, and a kind from ProcoreEnums.ProcoreAttachmentType. It has
 * no logic or validation, so whatever fills it decides its contents, such as a name-matching
 * deserializer reading these snake_case names as keys.
 */
namespace App
{
    public sealed class Attachment2
    {
        private long _id;

        private long _attachmentId;

        private string _url;

        private System.DateTime _updatedAt;

        private System.DateTime _attachedAt;

        private string _filename;

        private string _name;

        public Attachment2()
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


        public long attachment_id
        {
            get
            {
                return this._attachmentId;
            }
            set
            {
                this._attachmentId = value;
            }
        }


        public string url
        {
            get
            {
                return this._url;
            }
            set
            {
                this._url = value;
            }
        }


        /// <summary>
        /// The type is non-nullable, so this time and attached_at stay at DateTime.MinValue
        /// (0001-01-01 00:00) when nothing assigns them. Read that value as unset, not as a real
        /// time.
        /// </summary>
        public System.DateTime updated_at
        {
            get
            {
                return this._updatedAt;
            }
            set
            {
                this._updatedAt = value;
            }
        }


        public System.DateTime attached_at
        {
            get
            {
                return this._attachedAt;
            }
            set
            {
                this._attachedAt = value;
            }
        }


        public string filename
        {
            get
            {
                return this._filename;
            }
            set
            {
                this._filename = value;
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
        /// <summary>
        /// This auto-property has no backing field, unlike the rest of the class, and holds the
        /// enum's zero value until it is assigned, even if no member is defined for zero.
        /// </summary>
        public ProcoreEnums.ProcoreAttachmentType type { get; set; }
    }
}
