/*
 * Plain data holders that Newtonsoft.Json reads from and writes to JSON: an issue record, an image
 * file, a photo album and a contact. None of them has logic, and every property reads or writes
 * its own backing field or is an auto-property, so the JSON key each member uses is the behavior
 * that matters. Keys come from a JsonProperty attribute, from snake_case member names that already
 * match the payload, or from the plain member name. The classes share no state, and ImageFile
 * links to another type only through its CreatedBy object.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace App
{
    // Entidade principal
    public sealed class IssueRecord
    {
        /// <summary>
        /// Integer ids are non-nullable, so a key missing from the JSON leaves 0, and a JSON null
        /// for any of them makes Newtonsoft throw instead of storing a value. With default settings
        /// a 0 is still written out rather than omitted.
        /// </summary>
        private int _assigneeId;
        private int _contributingBehaviorId;
        private int _contributingConditionId;
        private int _checklistItemId;
        private int _coordinationIssueId;
        private int _createdById;
        private string _description;
        /// <summary>
        /// Because _dueDate is a non-nullable DateTime, an absent due_date leaves DateTime.MinValue
        /// and a null one fails deserialization, so "no date" can only be told apart by checking
        /// for MinValue.
        /// </summary>
        private DateTime _dueDate;
        private int _hazardId;
        private int _incidentActionId;
        private string _name;
        private int _number;
        private bool _personal;
        private string _priority;
        private int _specificationSectionId;
        private string _status;
        private int _tradeId;
        private int _typeId;
        /// <summary>
        /// List fields stay null until JSON or a caller supplies a list. The getters hand out the
        /// same instance, so adding to DistributionMemberIds or any other list here changes this
        /// record directly.
        /// </summary>
        private List<int> _distributionMemberIds;
        private int _locationId;
        /// <summary>
        /// _mtLocation holds strings while _locationId is a single int; each is serialized on its
        /// own, so nothing keeps the two consistent.
        /// </summary>
        private List<string> _mtLocation;
        private List<int> _drawingRevisionIds;
        private List<int> _fileVersionIds;
        private List<int> _formIds;
        private List<int> _imageIds;
        /// <summary>
        /// _uploadIds is the only id list typed as strings; the other id lists are ints.
        /// </summary>
        private List<string> _uploadIds;
        /// <summary>
        /// The properties over _sourceIssueId and _sourceIssueData carry JsonIgnore, so they travel
        /// with the object in memory only and a serialize-then-deserialize round trip comes back
        /// with both null.
        /// </summary>
        private string _sourceIssueId;
        private object _sourceIssueData;

        [JsonProperty("assignee_id")]
        public int AssigneeId
        {
            get { return _assigneeId; }
            set { _assigneeId = value; }
        }

        [JsonProperty("contributing_behavior_id")]
        public int ContributingBehaviorId
        {
            get { return _contributingBehaviorId; }
            set { _contributingBehaviorId = value; }
        }

        [JsonProperty("contributing_condition_id")]
        public int ContributingConditionId
        {
            get { return _contributingConditionId; }
            set { _contributingConditionId = value; }
        }

        [JsonProperty("checklist_item_id")]
        public int ChecklistItemId
        {
            get { return _checklistItemId; }
            set { _checklistItemId = value; }
        }

        [JsonProperty("coordination_issue_id")]
        public int CoordinationIssueId
        {
            get { return _coordinationIssueId; }
            set { _coordinationIssueId = value; }
        }

        [JsonProperty("created_by_id")]
        public int CreatedById
        {
            get { return _createdById; }
            set { _createdById = value; }
        }

        /// <summary>
        /// Description, Name, Number, Personal, Priority and Status have no JsonProperty, so their
        /// keys are the member names. Newtonsoft matches keys case-insensitively when reading, so
        /// "description" fills Description, but writing emits "Description" unless a contract
        /// resolver changes it.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        [JsonProperty("due_date")]
        public DateTime DueDate
        {
            get { return _dueDate; }
            set { _dueDate = value; }
        }

        [JsonProperty("hazard_id")]
        public int HazardId
        {
            get { return _hazardId; }
            set { _hazardId = value; }
        }

        [JsonProperty("incident_action_id")]
        public int IncidentActionId
        {
            get { return _incidentActionId; }
            set { _incidentActionId = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public int Number
        {
            get { return _number; }
            set { _number = value; }
        }

        public bool Personal
        {
            get { return _personal; }
            set { _personal = value; }
        }

        public string Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }

        [JsonProperty("specification_section_id")]
        public int SpecificationSectionId
        {
            get { return _specificationSectionId; }
            set { _specificationSectionId = value; }
        }

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        [JsonProperty("trade_id")]
        public int TradeId
        {
            get { return _tradeId; }
            set { _tradeId = value; }
        }

        [JsonProperty("type_id")]
        public int TypeId
        {
            get { return _typeId; }
            set { _typeId = value; }
        }

        [JsonProperty("distribution_member_ids")]
        public List<int> DistributionMemberIds
        {
            get { return _distributionMemberIds; }
            set { _distributionMemberIds = value; }
        }

        [JsonProperty("location_id")]
        public int LocationId
        {
            get { return _locationId; }
            set { _locationId = value; }
        }

        [JsonProperty("mt_location")]
        public List<string> MtLocation
        {
            get { return _mtLocation; }
            set { _mtLocation = value; }
        }

        [JsonProperty("drawing_revision_ids")]
        public List<int> DrawingRevisionIds
        {
            get { return _drawingRevisionIds; }
            set { _drawingRevisionIds = value; }
        }

        [JsonProperty("file_version_ids")]
        public List<int> FileVersionIds
        {
            get { return _fileVersionIds; }
            set { _fileVersionIds = value; }
        }

        [JsonProperty("form_ids")]
        public List<int> FormIds
        {
            get { return _formIds; }
            set { _formIds = value; }
        }

        [JsonProperty("image_ids")]
        public List<int> ImageIds
        {
            get { return _imageIds; }
            set { _imageIds = value; }
        }

        [JsonProperty("upload_ids")]
        public List<string> UploadIds
        {
            get { return _uploadIds; }
            set { _uploadIds = value; }
        }

        // Campos para controle de IDs (não serializados no JSON)
        [JsonIgnore]
        public string SourceIssueId
        {
            get { return _sourceIssueId; }
            set { _sourceIssueId = value; }
        }

        /// <summary>
        /// Typed as object, so any value fits and the reader must cast it back to whatever type was
        /// stored.
        /// </summary>
        [JsonIgnore]
        public object SourceIssueData
        {
            get { return _sourceIssueData; }
            set { _sourceIssueData = value; }
        }
    }

    /// <summary>
    /// Property names are lowercase snake_case so they match the JSON keys exactly without
    /// attributes; only ContentType and CreatedBy use JsonProperty because their C# names differ
    /// from the keys.
    /// </summary>
    public sealed class ImageFile
    {
        private long _id;
        private bool _private;
        private string _url;
        private string _thumbnailUrl;
        private int _size;
        private DateTime _createdAt;
        private DateTime _updatedAt;
        private DateTime? _takenAt;
        private string _description;
        private string _filename;
        private string _imageCategoryName;
        private long _imageCategoryId;
        private bool _permanentlyDeleted;
        private int _width;
        private int _height;

        public long id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// The @ prefix lets the C# keyword private serve as a property name, and the serialized
        /// key is "private" without the @.
        /// </summary>
        public bool @private
        {
            get { return _private; }
            set { _private = value; }
        }

        public string url
        {
            get { return _url; }
            set { _url = value; }
        }

        public string thumbnail_url
        {
            get { return _thumbnailUrl; }
            set { _thumbnailUrl = value; }
        }

        /// <summary>
        /// size is an int, so a JSON value above int.MaxValue cannot be stored and makes
        /// deserialization throw, while id is a long.
        /// </summary>
        public int size
        {
            get { return _size; }
            set { _size = value; }
        }

        public DateTime created_at
        {
            get { return _createdAt; }
            set { _createdAt = value; }
        }

        public DateTime updated_at
        {
            get { return _updatedAt; }
            set { _updatedAt = value; }
        }

        /// <summary>
        /// taken_at is the only nullable date here: a missing or null value stays null, whereas
        /// created_at and updated_at fall back to DateTime.MinValue when absent and fail on null.
        /// </summary>
        public DateTime? taken_at
        {
            get { return _takenAt; }
            set { _takenAt = value; }
        }

        public string description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string filename
        {
            get { return _filename; }
            set { _filename = value; }
        }

        public string image_category_name
        {
            get { return _imageCategoryName; }
            set { _imageCategoryName = value; }
        }

        public long image_category_id
        {
            get { return _imageCategoryId; }
            set { _imageCategoryId = value; }
        }

        public bool permanently_deleted
        {
            get { return _permanentlyDeleted; }
            set { _permanentlyDeleted = value; }
        }

        public int width
        {
            get { return _width; }
            set { _width = value; }
        }

        public int height
        {
            get { return _height; }
            set { _height = value; }
        }

        [JsonProperty("content_type")]
        public string ContentType { get; set; }

        /// <summary>
        /// CreatedBy is read as a nested UserProfile2 object and stays null when created_by is
        /// absent.
        /// </summary>
        [JsonProperty("created_by")]
        public UserProfile2 CreatedBy { get; set; }
    }

    /// <summary>
    /// Same naming scheme as ImageFile: lowercase members match the JSON keys directly, and only
    /// Description relies on JsonProperty to map to "description".
    /// </summary>
    public sealed class PhotoAlbum2
    {
        private long _id;
        private long _count;
        private string _coverPhoto;
        private DateTime _createdAt;
        private DateTime _updatedAt;
        private string _name;
        private long _position;

        public long id
        {
            get { return _id; }
            set { _id = value; }
        }

        public long count
        {
            get { return _count; }
            set { _count = value; }
        }

        /// <summary>
        /// cover_photo is a plain string rather than an ImageFile, so no nested object is parsed
        /// for it.
        /// </summary>
        public string cover_photo
        {
            get { return _coverPhoto; }
            set { _coverPhoto = value; }
        }

        public DateTime created_at
        {
            get { return _createdAt; }
            set { _createdAt = value; }
        }

        public DateTime updated_at
        {
            get { return _updatedAt; }
            set { _updatedAt = value; }
        }

        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public long position
        {
            get { return _position; }
            set { _position = value; }
        }

        [JsonProperty("description")]
        public string Description { get; set; }
    }

    /// <summary>
    /// No member has a JsonProperty attribute, so every key is the member name as written,
    /// including Job_Title and Mobile_Phone with their underscores. Reading still matches keys
    /// case-insensitively, so "job_title" fills Job_Title.
    /// </summary>
    public sealed class ContactInfo
    {
        private string _email;
        private string _firstName;
        private string _lastName;
        private long? _companyId;
        private string _jobTitle;
        private string _phone;
        private string _login;
        private string _address;
        private string _city;
        private string _countryCode;
        private string _mobilePhone;

        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }

        public string FirstName
        {
            get { return _firstName; }
            set { _firstName = value; }
        }

        public string LastName
        {
            get { return _lastName; }
            set { _lastName = value; }
        }

        /// <summary>
        /// CompanyId is nullable, so a contact with no company keeps null rather than 0.
        /// </summary>
        public long? CompanyId
        {
            get { return _companyId; }
            set { _companyId = value; }
        }

        public string Job_Title
        {
            get { return _jobTitle; }
            set { _jobTitle = value; }
        }

        public string Phone
        {
            get { return _phone; }
            set { _phone = value; }
        }

        public string Login
        {
            get { return _login; }
            set { _login = value; }
        }

        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        public string City
        {
            get { return _city; }
            set { _city = value; }
        }

        public string CountryCode
        {
            get { return _countryCode; }
            set { _countryCode = value; }
        }

        public string Mobile_Phone
        {
            get { return _mobilePhone; }
            set { _mobilePhone = value; }
        }

        // A contact sent as a new folder or file: its name, display name, path, date, key, owner,
        // status, content, description and the item it is created under.
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Path { get; set; }
        /// <summary>
        /// Date is nullable and stays null when absent, unlike ParentId below.
        /// </summary>
        public DateTime? Date { get; set; }
        public string Key { get; set; }
        public string Owner { get; set; }
        public string Status { get; set; }
        public string Content { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// ParentId is a non-nullable long, so an absent value reads as 0 and a JSON null fails
        /// deserialization.
        /// </summary>
        public long ParentId { get; set; }
    }
}
