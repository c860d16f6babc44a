using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Linq;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Net.Http.Headers;

namespace App {
    /// <summary>
    /// Holds one file's details as plain fields with no checks, so every property keeps exactly
    /// what was last assigned. Unset strings and links stay null, numbers stay 0 and dates stay
    /// DateTime.MinValue. Code reading an instance has to tell these defaults apart from real
    /// values.
    /// </summary>
    public sealed class FileMetadata2 {

        // The raw JSON response string from the API
        private string rawJsonResponse;

        // The name of the file
        private string name;

        // The file size in bytes
        private long fileSize;

        // The unique identifier for the file
        private string id;

        // The resource type
        private string type;

        // The created at date
        private DateTime createTime;

        // The created by user name
        private string createUserName;

        // The created by user id
        private string createUserId;

        // The modified at date
        private DateTime lastModifiedTime;

        // The modified by user id
        private string lastModifiedUserId;

        // The modified by user name
        private string lastModifiedUserName;

        // The parentFolderId
        private string parentFolderId;

        // The versionNumber
        private int versionNumber;

        // The fileType
        private string fileType;

        // The SelfUrl
        private string selfUrl;

        // The forgeType
        private string forgeType;

        // The processState
        private string processState;

        // The extractionState
        private string extractionState;

        // The splittingStatus
        private string splittingState;

        // The reviewState
        private string reviewState;

        // The revisionDisplayLabel
        private string revisionDisplayLabel;

        // The item information
        private ResourceLink item;

        // The list of available derivatives for the file. It contains one item, named Output
        private ResourceLink derivatives;

        // The list of all available thumbnails for the file
        private ResourceLink thumbnails;

        // The list of storage monikers for the file
        private ResourceLink storage;

        // The review status
        private string reviewStatus;

        /// <summary>
        /// The constructor for thq v1 /files response JSON.
        /// </summary>
        public FileMetadata2() { }

        /// <summary>
        /// The raw JSON respnse string from the API.
        /// </summary>
        public string RawJsonResponse {
            get {
                return rawJsonResponse;
            }

            // Stored as given and never parsed here. Nothing keeps this text in step with the
            // other properties, so after a setter changes one of them the two can disagree.
            set {
                rawJsonResponse = value;
            }
        }

        /// <summary>
        /// The name of the file.
        /// </summary>
        public string Name {
            get {
                return name;
            }

            set {
                name = value;
            }
        }

        /// <summary>
        /// The file size in bytes.
        /// </summary>
        public long FileSize {
            get {
                return fileSize;
            }

            // A value of 0 may mean either an empty file or a size that was never set. Negative
            // values are not rejected.
            set {
                fileSize = value;
            }
        }

        /// <summary>
        /// The unique identifier for the file.
        /// </summary>
        public string Id {
            get {
                return id;
            }

            set {
                id = value;
            }
        }

        /// <summary>
        /// The resource type.
        /// </summary>
        public string Type {
            get {
                return type;
            }

            set {
                type = value;
            }
        }

        /// <summary>
        /// The create date.
        /// </summary>
        public DateTime CreateTime {
            get {
                return createTime;
            }

            // A value type, so a missing date is DateTime.MinValue rather than null. Test for that
            // value before comparing or ordering dates.
            set {
                createTime = value;
            }
        }

        /// <summary>
        /// The created by user name.
        /// </summary>
        public string CreateUserName {
            get {
                return createUserName;
            }

            set {
                createUserName = value;
            }
        }

        /// <summary>
        /// The created by user id.
        /// </summary>
        public string CreateUserId {
            get {
                return createUserId;
            }

            set {
                createUserId = value;
            }
        }

        /// <summary>
        /// The modified date.
        /// </summary>
        public DateTime LastModifiedTime {
            get {
                return lastModifiedTime;
            }

            // Also DateTime.MinValue when unset. Comparing it with CreateTime only makes sense
            // when both have been assigned.
            set {
                lastModifiedTime = value;
            }
        }

        /// <summary>
        /// The last modified by user id.
        /// </summary>
        public string LastModifiedUserId {
            get {
                return lastModifiedUserId;
            }

            set {
                lastModifiedUserId = value;
            }
        }

        /// <summary>
        /// The last modified by user name.
        /// </summary>
        public string LastModifiedUserName {
            get {
                return lastModifiedUserName;
            }

            set {
                lastModifiedUserName = value;
            }
        }

        /// <summary>
        /// The file parent folder identifier.
        /// </summary>
        public string ParentFolderId {
            get {
                return parentFolderId;
            }

            set {
                parentFolderId = value;
            }
        }

        /// <summary>
        /// The file version. 
        /// </summary>
        public int VersionNumber {
            get {
                return versionNumber;
            }

            // Defaults to 0 when unset. Nothing here checks that the number is positive or that it
            // rises across versions.
            set {
                versionNumber = value;
            }
        }

        /// <summary>
        /// The file extension type.
        /// </summary>
        public string FileType {
            get {
                return fileType;
            }

            set {
                fileType = value;
            }
        }

        /// <summary>
        /// The SelfUrl for a file.
        /// </summary>
        public string SelfUrl {
            get {
                return selfUrl;
            }

            set {
                selfUrl = value;
            }
        }

        /// <summary>
        /// The ForgeType for a file.
        /// </summary>
        public string ForgeType {
            get {
                return forgeType;
            }

            set {
                forgeType = value;
            }
        }

        /// <summary>
        /// The ProcessState for a file.
        /// </summary>
        public string ProcessState {
            get {
                return processState;
            }

            set {
                processState = value;
            }
        }

        /// <summary>
        /// The ExtractionState for a file.
        /// </summary>
        public string ExtractionState {
            get {
                return extractionState;
            }

            set {
                extractionState = value;
            }
        }

        /// <summary>
        /// The SplittingState for a file.
        /// </summary>
        public string SplittingState {
            get {
                return splittingState;
            }

            set {
                splittingState = value;
            }
        }

        /// <summary>
        /// The ReviewState for a file.
        /// </summary>
        public string ReviewState {
            get {
                return reviewState;
            }

            set {
                reviewState = value;
            }
        }

        /// <summary>
        /// The RevisionDisplayLabel for a file.
        /// </summary>
        public string RevisionDisplayLabel {
            get {
                return revisionDisplayLabel;
            }

            set {
                revisionDisplayLabel = value;
            }
        }

        /// <summary>
        /// The item information.
        /// </summary>
        public ResourceLink Item {
            get {
                return item;
            }

            // Stays null unless assigned, so follow this link only after a null check.
            set {
                item = value;
            }
        }

        /// <summary>
        /// The list of available derivatives for the file. It contains one item, named Output.
        /// </summary>
        public ResourceLink Derivatives {
            get {
                return derivatives;
            }

            // Holds a reference to the caller's object, not a copy. Changes made through either
            // reference are seen by both.
            set {
                derivatives = value;
            }
        }

        /// <summary>
        /// The list of all available thumbnails for the file.
        /// </summary>
        public ResourceLink Thumbnails {
            get {
                return thumbnails;
            }

            set {
                thumbnails = value;
            }
        }

        /// <summary>
        /// The list of storage monikers for the file.
        /// </summary>
        public ResourceLink Storage {
            // Assigned only by reference, and null until set, like the other links.
            get {
                return storage;
            }

            set {
                storage = value;
            }
        }

        /// <summary>
        /// The review status.
        /// </summary>
        public string ReviewStatus {
            get {
                return reviewStatus;
            }

            set {
                reviewStatus = value;
            }
        }

        /// <summary>
        /// The custom attributes of the version, as set when a tagged version is read.
        /// </summary>
        public List<CustomAttribute3> CustomAttributes { get; set; }
    }

    /// <summary>
    /// The object to manipulate a response from a paginated v1.1 service.
    /// </summary>
    internal sealed class FileListResponse {

        /// <summary>
        /// Null until assigned. A reply with no paging details leaves it null, not empty.
        /// </summary>
        private Pagination2 pagination;

        /// <summary>
        /// Null until assigned. Callers should handle both a null list and an empty one.
        /// </summary>
        private List<ItemAttribute> results;

        /// <summary>
        /// The series of pagination objects.
        /// </summary>
        public Pagination2 Pagination {
            get {
                return pagination;
            }

            set {
                pagination = value;
            }
        }

        /// <summary>
        /// The series of result objects.
        /// </summary>
        public List<ItemAttribute> Results {
            get {
                return results;
            }

            // Keeps the list reference it is given. Adding to or removing from the original list
            // later also changes Results.
            set {
                results = value;
            }
        }
    }

    /// <summary>
    /// The result of a v1.1 services API call.
    /// </summary>
    public sealed class IssuedBadge {

        private string id;

        private string name;

        /// <summary>
        /// DateTime.MinValue when unset, which is the same value a DateTime gets by default
        /// anywhere.
        /// </summary>
        private DateTime issuanceDate;

        private DateTime createdAt;

        private string createdBy;

        private string createdByName;

        /// <summary>
        /// Also DateTime.MinValue until set. Nothing enforces that UpdatedAt is not earlier than
        /// CreatedAt.
        /// </summary>
        private DateTime updatedAt;

        private string updatedBy;

        private string updatedByName;

        /// <summary>
        /// Null until assigned. Read it only after a null check.
        /// </summary>
        private BadgeCollection collection;

        /// <summary>
        /// Leaves every field at its default: null strings and collection, and DateTime.MinValue
        /// for the three dates.
        /// </summary>
        public IssuedBadge() { }

        /// <summary>
        /// The unique identifier for the folder.
        /// </summary>
        public string Id {
            get {
                return id;
            }

            // Any string is accepted, including null or an empty string. The format is not
            // checked.
            set {
                id = value;
            }
        }

        /// <summary>
        /// The folder name.
        /// </summary>
        public string Name {
            get {
                return name;
            }

            set {
                name = value;
            }
        }

        /// <summary>
        /// The issuance date.
        /// </summary>
        public DateTime IssuanceDate {
            get {
                return issuanceDate;
            }

            set {
                issuanceDate = value;
            }
        }

        /// <summary>
        /// The created at date.
        /// </summary>
        public DateTime CreatedAt {
            get {
                return createdAt;
            }

            set {
                createdAt = value;
            }
        }

        /// <summary>
        /// The created by user id.
        /// </summary>
        public string CreatedBy {
            get {
                return createdBy;
            }

            set {
                createdBy = value;
            }
        }

        /// <summary>
        /// The created by user name.
        /// </summary>
        public string CreatedByName {
            get {
                return createdByName;
            }

            set {
                createdByName = value;
            }
        }

        /// <summary>
        /// The updated at date.
        /// </summary>
        public DateTime UpdatedAt {
            get {
                return updatedAt;
            }

            set {
                updatedAt = value;
            }
        }

        /// <summary>
        /// The updated by user id.
        /// </summary>
        public string UpdatedBy {
            get {
                return updatedBy;
            }

            set {
                updatedBy = value;
            }
        }

        /// <summary>
        /// The updated by user name.
        /// </summary>
        public string UpdatedByName {
            get {
                return updatedByName;
            }

            set {
                updatedByName = value;
            }
        }

        /// <summary>
        /// The folder collection.
        /// </summary>
        public BadgeCollection Collection {
            get {
                return collection;
            }

            set {
                collection = value;
            }
        }
    }

    /// <summary>
    /// The result of a v1.1 services API call to retrieve folder details.
    /// </summary>
    public sealed class BadgeSummary {
        /// <summary>
        /// Guid.Empty when unset, so a zero identifier means nothing was assigned.
        /// </summary>
        private Guid id;

        private string name;

        private DateTime issuanceDate;

        /// <summary>
        /// False both when the source said false and when nothing was assigned. The two cases
        /// cannot be told apart here.
        /// </summary>
        private bool deleted;

        /// <summary>
        /// Creates a summary with every field at its default, as described above.
        /// </summary>
        public BadgeSummary() { }

        /// <summary>
        /// The unique identifier for the folder.
        /// </summary>
        public Guid Id {
            get {
                return id;
            }

            // No check against Guid.Empty, so an all-zero identifier is stored like any other.
            set {
                id = value;
            }
        }

        /// <summary>
        /// The folder name.
        /// </summary>
        public string Name {
            get {
                return name;
            }

            set {
                name = value;
            }
        }

        /// <summary>
        /// The issuance date.
        /// </summary>
        public DateTime IssuanceDate {
            get {
                return issuanceDate;
            }

            // Stored as given. The DateTimeKind of the assigned value is kept, so mixing local and
            // UTC values makes comparisons unreliable.
            set {
                issuanceDate = value;
            }
        }

        /// <summary>
        /// Is the folder deleted?
        /// </summary>
        public bool Deleted {
            get {
                return deleted;
            }

            set {
                deleted = value;
            }
        }
    }
}
