namespace App
{
    // Request bodies the Forge clients serialize (anonymous objects in the client code). Each
    // property is named after the field of the record it is filled from; JSON-API bodies follow
    // the jsonapi / data / type / attributes / relationships layout.

    /// <summary>JSON-API document: version block and data block.</summary>
    internal sealed class JsonApiPayload<T1, T2>
    {
        public JsonApiPayload(T1 jsonapi, T2 data) { this.jsonapi = jsonapi; this.data = data; }
        public T1 jsonapi { get; }
        public T2 data { get; }
    }

    /// <summary>JSON-API version block.</summary>
    internal sealed class VersionEntry<T>
    {
        public VersionEntry(T version) { this.version = version; }
        public T version { get; }
    }

    /// <summary>JSON-API resource with attributes and relationships.</summary>
    internal sealed class DataEntry<T1, T2, T3>
    {
        public DataEntry(T1 type, T2 attributes, T3 relationships) { this.type = type; this.attributes = attributes; this.relationships = relationships; }
        public T1 type { get; }
        public T2 attributes { get; }
        public T3 relationships { get; }
    }

    /// <summary>Name attribute of a resource.</summary>
    internal sealed class IdEntry<T>
    {
        public IdEntry(T name) { this.name = name; }
        public T name { get; }
    }

    /// <summary>Parent relationship of a resource.</summary>
    internal sealed class RelationshipsEntry<T>
    {
        public RelationshipsEntry(T parent) { this.parent = parent; }
        public T parent { get; }
    }

    /// <summary>Data member wrapping one resource.</summary>
    internal sealed class DataEnvelope<T>
    {
        public DataEnvelope(T data) { this.data = data; }
        public T data { get; }
    }

    /// <summary>Reference to a resource by type and id.</summary>
    internal sealed class TypeIdPair<T1, T2>
    {
        public TypeIdPair(T1 type, T2 id) { this.type = type; this.id = id; }
        public T1 type { get; }
        public T2 id { get; }
    }

    /// <summary>Resource type with its attributes.</summary>
    internal sealed class TypedEntry<T1, T2>
    {
        public TypedEntry(T1 type, T2 attributes) { this.type = type; this.attributes = attributes; }
        public T1 type { get; }
        public T2 attributes { get; }
    }

    /// <summary>Attributes of a new folder-like entry.</summary>
    internal sealed class FourFieldEntry<T1, T2, T3, T4>
    {
        public FourFieldEntry(T1 name, T2 description, T3 category, T4 parentId) { this.name = name; this.description = description; this.category = category; this.parentId = parentId; }
        public T1 name { get; }
        public T2 description { get; }
        public T3 category { get; }
        public T4 parentId { get; }
    }

    /// <summary>One entry added under a parent.</summary>
    internal sealed class FieldTuple<T1, T2, T3, T4, T5>
    {
        public FieldTuple(T1 id, T2 type, T3 name, T4 title, T5 description) { this.id = id; this.type = type; this.name = name; this.title = title; this.description = description; }
        public T1 id { get; }
        public T2 type { get; }
        public T3 name { get; }
        public T4 title { get; }
        public T5 description { get; }
    }

    /// <summary>Entries added under one parent.</summary>
    internal sealed class EntityAttachments<T1, T2>
    {
        public EntityAttachments(T1 parentId, T2 entries) { this.parentId = parentId; this.entries = entries; }
        public T1 parentId { get; }
        public T2 entries { get; }
    }

    /// <summary>One resource reference: its type, kind and id.</summary>
    internal sealed class ResourceKey<T1, T2, T3>
    {
        public ResourceKey(T1 type, T2 kind, T3 id) { this.type = type; this.kind = kind; this.id = id; }
        public T1 type { get; }
        public T2 kind { get; }
        public T3 id { get; }
    }

    /// <summary>The resources of one batch entry.</summary>
    internal sealed class EntityHolder<T>
    {
        public EntityHolder(T resources) { this.resources = resources; }
        public T resources { get; }
    }

    /// <summary>Token request sent to the token relay; every value sealed with the key.</summary>
    internal sealed class TokenCredentials<T1, T2, T3, T4, T5>
    {
        public TokenCredentials(T1 clientId, T2 refreshToken, T3 code, T4 scope, T5 key) { this.clientId = clientId; this.refreshToken = refreshToken; this.code = code; this.scope = scope; this.key = key; }
        public T1 clientId { get; }
        public T2 refreshToken { get; }
        public T3 code { get; }
        public T4 scope { get; }
        public T5 key { get; }
    }

    /// <summary>A single value.</summary>
    internal sealed class ProjectKey<T>
    {
        public ProjectKey(T value) { this.value = value; }
        public T value { get; }
    }

    /// <summary>Company fields of a vendor profile.</summary>
    internal sealed class BusinessAddress<T1, T2, T3, T4, T5>
    {
        public BusinessAddress(T1 name, T2 trade, T3 addressLine1, T4 city, T5 phone) { this.name = name; this.trade = trade; this.addressLine1 = addressLine1; this.city = city; this.phone = phone; }
        public T1 name { get; }
        public T2 trade { get; }
        public T3 addressLine1 { get; }
        public T4 city { get; }
        public T5 phone { get; }
    }

    /// <summary>Access level granted to one product.</summary>
    internal sealed class KeyAccessPair<T1, T2>
    {
        public KeyAccessPair(T1 key, T2 access) { this.key = key; this.access = access; }
        public T1 key { get; }
        public T2 access { get; }
    }

    /// <summary>User fields of a contact.</summary>
    internal sealed class ContactDetails<T1, T2, T3, T4, T5, T6, T7>
    {
        public ContactDetails(T1 email, T2 firstName, T3 lastName, T4 city, T5 country, T6 phone, T7 jobTitle) { this.email = email; this.firstName = firstName; this.lastName = lastName; this.city = city; this.country = country; this.phone = phone; this.jobTitle = jobTitle; }
        public T1 email { get; }
        public T2 firstName { get; }
        public T3 lastName { get; }
        public T4 city { get; }
        public T5 country { get; }
        public T6 phone { get; }
        public T7 jobTitle { get; }
    }

    /// <summary>Company reference by id.</summary>
    internal sealed class CompanyKey<T>
    {
        public CompanyKey(T companyId) { this.companyId = companyId; }
        public T companyId { get; }
    }

    /// <summary>Task with its name and content.</summary>
    internal sealed class CategoryRecord<T1, T2, T3>
    {
        public CategoryRecord(T1 enabled, T2 name, T3 content) { this.enabled = enabled; this.name = name; this.content = content; }
        public T1 enabled { get; }
        public T2 name { get; }
        public T3 content { get; }
    }

    /// <summary>Group member by name and id.</summary>
    internal sealed class TitledIdentifier<T1, T2>
    {
        public TitledIdentifier(T1 name, T2 id) { this.name = name; this.id = id; }
        public T1 name { get; }
        public T2 id { get; }
    }

    /// <summary>One request value.</summary>
    internal sealed class ValueRecord<T>
    {
        public ValueRecord(T value) { this.value = value; }
        public T value { get; }
    }

    /// <summary>Search by key in a field.</summary>
    internal sealed class EntryKey<T1, T2, T3>
    {
        public EntryKey(T1 key, T2 field, T3 content) { this.key = key; this.field = field; this.content = content; }
        public T1 key { get; }
        public T2 field { get; }
        public T3 content { get; }
    }

    /// <summary>Upload flag.</summary>
    internal sealed class UploadState<T>
    {
        public UploadState(T uploaded) { this.uploaded = uploaded; }
        public T uploaded { get; }
    }

    /// <summary>Fields of a new submittal item.</summary>
    internal sealed class CreateItemRequest<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15>
    {
        public CreateItemRequest(T1 title, T2 revision, T3 typeId, T4 dueDate, T5 updatedAt, T6 createdAt, T7 specId, T8 subsection, T9 description, T10 priority, T11 manager, T12 name, T13 status, T14 subcontractor, T15 packageId)
        {
            this.title = title; this.revision = revision; this.typeId = typeId; this.dueDate = dueDate; this.updatedAt = updatedAt; this.createdAt = createdAt; this.specId = specId; this.subsection = subsection;
            this.description = description; this.priority = priority; this.manager = manager; this.name = name; this.status = status; this.subcontractor = subcontractor; this.packageId = packageId;
        }
        public T1 title { get; }
        public T2 revision { get; }
        public T3 typeId { get; }
        public T4 dueDate { get; }
        public T5 updatedAt { get; }
        public T6 createdAt { get; }
        public T7 specId { get; }
        public T8 subsection { get; }
        public T9 description { get; }
        public T10 priority { get; }
        public T11 manager { get; }
        public T12 name { get; }
        public T13 status { get; }
        public T14 subcontractor { get; }
        public T15 packageId { get; }
    }

    /// <summary>Fields of a submittal item update.</summary>
    internal sealed class RequestDetails<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14>
    {
        public RequestDetails(T1 title, T2 revision, T3 typeId, T4 dueDate, T5 updatedAt, T6 createdAt, T7 specId, T8 subsection, T9 description, T10 priority, T11 manager, T12 name, T13 subcontractor, T14 packageId)
        {
            this.title = title; this.revision = revision; this.typeId = typeId; this.dueDate = dueDate; this.updatedAt = updatedAt; this.createdAt = createdAt; this.specId = specId; this.subsection = subsection;
            this.description = description; this.priority = priority; this.manager = manager; this.name = name; this.subcontractor = subcontractor; this.packageId = packageId;
        }
        public T1 title { get; }
        public T2 revision { get; }
        public T3 typeId { get; }
        public T4 dueDate { get; }
        public T5 updatedAt { get; }
        public T6 createdAt { get; }
        public T7 specId { get; }
        public T8 subsection { get; }
        public T9 description { get; }
        public T10 priority { get; }
        public T11 manager { get; }
        public T12 name { get; }
        public T13 subcontractor { get; }
        public T14 packageId { get; }
    }
}
