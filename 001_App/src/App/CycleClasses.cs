/*
 * Two mutable data classes hold records that are read from or written to JSON with
 * Newtonsoft.Json: one describes a ticket and the other a comment. Every property just reads or
 * writes its own private backing field, with no validation, conversion or cross-field check, so
 * whatever the JSON carries is stored unchanged. Each property has an explicit JSON name, which
 * keeps the wire format fixed even if a C# member is renamed. The two classes share no state, and
 * an instance is built through its empty constructor and then filled property by property, so no
 * call order matters.
 */
using System;
namespace App
{
    /// <summary>
    /// Fields and properties pair one to one. Only the nullable members can report a value as
    /// absent; the plain int, bool and DateTime members read as 0, false or DateTime.MinValue when
    /// the JSON leaves their key out.
    /// </summary>
    internal sealed class Ticket
    {
        /// <summary>
        /// Each backing field is written only by its matching setter, so the object holds exactly
        /// what the last assignment or deserialization put there.
        /// </summary>
        private int tableType;
        private int assigneeId;
        private string guid;
        /// <summary>
        /// A three-state flag, where null means no value was supplied and is kept distinct from an
        /// explicit false. Readers must check HasValue before using Value, or call
        /// GetValueOrDefault.
        /// </summary>
        private System.Nullable<bool> deleteRequested;
        /// <summary>
        /// Unlike deleteRequested, this is a plain bool, so a missing key and an explicit false end
        /// up the same.
        /// </summary>
        private bool deleted;
        private string status;
        /// <summary>
        /// Both dates are nullable, so a record with no due or resolved date carries null instead
        /// of DateTime.MinValue. Comparisons against these dates must handle null first.
        /// </summary>
        private System.Nullable<System.DateTime> dateDue;
        private System.Nullable<System.DateTime> dateResolved;
        private int resolutionCompanyId;
        /// <summary>
        /// This is nullable while resolutionCompanyId is a plain int. A JSON null here deserializes
        /// cleanly, whereas a JSON null for the company ID fails, because Newtonsoft.Json cannot
        /// convert null to int.
        /// </summary>
        private System.Nullable<int> resolutionContactId;
        private int companyId;
        private string companyName;
        private int contactId;
        private string contactName;
        private string contactEMail;
        /// <summary>
        /// dateCreated and whenCreated are separate fields bound to separate JSON keys, and nothing
        /// here keeps them equal.
        /// </summary>
        private System.DateTime dateCreated;
        private int authorCompanyId;
        private string authorCompanyName;
        private int authorContactId;
        private string authorContactName;
        private int projectId;
        private System.DateTime whenCreated;
        private string createdBy;
        private int createdByContactId;
        private string createdByDisplayName;
        private System.DateTime lastModified;
        private string lastModifiedBy;
        private int sortOrder;
        
        /// <summary>
        /// The empty public constructor lets Newtonsoft.Json create the instance before it assigns
        /// each property from its matching JSON key.
        /// </summary>
        public Ticket()
        {
        }
        
        /// <summary>
        /// The attribute string, not the property name, is the JSON key written on output and bound
        /// on input. Changing it changes the output format and stops existing JSON from filling
        /// this property.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("TableType")]
        public int TableType
        {
            get
            {
                return this.tableType;
            }
            set
            {
                this.tableType = value;
            }
        }
        
        /// <summary>
        /// As with the other int IDs, a missing key leaves 0, so 0 cannot be told apart from an ID
        /// that was never sent.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("AssigneeID")]
        public int AssigneeID
        {
            get
            {
                return this.assigneeId;
            }
            set
            {
                this.assigneeId = value;
            }
        }
        
        /// <summary>
        /// The value is kept as a string, so no GUID format is checked or normalized. Two spellings
        /// of the same value, such as upper and lower case, compare unequal under ordinary string
        /// equality.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("GUID")]
        public string GUID
        {
            get
            {
                return this.guid;
            }
            set
            {
                this.guid = value;
            }
        }
        
        /// <summary>
        /// With the serializer's default null handling, an unset value is written back out as a
        /// JSON null rather than as false.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("DeleteRequested")]
        public System.Nullable<bool> DeleteRequested
        {
            get
            {
                return this.deleteRequested;
            }
            set
            {
                this.deleteRequested = value;
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("Deleted")]
        public bool Deleted
        {
            get
            {
                return this.deleted;
            }
            set
            {
                this.deleted = value;
            }
        }
        
        /// <summary>
        /// Status is free-form text: no set of allowed values is enforced, so any string, including
        /// null, is stored.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("Status")]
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
        
        /// <summary>
        /// Example: when DateDue is null, DateDue &lt; DateTime.Now evaluates to false through the
        /// lifted operator. An overdue check written that way silently skips tickets that have no
        /// due date.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("DateDue")]
        public System.Nullable<System.DateTime> DateDue
        {
            get
            {
                return this.dateDue;
            }
            set
            {
                this.dateDue = value;
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("DateResolved")]
        public System.Nullable<System.DateTime> DateResolved
        {
            get
            {
                return this.dateResolved;
            }
            set
            {
                this.dateResolved = value;
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("ResolutionCompanyID")]
        public int ResolutionCompanyID
        {
            get
            {
                return this.resolutionCompanyId;
            }
            set
            {
                this.resolutionCompanyId = value;
            }
        }
        
        /// <summary>
        /// Reading .Value while this is null throws InvalidOperationException, so callers should
        /// test HasValue first.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("ResolutionContactID")]
        public System.Nullable<int> ResolutionContactID
        {
            get
            {
                return this.resolutionContactId;
            }
            set
            {
                this.resolutionContactId = value;
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("CompanyID")]
        public int CompanyID
        {
            get
            {
                return this.companyId;
            }
            set
            {
                this.companyId = value;
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("CompanyName")]
        public string CompanyName
        {
            get
            {
                return this.companyName;
            }
            set
            {
                this.companyName = value;
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("ContactID")]
        public int ContactID
        {
            get
            {
                return this.contactId;
            }
            set
            {
                this.contactId = value;
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("ContactName")]
        public string ContactName
        {
            get
            {
                return this.contactName;
            }
            set
            {
                this.contactName = value;
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("ContactEMail")]
        public string ContactEMail
        {
            get
            {
                return this.contactEMail;
            }
            set
            {
                this.contactEMail = value;
            }
        }
        
        /// <summary>
        /// DateCreated is a non-nullable DateTime, so a JSON null under this key makes
        /// deserialization fail instead of leaving a default.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("DateCreated")]
        public System.DateTime DateCreated
        {
            get
            {
                return this.dateCreated;
            }
            set
            {
                this.dateCreated = value;
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("AuthorCompanyID")]
        public int AuthorCompanyID
        {
            get
            {
                return this.authorCompanyId;
            }
            set
            {
                this.authorCompanyId = value;
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("AuthorCompanyName")]
        public string AuthorCompanyName
        {
            get
            {
                return this.authorCompanyName;
            }
            set
            {
                this.authorCompanyName = value;
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("AuthorContactID")]
        public int AuthorContactID
        {
            get
            {
                return this.authorContactId;
            }
            set
            {
                this.authorContactId = value;
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("AuthorContactName")]
        public string AuthorContactName
        {
            get
            {
                return this.authorContactName;
            }
            set
            {
                this.authorContactName = value;
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("ProjectID")]
        public int ProjectID
        {
            get
            {
                return this.projectId;
            }
            set
            {
                this.projectId = value;
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("WhenCreated")]
        public System.DateTime WhenCreated
        {
            get
            {
                return this.whenCreated;
            }
            set
            {
                this.whenCreated = value;
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("CreatedBy")]
        public string CreatedBy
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
        
        [Newtonsoft.Json.JsonPropertyAttribute("CreatedByContactID")]
        public int CreatedByContactID
        {
            get
            {
                return this.createdByContactId;
            }
            set
            {
                this.createdByContactId = value;
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("CreatedByDisplayName")]
        public string CreatedByDisplayName
        {
            get
            {
                return this.createdByDisplayName;
            }
            set
            {
                this.createdByDisplayName = value;
            }
        }
        
        /// <summary>
        /// This holds only what the JSON or a caller last set. No setter in the class updates it
        /// when other properties change.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("LastModified")]
        public System.DateTime LastModified
        {
            get
            {
                return this.lastModified;
            }
            set
            {
                this.lastModified = value;
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("LastModifiedBy")]
        public string LastModifiedBy
        {
            get
            {
                return this.lastModifiedBy;
            }
            set
            {
                this.lastModifiedBy = value;
            }
        }

        /// <summary>
        /// SortOrder has no range check: negative numbers and values repeated across records are
        /// stored as given.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("SortOrder")]
        public int SortOrder
        {
            get
            {
                return this.sortOrder;
            }
            set
            {
                this.sortOrder = value;
            }
        }
    }

}

namespace App
{
    /// <summary>
    /// This comment record repeats Ticket's bookkeeping members under the same JSON names:
    /// TableType, GUID, both delete flags, ProjectID, and the created and modified stamps. The two
    /// are unrelated types, though, so code handling both must address each one separately. No
    /// field here refers to a ticket, so nothing in this class links a comment to its ticket.
    /// </summary>
    internal sealed class TicketComment
    {
        
        private int tableType;
        private int commentId;
        private string guid;
        private System.Nullable<bool> deleteRequested;
        private bool deleted;
        /// <summary>
        /// The comment body is held as a single string, with no length limit or trimming applied.
        /// </summary>
        private string comments;
        /// <summary>
        /// The last modifier's display name and contact ID are stored independently, so they can
        /// disagree with each other or with lastModifiedBy.
        /// </summary>
        private string lastModifiedByDisplayName;
        private int lastModifiedByContactId;
        private string type;
        private bool promoted;
        private int projectId;
        private System.DateTime whenCreated;
        private string createdBy;
        private int createdByContactId;
        private string createdByDisplayName;
        private System.DateTime lastModified;
        private string lastModifiedBy;
        
        /// <summary>
        /// The empty constructor plays the same role as Ticket's: the serializer creates the object
        /// first, then fills it.
        /// </summary>
        public TicketComment()
        {
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("TableType")]
        public int TableType
        {
            get
            {
                return this.tableType;
            }
            set
            {
                this.tableType = value;
            }
        }
        
        /// <summary>
        /// CommentID reads 0 when its key is absent, the same as the other int IDs.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("CommentID")]
        public int CommentID
        {
            get
            {
                return this.commentId;
            }
            set
            {
                this.commentId = value;
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("GUID")]
        public string GUID
        {
            get
            {
                return this.guid;
            }
            set
            {
                this.guid = value;
            }
        }
        
        /// <summary>
        /// As in Ticket.DeleteRequested, null, true and false are three distinct states here.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("DeleteRequested")]
        public System.Nullable<bool> DeleteRequested
        {
            get
            {
                return this.deleteRequested;
            }
            set
            {
                this.deleteRequested = value;
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("Deleted")]
        public bool Deleted
        {
            get
            {
                return this.deleted;
            }
            set
            {
                this.deleted = value;
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("Comments")]
        public string Comments
        {
            get
            {
                return this.comments;
            }
            set
            {
                this.comments = value;
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("LastModifiedByDisplayName")]
        public string LastModifiedByDisplayName
        {
            get
            {
                return this.lastModifiedByDisplayName;
            }
            set
            {
                this.lastModifiedByDisplayName = value;
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("LastModifiedByContactID")]
        public int LastModifiedByContactID
        {
            get
            {
                return this.lastModifiedByContactId;
            }
            set
            {
                this.lastModifiedByContactId = value;
            }
        }
        
        /// <summary>
        /// Inside this class the simple name Type resolves to this property before System.Type,
        /// which using System brings into scope. Any use of the reflection type here therefore has
        /// to be written System.Type. No fixed set of values is enforced for this string.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("Type")]
        public string Type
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
        
        /// <summary>
        /// Promoted is a plain bool, so false is both the default and the value for a missing key.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("Promoted")]
        public bool Promoted
        {
            get
            {
                return this.promoted;
            }
            set
            {
                this.promoted = value;
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("ProjectID")]
        public int ProjectID
        {
            get
            {
                return this.projectId;
            }
            set
            {
                this.projectId = value;
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("WhenCreated")]
        public System.DateTime WhenCreated
        {
            get
            {
                return this.whenCreated;
            }
            set
            {
                this.whenCreated = value;
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("CreatedBy")]
        public string CreatedBy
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
        
        [Newtonsoft.Json.JsonPropertyAttribute("CreatedByContactID")]
        public int CreatedByContactID
        {
            get
            {
                return this.createdByContactId;
            }
            set
            {
                this.createdByContactId = value;
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("CreatedByDisplayName")]
        public string CreatedByDisplayName
        {
            get
            {
                return this.createdByDisplayName;
            }
            set
            {
                this.createdByDisplayName = value;
            }
        }
        
        /// <summary>
        /// As in Ticket, this timestamp is not refreshed by any setter and holds only what was last
        /// assigned.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("LastModified")]
        public System.DateTime LastModified
        {
            get
            {
                return this.lastModified;
            }
            set
            {
                this.lastModified = value;
            }
        }
        
        /// <summary>
        /// This property is serialized under the same LastModifiedBy key as its counterpart in
        /// Ticket, so both classes write matching keys for their shared members.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("LastModifiedBy")]
        public string LastModifiedBy
        {
            get
            {
                return this.lastModifiedBy;
            }
            set
            {
                this.lastModifiedBy = value;
            }
        }
    }
}
