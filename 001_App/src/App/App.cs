/*
 * Defines mutable data classes that Newtonsoft.Json reads from and writes to JSON about
 * submittals, along with their approvers, assignees, users, type, status, response and
 * specification section. Submittal is the root: its properties hold the other classes here,
 * directly or in lists, and Approver2 holds SubmittalResponse, so deserializing one Submittal
 * fills the whole nested graph. Each stored property only returns or sets its backing field, with
 * no checks, so any value, including null, passes through unchanged. Properties marked
 * JsonProperty use a snake_case key. The others bind by their own name, which Newtonsoft matches
 * without regard to case when reading.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace App
{
    /// <summary>
    /// Root record for one submittal. Nested objects and lists stay null until the JSON supplies
    /// them, so callers must check them before use; nothing here creates empty lists.
    /// </summary>
    public sealed 
            class Submittal
    {
        private long id;

        private bool isPrivate;

        private string revision;

        private DateTime createdAt;

        private DateTime updatedAt;

        private string description;

        private string title;

        private string number;

        private string formattedNumber;

        /// <summary>
        /// Only holds the current_revision flag as read; it is never compared with Revision.
        /// </summary>
        private bool currentRevision;

        /// <summary>
        /// Holds objects of the same element type as attachments, filled from a separate JSON key.
        /// </summary>
        private List<Attachment2> associatedAttachments;

        private List<Attachment2> attachments;

        private SubmittalType2 type;

        private List<Approver2> approvers;

        private SpecificationSection specificationSection;

        private SubmittalStatus status;

        /// <summary>
        /// The four dates below are nullable, so a JSON null or a missing key leaves null here. The
        /// non-nullable CreatedAt and UpdatedAt instead keep default(DateTime) when their keys are
        /// missing.
        /// </summary>
        private DateTime? submitBy;

        private DateTime? dueDate;

        private DateTime? receivedDate;

        private DateTime? requiredOnSiteDate;

        /// <summary>
        /// Stored as a nullable whole number and never converted or checked here.
        /// </summary>
        private long? leadTime;

        private UserSummary createdBy;

        /// <summary>
        /// A list because the JSON can name several assignees at once; an empty JSON array gives an
        /// empty list, while a missing key leaves null.
        /// </summary>
        private List<Assignee2> ballInCourt;

        private UserSummary submittalManager;

        /// <summary>
        /// This field and the next have no JsonProperty attribute, so they are filled only if the
        /// JSON has keys matching their property names.
        /// </summary>
        private string submittalFolderPath;

        private string submittalFileName;

        public long Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        /// <summary>
        /// Named Private while its field is isPrivate, because private is a C# keyword. Newtonsoft
        /// matches the JSON key against the property name, so a key such as private binds here when
        /// read.
        /// </summary>
        public bool Private
        {
            get
            {
                return this.isPrivate;
            }
            set
            {
                this.isPrivate = value;
            }
        }

        public string Revision
        {
            get
            {
                return this.revision;
            }
            set
            {
                this.revision = value;
            }
        }

        /// <summary>
        /// The attribute is needed because the property name CreatedAt would not match the
        /// created_at key.
        /// </summary>
        [JsonProperty("created_at")]
        public DateTime CreatedAt
        {
            get
            {
                return this.createdAt;
            }
            set
            {
                this.createdAt = value;
            }
        }

        [JsonProperty("updated_at")]
        public DateTime UpdatedAt
        {
            get
            {
                return this.updatedAt;
            }
            set
            {
                this.updatedAt = value;
            }
        }

        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                this.title = value;
            }
        }

        /// <summary>
        /// Number and FormattedNumber are two independent strings from separate keys; neither is
        /// derived from the other in this class.
        /// </summary>
        public string Number
        {
            get
            {
                return this.number;
            }
            set
            {
                this.number = value;
            }
        }

        [JsonProperty("formatted_number")]
        public string FormattedNumber
        {
            get
            {
                return this.formattedNumber;
            }
            set
            {
                this.formattedNumber = value;
            }
        }

        [JsonProperty("current_revision")]
        public bool CurrentRevision
        {
            get
            {
                return this.currentRevision;
            }
            set
            {
                this.currentRevision = value;
            }
        }

        /// <summary>
        /// Bound through associated_attachments, while Attachments below binds by its own name; the
        /// two lists are filled independently.
        /// </summary>
        [JsonProperty("associated_attachments")]
        public List<Attachment2> AssociatedAttachments
        {
            get
            {
                return this.associatedAttachments;
            }
            set
            {
                this.associatedAttachments = value;
            }
        }

        public List<Attachment2> Attachments
        {
            get
            {
                return this.attachments;
            }
            set
            {
                this.attachments = value;
            }
        }

        /// <summary>
        /// Computed on every read and never stored, so it reflects the current field values at that
        /// moment. With no setter, Newtonsoft can write it out when serializing but cannot fill it
        /// when reading.
        /// </summary>
        public string DisplayLabel
        {
            get
            {
                // Passes three values to InstanceHolder1332.Format: an endpoint constant, a string
                // looked up from StringTable by numeric key, and a value that
                // SubmittalIdAccessor.Format derives from this same submittal. Any change to the
                // submittal's fields can therefore change the result between reads.
                return InstanceHolder1332.Format(
                    ApiConstants.FilterEndpoints.FilterDownloadUrl,
                    StringTable.Get(228657),
                    SubmittalIdAccessor.Format(this));
            }
        }

        /// <summary>
        /// Holds a small object with only an id and a name, not an enum value.
        /// </summary>
        public SubmittalType2 Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }

        public List<Approver2> Approvers
        {
            get
            {
                return this.approvers;
            }
            set
            {
                this.approvers = value;
            }
        }

        [JsonProperty("specification_section")]
        public SpecificationSection SpecificationSection
        {
            get
            {
                return this.specificationSection;
            }
            set
            {
                this.specificationSection = value;
            }
        }

        /// <summary>
        /// Holds an object with its own id, name and status string; the inner Status property is
        /// separate from this property of the same name.
        /// </summary>
        [JsonProperty("status")]
        public SubmittalStatus Status
        {
            get
            {
                return this.status;
            }
            set
            {
                this.status = value;
            }
        }

        [JsonProperty("submit_by")]
        public DateTime? SubmitBy
        {
            get
            {
                return this.submitBy;
            }
            set
            {
                this.submitBy = value;
            }
        }

        [JsonProperty("due_date")]
        public DateTime? DueDate
        {
            get
            {
                return this.dueDate;
            }
            set
            {
                this.dueDate = value;
            }
        }

        [JsonProperty("received_date")]
        public DateTime? ReceivedDate
        {
            get
            {
                return this.receivedDate;
            }
            set
            {
                this.receivedDate = value;
            }
        }

        [JsonProperty("required_on_site_date")]
        public DateTime? RequiredOnSiteDate
        {
            get
            {
                return this.requiredOnSiteDate;
            }
            set
            {
                this.requiredOnSiteDate = value;
            }
        }

        /// <summary>
        /// A JSON null or a missing key leaves null, which is different from a lead time of zero.
        /// </summary>
        [JsonProperty("lead_time")]
        public long? LeadTime
        {
            get
            {
                return this.leadTime;
            }
            set
            {
                this.leadTime = value;
            }
        }

        /// <summary>
        /// CreatedBy and SubmittalManager share the UserSummary shape, so both carry just an id and
        /// a name.
        /// </summary>
        [JsonProperty("created_by")]
        public UserSummary CreatedBy
        {
            get
            {
                return this.createdBy;
            }
            set
            {
                this.createdBy = value;
            }
        }

        [JsonProperty("ball_in_court")]
        public List<Assignee2> BallInCourt
        {
            get
            {
                return this.ballInCourt;
            }
            set
            {
                this.ballInCourt = value;
            }
        }

        [JsonProperty("submittal_manager")]
        public UserSummary SubmittalManager
        {
            get
            {
                return this.submittalManager;
            }
            set
            {
                this.submittalManager = value;
            }
        }

        /// <summary>
        /// SubmittalFolderPath and SubmittalFileName are plain strings with no path or file-name
        /// checks in this class.
        /// </summary>
        public string SubmittalFolderPath
        {
            get
            {
                return this.submittalFolderPath;
            }
            set
            {
                this.submittalFolderPath = value;
            }
        }

        public string SubmittalFileName
        {
            get
            {
                return this.submittalFileName;
            }
            set
            {
                this.submittalFileName = value;
            }
        }
    }
}
namespace App
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;

    /// <summary>
    /// Minimal user reference with an id and a display name. Submittal uses it for its creator and
    /// manager, and Approver2 uses it for the responding user.
    /// </summary>
    public sealed 
            class UserSummary
    {
        private long id;

        private string name;

        public long Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
    }
}
namespace App
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;

    /// <summary>
    /// Entry in the Submittal's ball_in_court list; adds initials to the id and name that
    /// UserSummary carries.
    /// </summary>
    public sealed 
            class Assignee2
    {
        private long id;

        private string name;

        private string initials;

        public long Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public string Initials
        {
            get
            {
                return this.initials;
            }
            set
            {
                this.initials = value;
            }
        }
    }
}
namespace App
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;

    /// <summary>
    /// One approver row on a submittal, linking the person, their response and the related dates
    /// and attachments.
    /// </summary>
    public sealed 
            class Approver2
    {
        private long id;

        /// <summary>
        /// Has no JsonProperty attribute, so it binds only to a JSON key matching
        /// SubmittalResponseId when case is ignored, not to a snake_case key.
        /// </summary>
        private long submittalResponseId;

        private string approverType;

        private string comment;

        /// <summary>
        /// Distributed and ResponseRequired are non-nullable, so a missing key leaves false, which
        /// reads the same as an explicit false.
        /// </summary>
        private bool distributed;

        private SubmittalResponse response;

        private UserSummary user;

        /// <summary>
        /// Unlike Submittal's date fields, these three dates are non-nullable, so a missing key
        /// leaves DateTime.MinValue. Code that reads them must treat that value as "not set".
        /// </summary>
        private DateTime returnedDate;

        private DateTime sentDate;

        private DateTime dueDate;

        private bool responseRequired;

        /// <summary>
        /// AssociatedAttachments holds Attachment2 items, but Attachments holds ResourceLink2
        /// items, so the two lists cannot be merged or swapped without conversion.
        /// </summary>
        private List<Attachment2> associatedAttachments;

        private List<ResourceLink2> attachments;

        public long Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public long SubmittalResponseId
        {
            get
            {
                return this.submittalResponseId;
            }
            set
            {
                this.submittalResponseId = value;
            }
        }

        public string ApproverType
        {
            get
            {
                return this.approverType;
            }
            set
            {
                this.approverType = value;
            }
        }

        public string Comment
        {
            get
            {
                return this.comment;
            }
            set
            {
                this.comment = value;
            }
        }

        public bool Distributed
        {
            get
            {
                return this.distributed;
            }
            set
            {
                this.distributed = value;
            }
        }

        public SubmittalResponse Response
        {
            get
            {
                return this.response;
            }
            set
            {
                this.response = value;
            }
        }

        public UserSummary User
        {
            get
            {
                return this.user;
            }
            set
            {
                this.user = value;
            }
        }

        public DateTime ReturnedDate
        {
            get
            {
                return this.returnedDate;
            }
            set
            {
                this.returnedDate = value;
            }
        }

        public DateTime SentDate
        {
            get
            {
                return this.sentDate;
            }
            set
            {
                this.sentDate = value;
            }
        }

        public DateTime DueDate
        {
            get
            {
                return this.dueDate;
            }
            set
            {
                this.dueDate = value;
            }
        }

        public bool ResponseRequired
        {
            get
            {
                return this.responseRequired;
            }
            set
            {
                this.responseRequired = value;
            }
        }

        /// <summary>
        /// Uses the same JSON key as Submittal.AssociatedAttachments and the same element type.
        /// </summary>
        [JsonProperty("associated_attachments")]
        public List<Attachment2> AssociatedAttachments
        {
            get
            {
                return this.associatedAttachments;
            }
            set
            {
                this.associatedAttachments = value;
            }
        }

        public List<ResourceLink2> Attachments
        {
            get
            {
                return this.attachments;
            }
            set
            {
                this.attachments = value;
            }
        }
    }
}
namespace App
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;

    /// <summary>
    /// Submittal's type as an id and a name; matching on the type means comparing these values,
    /// since no enum is defined.
    /// </summary>
    public sealed 
            class SubmittalType2
    {
        private long id;

        private string name;

        public long Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
    }
}
namespace App
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;

    /// <summary>
    /// An approver's response, with a name and a separate considered string; both are stored as
    /// given, with no mapping to fixed values.
    /// </summary>
    public sealed 
            class SubmittalResponse
    {
        private long id;

        private string name;

        private string considered;

        public long Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public string Considered
        {
            get
            {
                return this.considered;
            }
            set
            {
                this.considered = value;
            }
        }
    }
}
namespace App
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;

    /// <summary>
    /// Status object for a submittal, carrying a name and a separate status string read from
    /// different JSON keys; neither is computed from the other.
    /// </summary>
    public sealed 
            class SubmittalStatus
    {
        private long id;

        private string name;

        private string status;

        public long Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public string Status
        {
            get
            {
                return this.status;
            }
            set
            {
                this.status = value;
            }
        }
    }
}
namespace App
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;

    /// <summary>
    /// Specification section referenced by a submittal, with a separate number, description and
    /// label taken from the JSON as given.
    /// </summary>
    public sealed 
            class SpecificationSection
    {
        private long id;

        /// <summary>
        /// Has no JsonProperty attribute, so it binds only to a key matching CurrentRevisionId when
        /// case is ignored. A missing key leaves 0.
        /// </summary>
        private long currentRevisionId;

        private string number;

        private string description;

        private string label;

        public long Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public long CurrentRevisionId
        {
            get
            {
                return this.currentRevisionId;
            }
            set
            {
                this.currentRevisionId = value;
            }
        }

        public string Number
        {
            get
            {
                return this.number;
            }
            set
            {
                this.number = value;
            }
        }

        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        /// <summary>
        /// Stored as its own string, not built from Number and Description, so it can differ from
        /// them if the JSON does.
        /// </summary>
        public string Label
        {
            get
            {
                return this.label;
            }
            set
            {
                this.label = value;
            }
        }
    }
}
