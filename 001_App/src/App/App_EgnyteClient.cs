/*
 * Maps JSON replies from a file-storage web API onto plain classes through Newtonsoft property
 * names, so snake_case keys such as folder_id and entry_id bind to PascalCase properties.
 * FolderListing holds one folder's reply, with its Folder2 subfolders, its FileEntry3 files and
 * the paging counts the service reports. FolderRef and FileRef carry short replies that identify a
 * single folder or file by path and id. OAuthToken3 holds a token reply and judges its own expiry
 * against the current clock. The only logic is the permission check, the file date parsing and the
 * expiry test, each built on shared helper delegates and table lookups.
 */
using alleBex.Egnyte.Dto;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;

namespace App
{
    /// <summary>
    /// One subfolder entry inside a folder listing; here LastModified and Uploaded arrive as
    /// numbers, unlike the text date on FileEntry3.
    /// </summary>
    internal sealed class Folder2
    {
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "name")]
        public string Name { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "lastModified")]
        public long LastModified { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "uploaded")]
        public long Uploaded { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "path")]
        public string Path { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "folder_id")]
        public string FolderId { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "parent_id")]
        public string ParentId { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "permission")]
        public string Permission { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "is_linked")]
        public bool Linked { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "has_subfolders")]
        public bool HasSubfolders { get; set; }

        /// <summary>
        /// Answers whether this folder's permission string names any of the given levels; when
        /// called with no arguments it returns false whenever parsing succeeds, because Contains
        /// then finds nothing.
        /// </summary>
        private bool HasPermission(params FolderPermission[] permissions)
        {
            string permission = Folder2PermissionReader.Invoke(this);
            // The raw text has one table string replaced by another and is then lower-cased so it
            // can match FolderPermission member names; a null permission stays null, which makes
            // TryParse fail.
            string normalized = (permission != null) ? LowerCaser.Invoke(StringReplacer.Invoke(permission, StringTable.Get(23353), StringTable.Get(9379))) : null;
            FolderPermission parsed;
            // Whether the parse ignores case comes from a table value rather than a literal.
            if (Enum.TryParse(normalized, ConstantTable.Get(74912) != 0, out parsed))
            {
                return permissions.Contains(parsed);
            }
            // Missing or unparsable permission text falls back to a fixed answer from the table
            // instead of throwing.
            return ConstantTable.Get(74916) != 0;
        }
    }

    /// <summary>
    /// One file entry in a folder listing; unlike Folder2, its last_modified value is text that has
    /// to be parsed before use.
    /// </summary>
    internal sealed class FileEntry3
    {
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "uploaded")]
        public long Uploaded { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "checksum")]
        public string Checksum { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "size")]
        public long Size { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "path")]
        public string Path { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "name")]
        public string Name { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "locked")]
        public bool Locked { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "permission")]
        public string Permission { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "is_folder")]
        public bool IsFolder { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "entry_id")]
        public string EntryId { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "group_id")]
        public string GroupId { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "last_modified")]
        public string LastModified { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "uploaded_by")]
        public string UploadedBy { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "num_versions")]
        public int NumVersions { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "parent_id")]
        public string ParentId { get; set; }
        /// <summary>
        /// Not serialized; derives a nullable date from the text that FileEntryAccessor reads off
        /// this entry, so a bad or absent value yields no date instead of an exception.
        /// </summary>
        [global::Newtonsoft.Json.JsonIgnoreAttribute]
        public DateTime? LastModifiedDate
        {
            get
            {
                DateTime parsed = default;
                DateTime? empty = default;
                // DateTextParser fills parsed by reference and reports success; parsed is returned
                // only when that report is true.
                if (!DateTextParser.Invoke(FileEntryAccessor.Invoke(this), ref parsed))
                {
                    // On failure the separate nullable is cleared and returned, so callers see no
                    // value rather than DateTime's default.
                    NullableDateTimeResetter.Clear(ref empty);
                    return empty;
                }
                return parsed;
            }
        }
    }

    /// <summary>
    /// Whole reply for one folder; Count, Offset and TotalCount carry the paging figures the
    /// service reports alongside this page's entries.
    /// </summary>
    internal sealed class FolderListing
    {
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "name")]
        public string Name { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "lastModified")]
        public long LastModified { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "uploaded")]
        public long Uploaded { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "count")]
        public int Count { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "offset")]
        public int Offset { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "path")]
        public string Path { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "folder_id")]
        public string FolderId { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "total_count")]
        public int TotalCount { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "permission")]
        public string Permission { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "restrict_move_delete")]
        public bool RestrictMoveDelete { get; set; }
        /// <summary>
        /// Both lists start empty, so a reply that omits the folders or files key still gives
        /// callers a list to iterate rather than null.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "folders")]
        public List<Folder2> Folders { get; set; } = new List<Folder2>();
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "files")]
        public List<FileEntry3> Files { get; set; } = new List<FileEntry3>();
    }

    internal sealed class FolderRef
    {
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "path")]
        public string Path { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "folder_id")]
        public string FolderId { get; set; }
        /// <summary>A reply without a folder id created nothing.</summary>
        [global::Newtonsoft.Json.JsonIgnoreAttribute]
        public bool Success => !string.IsNullOrEmpty(FolderId);
    }

    /// <summary>
    /// Reply naming a single file by path, entry id and group id, together with its checksum.
    /// </summary>
    internal sealed class FileRef
    {
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "checksum")]
        public string Checksum { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "path")]
        public string Path { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "entry_id")]
        public string EntryId { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "group_id")]
        public string GroupId { get; set; }
    }

    /// <summary>
    /// Token reply; ExpiresIn holds the lifetime figure the service sends, while expiry itself is
    /// judged by IsExpired.
    /// </summary>
    internal sealed class OAuthToken3
    {
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "access_token")]
        public string AccessToken { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "token_type")]
        public string TokenType { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "expires_in")]
        public int ExpiresIn { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "refresh_token")]
        public string RefreshToken { get; set; }
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "scope")]
        public string Scope { get; set; }

        /// <summary>
        /// Compares a value read from this token, lowered by a table constant, with the current
        /// time; with a positive constant the token is treated as expired that many seconds early.
        /// </summary>
        public bool IsExpired()
        {
            // The cut-off is the value TokenAccessor reads minus the constant; for example a value
            // of 1000 and a constant of 60 give 940.
            long threshold = TokenAccessor.Invoke(this) - ConstantTable.Get(74920);
            DateTimeOffset now = SystemClock.Invoke();
            // The token is expired once the current time in Unix seconds passes the cut-off, and
            // equal values still count as valid: with a cut-off of 940, a reading of 941 is
            // expired and 940 is not.
            return threshold < UnixSecondsReader.Invoke(ref now);
        }
    }
}
