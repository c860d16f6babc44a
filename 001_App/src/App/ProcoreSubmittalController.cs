/*
 * Plain data shapes for a submittal workflow: filters, approval requests, responses, custom
 * fields, full submittal log records and file-upload targets. None of them holds any logic;
 * callers fill their properties and Newtonsoft.Json reads or writes them. Only the approval and
 * upload types carry JsonProperty names. The others are written under their C# property names, and
 * absent values keep .NET defaults. An UploadTarget is read from a JSON reply and holds an
 * UploadFormFields with the signed form values to post along with the file.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace App
{
    /// <summary>
    /// Carries no JSON attributes, so Id, Name and Url are written under exactly those property
    /// names.
    /// </summary>
    public sealed class ResourceLink2
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
    }

    /// <summary>
    /// Lists start out null, so a caller that reads Statuses or Assignees without setting them gets
    /// null rather than an empty list.
    /// </summary>
    internal sealed class SubmittalFilter
    {
        private List<string> _statuses;
        private List<string> _assignees;
        private bool _responsesOnly;

        public List<string> Statuses
        {
            get => _statuses;
            set => _statuses = value;
        }

        public List<string> Assignees
        {
            get => _assignees;
            set => _assignees = value;
        }

        public bool ResponsesOnly
        {
            get => _responsesOnly;
            set => _responsesOnly = value;
        }
    }

    /// <summary>
    /// Writes as an object with one "approvers" array; if Approvers was never set, Newtonsoft's
    /// default settings write "approvers": null.
    /// </summary>
    public sealed class ApprovalRequest
    {
        private List<Approver> _approvers;

        [JsonProperty("approvers")]
        public List<Approver> Approvers
        {
            get => _approvers;
            set => _approvers = value;
        }
    }

    public sealed class Approver
    {
        private long _id;
        /// <summary>
        /// Nullable so an approver can exist with no linked response; with default settings a null
        /// here is written as "submittal_response_id": null rather than being left out.
        /// </summary>
        private long? _submittalResponseId;

        [JsonProperty("id")]
        public long Id
        {
            get => _id;
            set => _id = value;
        }

        [JsonProperty("submittal_response_id")]
        public long? SubmittalResponseId
        {
            get => _submittalResponseId;
            set => _submittalResponseId = value;
        }
    }

    /// <summary>
    /// Dates here are plain strings, so their format is whatever the caller puts in; nothing in
    /// this type parses or checks them.
    /// </summary>
    public sealed class SubmittalResponse2
    {
        /// <summary>
        /// Both arrays default to null; nothing here relates uploads to existing attachment ids,
        /// that pairing is up to the code that fills them.
        /// </summary>
        private string[] _attachmentsToUpload;
        private string[] _attachmentIds;
        private string _comment;
        private long _submittalResponseId;
        private string _sentDate;
        private string _returnedDate;

        public string[] AttachmentsToUpload
        {
            get => _attachmentsToUpload;
            set => _attachmentsToUpload = value;
        }

        public string[] AttachmentIds
        {
            get => _attachmentIds;
            set => _attachmentIds = value;
        }

        public string Comment
        {
            get => _comment;
            set => _comment = value;
        }

        public long SubmittalResponseId
        {
            get => _submittalResponseId;
            set => _submittalResponseId = value;
        }

        public string SentDate
        {
            get => _sentDate;
            set => _sentDate = value;
        }

        public string ReturnedDate
        {
            get => _returnedDate;
            set => _returnedDate = value;
        }
    }

    /// <summary>
    /// Key is a numeric id and Value is free text, so any typing of the value has to happen outside
    /// this class.
    /// </summary>
    public sealed class CustomField2
    {
        private long _key;
        private string _value;

        public long Key
        {
            get => _key;
            set => _key = value;
        }

        public string Value
        {
            get => _value;
            set => _value = value;
        }
    }

    /// <summary>
    /// Has no JSON attributes, so every property is written under its PascalCase C# name. Because
    /// the date and id fields are non-nullable value types, an unset date stays DateTime.MinValue
    /// and an unset id, time or count stays 0. When serialized, these defaults go out as real
    /// values, and a reader cannot tell them from deliberate ones.
    /// </summary>
    public sealed class SubmittalLog
    {
        private DateTime _actualDeliveryDate;
        private DateTime _confirmedDeliveryDate;
        private long _costCodeId;
        private long _bufferTime;
        private string _customTextarea_1;
        private string _customTextfield_1;
        private string _description;
        private long _designTeamReviewTime;
        /// <summary>
        /// Null until set; an empty array and a null array serialize differently ([] versus null).
        /// </summary>
        private long[] _distributionMemberIds;
        private DateTime _dueDate;
        private bool _forRecordOnly;
        private long _internalReviewTime;
        private DateTime _issueDate;
        private long _leadTime;
        private long _locationId;
        private string _number;
        /// <summary>
        /// Field named with a leading underscore because private is a C# keyword; the public
        /// property below is still spelled Private.
        /// </summary>
        private bool _private;
        private long[] _prostoreFileIds;
        private DateTime _receivedDate;
        private long _receivedFromId;
        private DateTime _requiredOnSiteDate;
        private long _responsibleContractorId;
        private string _revision;
        private string _scheduledTaskKey;
        private long _scheduledTaskId;
        private long _sourceSubmittalLogId;
        private long _specificationSectionId;
        private long _statusId;
        private long _subJobId;
        private DateTime _submitBy;
        private long _submittalManagerId;
        private long _submittalPackageId;
        private string _title;
        private string _type;

        public DateTime ActualDeliveryDate
        {
            get => _actualDeliveryDate;
            set => _actualDeliveryDate = value;
        }

        public DateTime ConfirmedDeliveryDate
        {
            get => _confirmedDeliveryDate;
            set => _confirmedDeliveryDate = value;
        }

        public long CostCodeId
        {
            get => _costCodeId;
            set => _costCodeId = value;
        }

        public long BufferTime
        {
            get => _bufferTime;
            set => _bufferTime = value;
        }

        public string CustomTextarea_1
        {
            get => _customTextarea_1;
            set => _customTextarea_1 = value;
        }

        public string CustomTextfield_1
        {
            get => _customTextfield_1;
            set => _customTextfield_1 = value;
        }

        public string Description
        {
            get => _description;
            set => _description = value;
        }

        public long DesignTeamReviewTime
        {
            get => _designTeamReviewTime;
            set => _designTeamReviewTime = value;
        }

        public long[] DistributionMemberIds
        {
            get => _distributionMemberIds;
            set => _distributionMemberIds = value;
        }

        public DateTime DueDate
        {
            get => _dueDate;
            set => _dueDate = value;
        }

        public bool ForRecordOnly
        {
            get => _forRecordOnly;
            set => _forRecordOnly = value;
        }

        public long InternalReviewTime
        {
            get => _internalReviewTime;
            set => _internalReviewTime = value;
        }

        public DateTime IssueDate
        {
            get => _issueDate;
            set => _issueDate = value;
        }

        public long LeadTime
        {
            get => _leadTime;
            set => _leadTime = value;
        }

        public long LocationId
        {
            get => _locationId;
            set => _locationId = value;
        }

        public string Number
        {
            get => _number;
            set => _number = value;
        }

        public bool Private
        {
            get => _private;
            set => _private = value;
        }

        public long[] ProstoreFileIds
        {
            get => _prostoreFileIds;
            set => _prostoreFileIds = value;
        }

        public DateTime ReceivedDate
        {
            get => _receivedDate;
            set => _receivedDate = value;
        }

        public long ReceivedFromId
        {
            get => _receivedFromId;
            set => _receivedFromId = value;
        }

        public DateTime RequiredOnSiteDate
        {
            get => _requiredOnSiteDate;
            set => _requiredOnSiteDate = value;
        }

        public long ResponsibleContractorId
        {
            get => _responsibleContractorId;
            set => _responsibleContractorId = value;
        }

        public string Revision
        {
            get => _revision;
            set => _revision = value;
        }

        public string ScheduledTaskKey
        {
            get => _scheduledTaskKey;
            set => _scheduledTaskKey = value;
        }

        public long ScheduledTaskId
        {
            get => _scheduledTaskId;
            set => _scheduledTaskId = value;
        }

        public long SourceSubmittalLogId
        {
            get => _sourceSubmittalLogId;
            set => _sourceSubmittalLogId = value;
        }

        public long SpecificationSectionId
        {
            get => _specificationSectionId;
            set => _specificationSectionId = value;
        }

        public long StatusId
        {
            get => _statusId;
            set => _statusId = value;
        }

        public long SubJobId
        {
            get => _subJobId;
            set => _subJobId = value;
        }

        public DateTime SubmitBy
        {
            get => _submitBy;
            set => _submitBy = value;
        }

        public long SubmittalManagerId
        {
            get => _submittalManagerId;
            set => _submittalManagerId = value;
        }

        public long SubmittalPackageId
        {
            get => _submittalPackageId;
            set => _submittalPackageId = value;
        }

        public string Title
        {
            get => _title;
            set => _title = value;
        }

        public string Type
        {
            get => _type;
            set => _type = value;
        }

        /// <summary>
        /// These auto-properties behave the same as the field-backed ones above; with no explicit
        /// backing field they also default to DateTime.MinValue and 0.
        /// </summary>
        public DateTime SentDate { get; set; }

        public DateTime ReturnedDate { get; set; }

        public long ResponsibleContactId { get; set; }

        public long SpecSection { get; set; }

        public long TypeId { get; set; }
    }

    /// <summary>
    /// Filled from a JSON upload-target reply. Uuid and Url map from lowercase keys and fields maps
    /// from the nested form object. ErrorMessage and Token are for the program's own use.
    /// </summary>
    public sealed class UploadTarget
    {
        private string _uuid;
        private string _url;
        private UploadFormFields _fields;

        [JsonProperty("uuid")]
        public string Uuid
        {
            get => _uuid;
            set => _uuid = value;
        }

        [JsonProperty("url")]
        public string Url
        {
            get => _url;
            set => _url = value;
        }

        /// <summary>
        /// The property is spelled in lowercase so that its default JSON name matches the "fields"
        /// key without an attribute; renaming it would stop the nested object from serializing
        /// under that key.
        /// </summary>
        public UploadFormFields fields
        {
            get => _fields;
            set => _fields = value;
        }

        /// <summary>
        /// JsonIgnore keeps this out of both reading and writing, so it is only ever set by code
        /// after or instead of a successful parse.
        /// </summary>
        [JsonIgnore]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Also JsonIgnore, so a token never comes from or goes into the upload-target JSON; it
        /// rides along with the object in memory only.
        /// </summary>
        [JsonIgnore]
        public string Token { get; set; }
    }

    /// <summary>
    /// Holds the form fields of a signed browser-style POST upload that uses AWS signature fields.
    /// The values are kept verbatim and must be sent back unchanged as form fields with the file,
    /// and the exact key spelling matters.
    /// </summary>
    public sealed class UploadFormFields
    {
        private string _key;
        private string _content_type;
        private string _content_disposition;
        private string _policy;
        private string _x_amz_credential;
        private string _x_amz_algorithm;
        private string _x_amz_date;
        private string _x_amz_signature;

        [JsonProperty("key")]
        public string Key
        {
            get => _key;
            set => _key = value;
        }

        /// <summary>
        /// The hyphenated JSON key cannot be a C# identifier, so the attribute maps "Content-Type"
        /// onto the underscored property name; the same applies to Content-Disposition and the
        /// x-amz-* fields below.
        /// </summary>
        [JsonProperty("Content-Type")]
        public string Content_Type
        {
            get => _content_type;
            set => _content_type = value;
        }

        [JsonProperty("Content-Disposition")]
        public string Content_Disposition
        {
            get => _content_disposition;
            set => _content_disposition = value;
        }

        /// <summary>
        /// Has no attribute and relies on its lowercase name to match the "policy" key, the same
        /// way fields does in UploadTarget.
        /// </summary>
        public string policy
        {
            get => _policy;
            set => _policy = value;
        }

        /// <summary>
        /// Together with policy, algorithm and date, these values form a signed set. Changing any
        /// one of them before posting makes the signature no longer match.
        /// </summary>
        [JsonProperty("x-amz-credential")]
        public string x_amz_credential
        {
            get => _x_amz_credential;
            set => _x_amz_credential = value;
        }

        [JsonProperty("x-amz-algorithm")]
        public string x_amz_algorithm
        {
            get => _x_amz_algorithm;
            set => _x_amz_algorithm = value;
        }

        [JsonProperty("x-amz-date")]
        public string x_amz_date
        {
            get => _x_amz_date;
            set => _x_amz_date = value;
        }

        [JsonProperty("x-amz-signature")]
        public string x_amz_signature
        {
            get => _x_amz_signature;
            set => _x_amz_signature = value;
        }
    }
}
