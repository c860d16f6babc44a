/*
 * Plain data classes that carry JSON payloads for users, folders, file versions, stored files,
 * metadata and attachments, with no logic except one computed path. Properties in snake_case match
 * JSON keys by their own names. PascalCase properties carrying Newtonsoft JsonProperty attributes
 * map to snake_case or lowercase keys instead. FolderItem nests itself to describe a folder tree,
 * and FileVersion2 nests UserAccount2 and StoredFile objects.
 */
using System;
using System.Collections.Generic;

namespace App
{
    public sealed class TypedName
    {
        public string Name { get; set; }
        public string Type { get; set; }
    }

    public sealed class UserProfile2
    {
        public long id { get; set; }
        public string login { get; set; }
        public string name { get; set; }
    }

    internal sealed class FolderInfo
    {
        public long parent_id { get; set; }
        /// <summary>
        /// Computed on every read by passing this instance to FolderPathResolver and that result to
        /// FileNameExtractor, so it follows the current field values; having no setter, Newtonsoft
        /// writes it when serializing but never fills it when reading.
        /// </summary>
        public string DisplayPath => FileNameExtractor.Process(FolderPathResolver.Process(this));
        public bool is_tracked { get; set; }
        public bool explicit_permissions { get; set; }
        public string description { get; set; }
        public string upload_uuid { get; set; }
        public string path { get; set; }
    }

    public sealed class FileVersion2
    {
        public long id { get; set; }
        public string notes { get; set; }
        public string url { get; set; }
        public long size { get; set; }
        /// <summary>
        /// Nullable, so a missing or null date in the JSON leaves this null instead of failing.
        /// </summary>
        public DateTime? created_at { get; set; }
        public UserAccount2 created_by { get; set; }
        /// <summary>
        /// Typed as object so any JSON value shape is accepted here; with Newtonsoft a primitive
        /// arrives as its .NET type and an object or array as a JToken.
        /// </summary>
        public object number { get; set; }
        public long file_id { get; set; }
        /// <summary>
        /// Nested object holding the stored file's own id, name, url and filename.
        /// </summary>
        public StoredFile prostore_file { get; set; }
        public DateTime? updated_at { get; set; }

        public string RevisionCode { get; set; }
        public string DrawingNumber { get; set; }
        public long DrawingId { get; set; }
    }

    public sealed class StoredFile
    {
        public long id { get; set; }
        public string name { get; set; }
        public string url { get; set; }
        public string filename { get; set; }
    }

    public sealed class MetadataEntry
    {
        /// <summary>
        /// The attribute binds the lowercase JSON key to this PascalCase property, both when
        /// reading and when writing.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("key")]
        public string Key { get; set; }

        [Newtonsoft.Json.JsonProperty("value")]
        public string Value { get; set; }
    }

    internal sealed class CollaboratorInfo
    {
        [Newtonsoft.Json.JsonProperty("id")]
        public long Id { get; set; }

        [Newtonsoft.Json.JsonProperty("login")]
        public string Login { get; set; }

        [Newtonsoft.Json.JsonProperty("name")]
        public string Name { get; set; }
    }

    public sealed class FolderItem
    {
        public long id { get; set; }
        public string name { get; set; }
        public long? parent_id { get; set; }
        /// <summary>
        /// The @ prefix lets the C# keyword serve as a property name, so it binds to the JSON key
        /// private.
        /// </summary>
        public bool @private { get; set; }
        /// <summary>
        /// Unlike the nullable dates in FileVersion2, this is a plain DateTime, so it needs a real
        /// date value in the JSON.
        /// </summary>
        public DateTime updated_at { get; set; }
        public bool is_tracked { get; set; }
        public string name_with_path { get; set; }
        /// <summary>
        /// Child folders of the same type let one payload describe a whole subtree; files holds
        /// ProjectFile entries at this level.
        /// </summary>
        public FolderItem[] folders { get; set; }
        public ProjectFile[] files { get; set; }
        public bool read_only { get; set; }
        public bool is_deleted { get; set; }
        public bool is_recycle_bin { get; set; }
        public bool has_children { get; set; }

        /// <summary>
        /// These PascalCase flags carry no JsonProperty attribute and match only keys with those
        /// names.
        /// </summary>
        public string Description { get; set; }
        public bool IsFile { get; set; }
        public bool IsFolder { get; set; }
        public bool IsVirtual { get; set; }
        public bool IsExpanded { get; set; }
        public bool IsLoaded { get; set; }
        public bool IsSelected { get; set; }
        public bool IsVisible { get; set; }
        public bool CanCreate { get; set; }
        public bool CanRename { get; set; }
        public bool CanDelete { get; set; }
        public bool CanUpload { get; set; }
    }

    internal sealed class FolderRequest
    {
        public long parent_id { get; set; }
        public string name { get; set; }
        public bool is_tracked { get; set; }
        public bool explicit_permissions { get; set; }
    }

    public sealed class StatusFilter
    {
        public List<string> Statuses { get; set; }
    }

    public sealed class IdNamePair
    {
        /// <summary>
        /// An int id, so a JSON number above Int32.MaxValue (2147483647) fails to convert instead
        /// of being stored.
        /// </summary>
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public sealed class VendorItem
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public IdNamePair Vendor { get; set; }
    }

    public sealed class FileAttachment
    {
        public long Id { get; set; }
        /// <summary>
        /// Id, Name, Url and Viewable carry no attribute and bind by Newtonsoft's case-insensitive
        /// name match, for example id to Id.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("attached_to_item_id")]
        public string AttachedToItemId { get; set; }
        
        [Newtonsoft.Json.JsonProperty("attached_to_item_type")]
        public string AttachedToItemType { get; set; }
        
        [Newtonsoft.Json.JsonProperty("can_be_viewed")]
        public bool CanBeViewed { get; set; }
        
        [Newtonsoft.Json.JsonProperty("file_name")]
        public string FileName { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public bool Viewable { get; set; }
    }

    public sealed class NamedRef
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
