/*
 * Holds the values of one listing entry as plain get/set properties over private fields, with no
 * validation or derived values. FolderListing2.PopulateItems fills most of them from a parsed JSON
 * entry. Versions, Revision, CustomAttributes and ReviewStatus are not set there, so they stay
 * null unless other code assigns them.
 */
using System;
using System.Collections.Generic;


using Newtonsoft.Json;

namespace App
{
    public sealed class StorageItem
    {
        private string rawJsonResponse;
        /// <summary>
        /// Holds the entry as re-serialised by JsonHelper.ToStringOrEmpty. It is not a slice of the
        /// original response text.
        /// </summary>
        public string RawJsonResponse
        {
            get
            {
                return rawJsonResponse;
            }
            set
            {
                rawJsonResponse = value;
            }
        }
        private string displayName;
        /// <summary>
        /// Read from the same nested dictionary as the creation, modification and file type fields,
        /// each under its own key.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return displayName;
            }
            set
            {
                displayName = value;
            }
        }
        private string id;
        public string Id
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
        private string type;
        /// <summary>
        /// When built by PopulateItems this always equals the string the listing filters on,
        /// because the filter and this property read the same key.
        /// </summary>
        public string Type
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
        private DateTime createTime;
        /// <summary>
        /// DateTime cannot be null, so an item that is never given a time holds default(DateTime),
        /// which is DateTime.MinValue. PopulateItems parses the text instead, and DateTime.Parse
        /// converts text that carries an offset into local time.
        /// </summary>
        public DateTime CreateTime
        {
            get
            {
                return createTime;
            }
            set
            {
                createTime = value;
            }
        }
        private string createUserName;
        public string CreateUserName
        {
            get
            {
                return createUserName;
            }
            set
            {
                createUserName = value;
            }
        }
        private string createUserId;
        public string CreateUserId
        {
            get
            {
                return createUserId;
            }
            set
            {
                createUserId = value;
            }
        }
        private DateTime lastModifiedTime;
        /// <summary>
        /// Follows the same rules as CreateTime: it defaults to DateTime.MinValue and is filled
        /// through DateTime.Parse in PopulateItems.
        /// </summary>
        public DateTime LastModifiedTime
        {
            get
            {
                return lastModifiedTime;
            }
            set
            {
                lastModifiedTime = value;
            }
        }
        private string lastModifiedUserId;
        public string LastModifiedUserId
        {
            get
            {
                return lastModifiedUserId;
            }
            set
            {
                lastModifiedUserId = value;
            }
        }
        private string lastModifiedUserName;
        public string LastModifiedUserName
        {
            get
            {
                return lastModifiedUserName;
            }
            set
            {
                lastModifiedUserName = value;
            }
        }
        private string parentFolderId;
        /// <summary>
        /// ParentFolderId and ParentType come from one nested dictionary, while ParentFolderUrl
        /// comes from a different one.
        /// </summary>
        public string ParentFolderId
        {
            get
            {
                return parentFolderId;
            }
            set
            {
                parentFolderId = value;
            }
        }
        private string fileType;
        public string FileType
        {
            get
            {
                return fileType;
            }
            set
            {
                fileType = value;
            }
        }
        private string parentType;
        /// <summary>
        /// Uses the same inner key as Type and ForgeType, but reads it from its own nested
        /// dictionary.
        /// </summary>
        public string ParentType
        {
            get
            {
                return parentType;
            }
            set
            {
                parentType = value;
            }
        }
        private string parentFolderUrl;
        public string ParentFolderUrl
        {
            get
            {
                return parentFolderUrl;
            }
            set
            {
                parentFolderUrl = value;
            }
        }
        private string relatedVersionsUrl;
        /// <summary>
        /// SelfUrl, ParentFolderUrl and this property share one inner key, each read under a
        /// different outer dictionary of the entry.
        /// </summary>
        public string RelatedVersionsUrl
        {
            get
            {
                return relatedVersionsUrl;
            }
            set
            {
                relatedVersionsUrl = value;
            }
        }
        private string selfUrl;
        public string SelfUrl
        {
            get
            {
                return selfUrl;
            }
            set
            {
                selfUrl = value;
            }
        }
        private string forgeType;
        public string ForgeType
        {
            get
            {
                return forgeType;
            }
            set
            {
                forgeType = value;
            }
        }
        private List<FileMetadata2> versions;
        /// <summary>
        /// The getter returns the stored list itself. Callers that add or remove versions therefore
        /// change this item directly.
        /// </summary>
        public List<FileMetadata2> Versions
        {
            get
            {
                return versions;
            }
            set
            {
                versions = value;
            }
        }
        private string sourceFileName;
        /// <summary>
        /// PopulateItems reads SourceFileName and Description from the same nested dictionary.
        /// </summary>
        public string SourceFileName
        {
            get
            {
                return sourceFileName;
            }
            set
            {
                sourceFileName = value;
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
        private string revision;
        public string Revision
        {
            get
            {
                return revision;
            }
            set
            {
                revision = value;
            }
        }
        private List<CustomAttribute3> customAttributes;
        /// <summary>
        /// Like Versions, this list is shared by reference rather than copied.
        /// </summary>
        public List<CustomAttribute3> CustomAttributes
        {
            get
            {
                return customAttributes;
            }
            set
            {
                customAttributes = value;
            }
        }
        private string reviewStatus;
        public string ReviewStatus
        {
            get
            {
                return reviewStatus;
            }
            set
            {
                reviewStatus = value;
            }
        }
    }
}
