/*
 * Plain data holders for contacts with their phone and product access, form field options, issue
 * counts, stored files, file metadata with its URL sets, and resource links. Every type is a
 * sealed class whose properties read and write a field or an auto-property with no checks, so
 * unset references stay null and unset value types keep their defaults. The only logic is in
 * StoredFile2: its private StorageUrn setter, which Json.NET can reach through its JsonProperty
 * attribute, fills Urn only while Urn is null or empty. Types nest by reference: Contact holds a
 * PhoneDetails and lists of ProductAccess, and FileMetadata4 holds a SignedUrlSet and a
 * FileUrlSet.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace App
{
    /// <summary>
    /// Carries two groups of data side by side: backing-field properties for a person and their
    /// company, and auto-properties for a listed document. Nothing ties the two groups together, so
    /// a caller fills whichever group it needs and the rest stay null.
    /// </summary>
    public sealed class Contact
    {
        private string id;
        private string email;
        private string userId;
        private string firstName;
        private string lastName;
        /// <summary>
        /// Stays null until assigned rather than starting as an empty list, so code that iterates
        /// Products must check for null first; Permissions behaves the same way.
        /// </summary>
        private List<ProductAccess> products;
        private string companyId;
        private string companyName;
        private string addressLine1;
        private string city;
        private string country;
        /// <summary>
        /// Phone and PhoneNumber are stored separately, so setting PhoneNumber does not change
        /// Phone.Number, and Phone can be null even when PhoneNumber is set.
        /// </summary>
        private PhoneDetails phone;
        private string jobTitle;
        private string phoneNumber;
        public string Id
        {
            get { return this.id; }
            set { this.id = value; }
        }
        public string Email
        {
            get { return this.email; }
            set { this.email = value; }
        }
        public string UserId
        {
            get { return this.userId; }
            set { this.userId = value; }
        }
        public string FirstName
        {
            get { return this.firstName; }
            set { this.firstName = value; }
        }
        public string LastName
        {
            get { return this.lastName; }
            set { this.lastName = value; }
        }
        public List<ProductAccess> Products
        {
            get { return this.products; }
            set { this.products = value; }
        }
        public string CompanyId
        {
            get { return this.companyId; }
            set { this.companyId = value; }
        }
        public string CompanyName
        {
            get { return this.companyName; }
            set { this.companyName = value; }
        }
        public string AddressLine1
        {
            get { return this.addressLine1; }
            set { this.addressLine1 = value; }
        }
        public string City
        {
            get { return this.city; }
            set { this.city = value; }
        }
        public string Country
        {
            get { return this.country; }
            set { this.country = value; }
        }
        public PhoneDetails Phone
        {
            get { return this.phone; }
            set { this.phone = value; }
        }
        public string JobTitle
        {
            get { return this.jobTitle; }
            set { this.jobTitle = value; }
        }
        public string PhoneNumber
        {
            get { return this.phoneNumber; }
            set { this.phoneNumber = value; }
        }

        // A contact listed as a document of a folder: its name, path, date, size, author,
        // checksum, version, link, location, key, owner, status, details, description and the
        // permissions it is shared with.
        public string Name { get; set; }
        public string Path { get; set; }
        /// <summary>
        /// Nullable, so an absent date stays null rather than becoming DateTime.MinValue. Size
        /// below works the same way, which keeps a size of zero distinct from an unknown size.
        /// </summary>
        public DateTime? Date { get; set; }
        public long? Size { get; set; }
        public string Author { get; set; }
        public string Checksum { get; set; }
        public string Version { get; set; }
        public string Link { get; set; }
        public string Location { get; set; }
        public string Key { get; set; }
        public string Owner { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Typed as object, so whatever is assigned is kept unchanged; when filled by Json.NET
        /// deserialization, a JSON object or array arrives as a JToken, and readers must inspect or
        /// cast it.
        /// </summary>
        public object Details { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Uses the same ProductAccess type as Products, but these entries use Pattern and
        /// Operation while Products entries use Key and Access, so one instance may have only half
        /// of its properties set.
        /// </summary>
        public List<ProductAccess> Permissions { get; set; }
    }
    public sealed class PhoneDetails
    {
        private string number;
        private string phoneType;
        private string extension;
        public string Number
        {
            get { return this.number; }
            set { this.number = value; }
        }
        public string PhoneType
        {
            get { return this.phoneType; }
            set { this.phoneType = value; }
        }
        public string Extension
        {
            get { return this.extension; }
            set { this.extension = value; }
        }
    }
    /// <summary>
    /// Holds two independent pairs of properties; none is derived from another, and all four
    /// default to null.
    /// </summary>
    public sealed class ProductAccess
    {
        private string key;
        private string access;
        public string Key
        {
            get { return this.key; }
            set { this.key = value; }
        }
        public string Access
        {
            get { return this.access; }
            set { this.access = value; }
        }

        // A permission a document is shared with: the name pattern and the operation allowed.
        public string Pattern { get; set; }
        public string Operation { get; set; }
    }
    /// <summary>
    /// Offers three independent options for a field: a single Value, a string-keyed DropdownList
    /// and a DropdownRange integer array. None is required, and each stays null until set.
    /// </summary>
    public sealed class FieldOption2
    {
        private string value;
        private Dictionary<string, string> dropdownList;
        /// <summary>
        /// Stored exactly as given, with no check on length or order; for example, new[] { 5, 1 }
        /// is accepted unchanged.
        /// </summary>
        private int[] dropdownRange;
        public string Value
        {
            get { return this.value; }
            set { this.value = value; }
        }
        public Dictionary<string, string> DropdownList
        {
            get { return this.dropdownList; }
            set { this.dropdownList = value; }
        }
        public int[] DropdownRange
        {
            get { return this.dropdownRange; }
            set { this.dropdownRange = value; }
        }
    }
    /// <summary>
    /// The four counters are independent ints that default to 0. Nothing here keeps TotalIssues
    /// equal to the sum of the others, so with 3 successful, 1 failed and 2 skipped, TotalIssues
    /// still reads whatever was last assigned rather than 6.
    /// </summary>
    public sealed class IssueSummary
    {
        private int successfulIssues;
        private int failedIssues;
        private int skippedIssues;
        private int totalIssues;
        public int SuccessfulIssues
        {
            get { return this.successfulIssues; }
            set { this.successfulIssues = value; }
        }
        public int FailedIssues
        {
            get { return this.failedIssues; }
            set { this.failedIssues = value; }
        }
        public int SkippedIssues
        {
            get { return this.skippedIssues; }
            set { this.skippedIssues = value; }
        }
        public int TotalIssues
        {
            get { return this.totalIssues; }
            set { this.totalIssues = value; }
        }
    }
    /// <summary>
    /// Unlike the other types, each property is mapped to an explicit lower camel case JSON name,
    /// so renaming a C# property does not change the JSON names it reads and writes.
    /// </summary>
    public sealed class StoredFile2
    {
        private string id;
        private string urn;
        private string name;
        private string fileType;
        private string domainEntityId;
        [JsonPropertyAttribute("id")]
        public string Id
        {
            get { return this.id; }
            set { this.id = value; }
        }
        [JsonPropertyAttribute("urn")]
        public string Urn
        {
            get { return this.urn; }
            set { this.urn = value; }
        }
        /// <summary>
        /// Write-only and private: Json.NET still assigns it from storageUrn because of the
        /// attribute, but never writes it out because it has no getter. It acts as a fallback for
        /// Urn. If urn is "a" and storageUrn is "b", Urn ends as "a" in either order: with urn
        /// first the check below skips "b", and with storageUrn first "b" is set and then replaced
        /// by "a".
        /// </summary>
        [JsonPropertyAttribute("storageUrn")]
        private string StorageUrn
        {
            set
            {
                // Only an unset Urn is filled, so a non-empty Urn is never overwritten here. A urn
                // entry that comes later goes through the plain Urn setter, which has no such
                // check.
                if (string.IsNullOrEmpty(this.Urn))
                {
                    this.Urn = value;
                }
            }
        }
        [JsonPropertyAttribute("name")]
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        [JsonPropertyAttribute("fileType")]
        public string FileType
        {
            get { return this.fileType; }
            set { this.fileType = value; }
        }
        [JsonPropertyAttribute("domainEntityId")]
        public string DomainEntityId
        {
            get { return this.domainEntityId; }
            set { this.domainEntityId = value; }
        }
    }
    /// <summary>
    /// Has the same shape as FileUrlSet but is a separate type, so a value cannot move between
    /// SignedUrls and Urls without copying each property.
    /// </summary>
    public sealed class SignedUrlSet
    {
        private string fileUrl;
        private string thumbnailUrl;
        public string FileUrl
        {
            get { return this.fileUrl; }
            set { this.fileUrl = value; }
        }
        public string ThumbnailUrl
        {
            get { return this.thumbnailUrl; }
            set { this.thumbnailUrl = value; }
        }
    }
    /// <summary>
    /// Held by FileMetadata4.Urls and, like SignedUrlSet, both of its URLs default to null.
    /// </summary>
    public sealed class FileUrlSet
    {
        private string fileUrl;
        private string thumbnailUrl;
        public string FileUrl
        {
            get { return this.fileUrl; }
            set { this.fileUrl = value; }
        }
        public string ThumbnailUrl
        {
            get { return this.thumbnailUrl; }
            set { this.thumbnailUrl = value; }
        }
    }
    /// <summary>
    /// The field types decide what an absent value looks like. CreatedAt, UpdatedAt and
    /// UserCreatedAt fall back to DateTime.MinValue, Size to 0, and IsPublic and Locked to false,
    /// while DeletedAt, TakenAt, Latitude and Longitude are nullable and stay null.
    /// </summary>
    public sealed class FileMetadata4
    {
        private DateTime createdAt;
        private string createdBy;
        private DateTime? deletedAt;
        private string deletedBy;
        private string description;
        private string fileExtension;
        private string id;
        private bool isPublic;
        /// <summary>
        /// Latitude and Longitude are nullable separately, so one can be set without the other, and
        /// no range such as -90 to 90 is enforced.
        /// </summary>
        private double? latitude;
        private string locationId;
        private bool locked;
        private double? longitude;
        private string mediaType;
        /// <summary>
        /// A reference that is null until assigned, so reading SignedUrls.FileUrl on an instance
        /// without one throws NullReferenceException.
        /// </summary>
        private SignedUrlSet signedUrls;
        /// <summary>
        /// A double, unlike Contact.Size, which is a nullable long, so fractional values are
        /// accepted and zero cannot be told apart from unset.
        /// </summary>
        private double size;
        private DateTime? takenAt;
        private string title;
        private string type;
        private DateTime updatedAt;
        private string updatedBy;
        private FileUrlSet urls;
        private DateTime userCreatedAt;
        public DateTime CreatedAt
        {
            get { return this.createdAt; }
            set { this.createdAt = value; }
        }
        public string CreatedBy
        {
            get { return this.createdBy; }
            set { this.createdBy = value; }
        }
        public DateTime? DeletedAt
        {
            get { return this.deletedAt; }
            set { this.deletedAt = value; }
        }
        public string DeletedBy
        {
            get { return this.deletedBy; }
            set { this.deletedBy = value; }
        }
        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }
        public string FileExtension
        {
            get { return this.fileExtension; }
            set { this.fileExtension = value; }
        }
        public string Id
        {
            get { return this.id; }
            set { this.id = value; }
        }
        public bool IsPublic
        {
            get { return this.isPublic; }
            set { this.isPublic = value; }
        }
        public double? Latitude
        {
            get { return this.latitude; }
            set { this.latitude = value; }
        }
        public string LocationId
        {
            get { return this.locationId; }
            set { this.locationId = value; }
        }
        public bool Locked
        {
            get { return this.locked; }
            set { this.locked = value; }
        }
        public double? Longitude
        {
            get { return this.longitude; }
            set { this.longitude = value; }
        }
        public string MediaType
        {
            get { return this.mediaType; }
            set { this.mediaType = value; }
        }
        public SignedUrlSet SignedUrls
        {
            get { return this.signedUrls; }
            set { this.signedUrls = value; }
        }
        public double Size
        {
            get { return this.size; }
            set { this.size = value; }
        }
        public DateTime? TakenAt
        {
            get { return this.takenAt; }
            set { this.takenAt = value; }
        }
        public string Title
        {
            get { return this.title; }
            set { this.title = value; }
        }
        public string Type
        {
            get { return this.type; }
            set { this.type = value; }
        }
        public DateTime UpdatedAt
        {
            get { return this.updatedAt; }
            set { this.updatedAt = value; }
        }
        public string UpdatedBy
        {
            get { return this.updatedBy; }
            set { this.updatedBy = value; }
        }
        public FileUrlSet Urls
        {
            get { return this.urls; }
            set { this.urls = value; }
        }
        public DateTime UserCreatedAt
        {
            get { return this.userCreatedAt; }
            set { this.userCreatedAt = value; }
        }
    }
    /// <summary>
    /// Three string properties, all null by default, with no check that Url is well formed.
    /// </summary>
    public sealed class ResourceLink
    {
        private string id;
        private string type;
        private string url;
        public string Id
        {
            get { return this.id; }
            set { this.id = value; }
        }
        public string Type
        {
            get { return this.type; }
            set { this.type = value; }
        }
        public string Url
        {
            get { return this.url; }
            set { this.url = value; }
        }
    }
}
