/*
 * Represents one project file record as a mutable bag of properties, covering file metadata,
 * checkout state, versions, and drawing, RFI and submittal fields. Most properties use lowercase
 * snake_case names, so name-based Json.NET binding matches the JSON keys without attributes. A few
 * use JsonProperty to map PascalCase names to keys. The JsonIgnore properties at the end are never
 * read or written by Json.NET, so they exist only in memory. Nullable dates stay null when absent,
 * while numeric ids fall back to zero and flags to false. No member validates or derives any
 * other.
 */
using Talnelia.Procore.Dto;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using static App.ProcoreEnums;

namespace App
{
    public sealed class ProjectFile
    {
        private long _id;

        private string _name;

        /// <summary>
        /// _parentId is a plain long, so an absent parent leaves 0, which cannot be told apart from
        /// a real id of 0.
        /// </summary>
        private long _parentId;

        private long _size;

        private string _description;

        private string _discipline;

        /// <summary>
        /// These dates are Nullable&lt;DateTime&gt;, so an absent or null value stays null instead
        /// of becoming DateTime.MinValue. Check HasValue before using .Value, which throws
        /// InvalidOperationException when the value is null.
        /// </summary>
        private Nullable<DateTime> _updatedAt;

        private Nullable<DateTime> _createdAt;

        private Nullable<DateTime> _checkedOutUntil;

        private string _nameWithPath;

        private bool _private;

        private bool _isTracked;

        /// <summary>
        /// Checkout state is split across _checkedOutBy and _checkedOutUntil, and nothing keeps the
        /// two consistent, so one can be set while the other is null.
        /// </summary>
        private UserProfile2 _checkedOutBy;

        /// <summary>
        /// This array is null, not empty, when no versions were supplied. Its order is whatever the
        /// source gave, because nothing here sorts it.
        /// </summary>
        private FileVersion2[] _fileVersions;

        private long _legacyId;

        private bool _isDeleted;

        private DrawingSet _drawingSet;

        private bool _isAttachment;

        private Nullable<DateTime> _drawingDate;

        private Nullable<DateTime> _receivedDate;

        private string _drawingNumber;

        private string _drawingTitle;

        private string _status;

        private string _rfiSubject;


        /// <summary>
        /// Typed as Object, so this field takes whatever the serializer produces; under Json.NET
        /// that is a JObject, JArray or primitive value. Callers must inspect or cast it before
        /// use, and _customFields is handled the same way.
        /// </summary>
        private Object _sourceData;

        private string _submittalTitle;

        private string _submittalLabel;

        private string _selectedRevisionUrl;

        private Object _customFields;

        /// <summary>
        /// Keys are TypedName values, so lookups rely on TypedName's Equals and GetHashCode. The
        /// custom and default dictionaries are separate, and both start null.
        /// </summary>
        private System.Collections.Generic.Dictionary<TypedName, string> _itemCustomAttributes;

        private System.Collections.Generic.Dictionary<TypedName, string> _itemDefaultAttributes;

        public ProjectFile()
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

        public long parent_id
        {
            get
            {
                return this._parentId;
            }
            set
            {
                this._parentId = value;
            }
        }

        public long size
        {
            get
            {
                return this._size;
            }
            set
            {
                this._size = value;
            }
        }

        public string description
        {
            get
            {
                return this._description;
            }
            set
            {
                this._description = value;
            }
        }

        public string discipline
        {
            get
            {
                return this._discipline;
            }
            set
            {
                this._discipline = value;
            }
        }

        public Nullable<DateTime> updated_at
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

        public Nullable<DateTime> created_at
        {
            get
            {
                return this._createdAt;
            }
            set
            {
                this._createdAt = value;
            }
        }

        public Nullable<DateTime> checked_out_until
        {
            get
            {
                return this._checkedOutUntil;
            }
            set
            {
                this._checkedOutUntil = value;
            }
        }

        public string name_with_path
        {
            get
            {
                return this._nameWithPath;
            }
            set
            {
                this._nameWithPath = value;
            }
        }

        /// <summary>
        /// The @ only lets the keyword private serve as an identifier. The member's real name is
        /// private, and that is what reflection and name-based JSON binding see.
        /// </summary>
        public bool @private
        {
            get
            {
                return this._private;
            }
            set
            {
                this._private = value;
            }
        }

        public bool is_tracked
        {
            get
            {
                return this._isTracked;
            }
            set
            {
                this._isTracked = value;
            }
        }

        public UserProfile2 checked_out_by
        {
            get
            {
                return this._checkedOutBy;
            }
            set
            {
                this._checkedOutBy = value;
            }
        }

        public FileVersion2[] file_versions
        {
            get
            {
                return this._fileVersions;
            }
            set
            {
                this._fileVersions = value;
            }
        }


        public long legacy_id
        {
            get
            {
                return this._legacyId;
            }
            set
            {
                this._legacyId = value;
            }
        }

        public bool is_deleted
        {
            get
            {
                return this._isDeleted;
            }
            set
            {
                this._isDeleted = value;
            }
        }
        /// <summary>
        /// Because drawing_Set and is_Attachment use mixed case, Json.NET writes those exact keys.
        /// On read it falls back to case-insensitive matching, so a drawing_set key still binds
        /// here.
        /// </summary>
        public DrawingSet drawing_Set
        {
            get
            {
                return this._drawingSet;
            }
            set
            {
                this._drawingSet = value;
            }
        }
        public bool is_Attachment
        {
            get
            {
                return this._isAttachment;
            }
            set
            {
                this._isAttachment = value;
            }
        }
        public Nullable<DateTime> drawing_date
        {
            get
            {
                return this._drawingDate;
            }
            set
            {
                this._drawingDate = value;
            }
        }
        public Nullable<DateTime> received_date
        {
            get
            {
                return this._receivedDate;
            }
            set
            {
                this._receivedDate = value;
            }
        }
        public string drawing_number
        {
            get
            {
                return this._drawingNumber;
            }
            set
            {
                this._drawingNumber = value;
            }
        }
        public string drawing_title
        {
            get
            {
                return this._drawingTitle;
            }
            set
            {
                this._drawingTitle = value;
            }
        }
        public string status
        {
            get
            {
                return this._status;
            }
            set
            {
                this._status = value;
            }
        }
        public string rfi_subject
        {
            get
            {
                return this._rfiSubject;
            }
            set
            {
                this._rfiSubject = value;
            }
        }
        /// <summary>
        /// This auto-property has no backing field. It starts at the zero value of
        /// ProcoreAttachmentType and binds by its name, attachment_type.
        /// </summary>
        public ProcoreAttachmentType attachment_type { get; set; }
        public Object source_data
        {
            get
            {
                return this._sourceData;
            }
            set
            {
                this._sourceData = value;
            }
        }
        public string submittal_title
        {
            get
            {
                return this._submittalTitle;
            }
            set
            {
                this._submittalTitle = value;
            }
        }
        public string submittal_label
        {
            get
            {
                return this._submittalLabel;
            }
            set
            {
                this._submittalLabel = value;
            }
        }
        public string selected_revision_url
        {
            get
            {
                return this._selectedRevisionUrl;
            }
            set
            {
                this._selectedRevisionUrl = value;
            }
        }
        public Object custom_fields
        {
            get
            {
                return this._customFields;
            }
            set
            {
                this._customFields = value;
            }
        }

        /// <summary>
        /// These dictionaries have no attribute and are not ignored, so they take part in
        /// serialization under their PascalCase names, unlike the ignored properties below.
        /// </summary>
        public Dictionary<TypedName, string> ItemCustomAttributes
        {
            get
            {
                return this._itemCustomAttributes;
            }
            set
            {
                this._itemCustomAttributes = value;
            }
        }
        public System.Collections.Generic.Dictionary<TypedName, string> ItemDefaultAttributes
        {
            get
            {
                return this._itemDefaultAttributes;
            }
            set
            {
                this._itemDefaultAttributes = value;
            }
        }

        /// <summary>
        /// JsonIgnore makes Json.NET skip this property and the other ignored ones in both
        /// directions. After deserialization, AreaId is 0, the ignored strings are null and the
        /// flags are false until code sets them.
        /// </summary>
        [JsonIgnore]
        public long AreaId { get; set; }

        /// <summary>
        /// These attributes bind the PascalCase properties to the keys content_type and created_by,
        /// in the same way as the snake_case properties above.
        /// </summary>
        [JsonProperty("content_type")]
        public string ContentType { get; set; }

        [JsonProperty("created_by")]
        public UserProfile2 CreatedBy { get; set; }

        [JsonIgnore]
        public string DisplayName { get; set; }

        [JsonIgnore]
        public string Revision { get; set; }

        /// <summary>
        /// RevisionCode and LatestRevisionCode are independent values; nothing here compares them
        /// or derives one from the other.
        /// </summary>
        [JsonIgnore]
        public string RevisionCode { get; set; }

        [JsonIgnore]
        public string LatestRevisionCode { get; set; }

        /// <summary>
        /// IsSelected, IsDownloaded and IsLocked never come from or go to JSON, so a fresh
        /// deserialization resets them to false. Whatever tracks these states has to set them
        /// again.
        /// </summary>
        [JsonIgnore]
        public bool IsSelected { get; set; }

        [JsonIgnore]
        public bool IsDownloaded { get; set; }

        [JsonIgnore]
        public bool IsLocked { get; set; }
    }
}
