/*
 * Plain data carriers that Newtonsoft.Json fills from JSON and writes back out, with no logic
 * beyond getters and setters over private fields. Properties with a JsonProperty attribute bind to
 * the snake_case key it names. Properties without one are matched to keys by name, which
 * Newtonsoft does case-insensitively when reading. Issue4 is the largest shape here and nests the
 * smaller ones, so one deserialize call fills the whole object graph. Any key absent from the JSON
 * leaves its member at the type's default: null, 0 or false.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace App
{
    /// <summary>
    /// An id and name pair, bound from keys such as "id" and "name". Issue4 uses it for
    /// ContributingCondition.
    /// </summary>
    public sealed class ItemRef
    {
        private int id;
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
        private string name;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
    }
    /// <summary>
    /// Same shape as ItemRef but a separate type, used for Issue4.CreatedBy, so a change to one
    /// class does not reach the other.
    /// </summary>
    public sealed class UserRef
    {
        private int id;
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
        private string name;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
    }
    /// <summary>
    /// A nested type record with no JsonProperty on Id, Name, Category or Active, so those bind by
    /// case-insensitive name match.
    /// </summary>
    public sealed class IssueType3
    {
        private int id;
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
        private string name;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        private string category;
        public string Category
        {
            get
            {
                return category;
            }
            set
            {
                category = value;
            }
        }
        /// <summary>
        /// Only this member needs an explicit key, because "category_key" differs from CategoryKey
        /// by its underscore and not just by case.
        /// </summary>
        private string categoryKey;
        [JsonProperty("category_key")]
        public string CategoryKey
        {
            get
            {
                return categoryKey;
            }
            set
            {
                categoryKey = value;
            }
        }
        /// <summary>
        /// A missing "active" key leaves this false, so false cannot be told apart from an absent
        /// key.
        /// </summary>
        private bool active;
        public bool Active
        {
            get
            {
                return active;
            }
            set
            {
                active = value;
            }
        }
    }
    /// <summary>
    /// A wrapper for a JSON object whose only bound key is "attachments". The list stays null, not
    /// empty, when that key is absent.
    /// </summary>
    public sealed class AttachmentSet
    {
        private List<FileAttachment> attachments;
        [JsonProperty("attachments")]
        public List<FileAttachment> Attachments
        {
            get
            {
                return attachments;
            }
            set
            {
                attachments = value;
            }
        }
    }
    /// <summary>
    /// The main record, bound from one JSON object. Reference and list members stay null when their
    /// key is missing, so a caller must null-check them before use. Keys that no member names are
    /// skipped, given Newtonsoft's default missing-member handling.
    /// </summary>
    public sealed class Issue4
    {
        private int id;
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
        private VendorItem assignee;
        public VendorItem Assignee
        {
            get
            {
                return assignee;
            }
            set
            {
                assignee = value;
            }
        }
        /// <summary>
        /// Null when "attachments" is absent. An explicit empty array gives an empty list instead.
        /// </summary>
        private List<FileAttachment> attachments;
        [JsonProperty("attachments")]
        public List<FileAttachment> Attachments
        {
            get
            {
                return attachments;
            }
            set
            {
                attachments = value;
            }
        }
        /// <summary>
        /// Nullable, so a JSON null or a missing key both give null here. Newtonsoft's default date
        /// handling reads an ISO string ending in "Z" as a UTC DateTime.
        /// </summary>
        private DateTime? closedAt;
        [JsonProperty("closed_at")]
        public DateTime? ClosedAt
        {
            get
            {
                return closedAt;
            }
            set
            {
                closedAt = value;
            }
        }
        private NamedRef contributingBehavior;
        [JsonProperty("contributing_behavior")]
        public NamedRef ContributingBehavior
        {
            get
            {
                return contributingBehavior;
            }
            set
            {
                contributingBehavior = value;
            }
        }
        private ItemRef contributingCondition;
        [JsonProperty("contributing_condition")]
        public ItemRef ContributingCondition
        {
            get
            {
                return contributingCondition;
            }
            set
            {
                contributingCondition = value;
            }
        }
        /// <summary>
        /// Not nullable: a missing key gives DateTime.MinValue, and a JSON null makes Newtonsoft
        /// throw instead of deserializing.
        /// </summary>
        private DateTime createdAt;
        [JsonProperty("created_at")]
        public DateTime CreatedAt
        {
            get
            {
                return createdAt;
            }
            set
            {
                createdAt = value;
            }
        }
        private UserRef createdBy;
        [JsonProperty("created_by")]
        public UserRef CreatedBy
        {
            get
            {
                return createdBy;
            }
            set
            {
                createdBy = value;
            }
        }
        /// <summary>
        /// Integer lists such as this one and DrawingIds stay null when their key is missing.
        /// </summary>
        private List<int> currentDrawingRevisionIds;
        [JsonProperty("current_drawing_revision_ids")]
        public List<int> CurrentDrawingRevisionIds
        {
            get
            {
                return currentDrawingRevisionIds;
            }
            set
            {
                currentDrawingRevisionIds = value;
            }
        }
        /// <summary>
        /// Values are typed object, so with default settings a nested object becomes a JObject, an
        /// array becomes a JArray, and a whole number becomes a boxed long. For example, {"a": 3}
        /// stores 3L under "a", so a cast to int fails.
        /// </summary>
        private Dictionary<string, object> customFields;
        [JsonProperty("custom_fields")]
        public Dictionary<string, object> CustomFields
        {
            get
            {
                return customFields;
            }
            set
            {
                customFields = value;
            }
        }
        private DateTime? dateNotified;
        [JsonProperty("date_notified")]
        public DateTime? DateNotified
        {
            get
            {
                return dateNotified;
            }
            set
            {
                dateNotified = value;
            }
        }
        private DateTime? deletedAt;
        [JsonProperty("deleted_at")]
        public DateTime? DeletedAt
        {
            get
            {
                return deletedAt;
            }
            set
            {
                deletedAt = value;
            }
        }
        private string description;
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }
        private string descriptionRichText;
        [JsonProperty("description_rich_text")]
        public string DescriptionRichText
        {
            get
            {
                return descriptionRichText;
            }
            set
            {
                descriptionRichText = value;
            }
        }
        private List<int> drawingIds;
        [JsonProperty("drawing_ids")]
        public List<int> DrawingIds
        {
            get
            {
                return drawingIds;
            }
            set
            {
                drawingIds = value;
            }
        }
        /// <summary>
        /// Elements are object, so each JSON object in the array arrives as a JObject that the
        /// caller must read by key.
        /// </summary>
        private List<object> drawingRevisions;
        [JsonProperty("drawing_revisions")]
        public List<object> DrawingRevisions
        {
            get
            {
                return drawingRevisions;
            }
            set
            {
                drawingRevisions = value;
            }
        }
        private DateTime? dueDate;
        [JsonProperty("due_date")]
        public DateTime? DueDate
        {
            get
            {
                return dueDate;
            }
            set
            {
                dueDate = value;
            }
        }
        private string name;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        private string number;
        public string Number
        {
            get
            {
                return number;
            }
            set
            {
                number = value;
            }
        }
        /// <summary>
        /// False both when the key says false and when it is missing.
        /// </summary>
        private bool personal;
        public bool Personal
        {
            get
            {
                return personal;
            }
            set
            {
                personal = value;
            }
        }
        /// <summary>
        /// Typed object, so the runtime type depends on the JSON: a number gives a boxed long, a
        /// string gives a string, and an object gives a JObject. Callers must check the type before
        /// casting.
        /// </summary>
        private object priority;
        public object Priority
        {
            get
            {
                return priority;
            }
            set
            {
                priority = value;
            }
        }
        /// <summary>
        /// Read as a raw string, with no check against a fixed set of values.
        /// </summary>
        private string status;
        public string Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }
        /// <summary>
        /// The location path of the item, as issue sync compares it.
        /// </summary>
        public string Location { get; set; }
        private IssueType3 type;
        public IssueType3 Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }
        /// <summary>
        /// Like CreatedAt, it is non-nullable: a missing key yields DateTime.MinValue, and a JSON
        /// null throws.
        /// </summary>
        private DateTime updatedAt;
        [JsonProperty("updated_at")]
        public DateTime UpdatedAt
        {
            get
            {
                return updatedAt;
            }
            set
            {
                updatedAt = value;
            }
        }
    }
}
