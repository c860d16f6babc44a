using System;
using System.Collections.Generic;

namespace App
{
    internal abstract partial class AttachmentHandlerBase
    {
        /// <summary>
        /// The shared instance the selector methods run on, and the delegates made from them,
        /// each created on first use and kept for later calls.
        /// </summary>
        internal sealed partial class Selectors
        {
            public static readonly Selectors Instance = new Selectors();

            public static Func<Approver2, bool> ApprovedFilter;
            public static Func<Approver2, DateTime> LastModifiedSelector;
            public static Func<Approver2, DateTime> CreatedAtSelector;
            public static Func<Approver2, bool> FallbackFilter;
            public static Func<Approver2, DateTime> UpdatedAtSelector;
            public static Func<Approver2, DateTime?> OptionalDateSelector;
            public static Func<ErrorDetail, bool> fileTypeFilter;
            public static Func<ErrorDetail, string> itemKeySelector;
            public static Func<StorageItem, bool> IsPublic;
            public static Func<ProjectFolder, string> GetUrn;
            public static Func<ConflictPolicy, string> GetUrnKey;
            public static Func<FolderNode2, string> GetCreatorName;
            public static Func<Document2, string> GetMimeType;
            public static Func<Document2, string> GetSize;
            public static Func<ForgeFolder2, string> GetOwner;
            public static Func<ForgeFolder2, ChildItem> CreateFromId;
            public static Func<ForgeProject, ChildItem> CreateFromUrn;
            public static Func<RequiredAttribute, bool> HasChildren2;
            public static Func<RequiredAttribute, IEnumerable<string>> ChildrenSelector;
            public static Func<AttributeValue, string> GetLinkTarget;

            /// <summary>An approver that gave a response at all (the looser pick).</summary>
            internal bool IsFallbackCandidate(Approver2 approver) => Approver2ResponseReader.Invoke(approver) != null;

            /// <summary>Whether a folder item is a file (it has a file type).</summary>
            internal bool IsPublicItem(StorageItem item) => !string.IsNullOrEmpty(item.FileType);

            /// <summary>Identifier an RFI is listed under.</summary>
            internal string ResolveDisplayName(Issue5 issue) => issue.CustomIdentifier ?? issue.Title;

            internal IEnumerable<ConflictPolicy> GetParentItems(ConflictPolicy folder) => folder.ChildFolders ?? new List<ConflictPolicy>();

            /// <summary>Name a photo is listed under.</summary>
            internal string GetLabel(FileMetadata4 photo) => photo.Title;

            internal bool HasMultipleVersions(System.Linq.IGrouping<string, FileMetadata4> group) => System.Linq.Enumerable.Count(group) > 1;

            internal string GetDescriptionText(AttributeOption option) => option.Value;

            internal string ResolveTitle(Submittal2 submittal) => submittal.Title;

            internal IEnumerable<ProjectFolder> GetAncestorItems(ProjectFolder folder) => folder.ChildFolders ?? new List<ProjectFolder>();

            internal string ResolveFileName(Document2 document) => document.Name;

            /// <summary>Sheets of earlier version sets (removed from the current one).</summary>
            internal bool IsHiddenItem(Document2 document) => document.Deleted;

            internal string GetUrnText(ProjectFolder folder) => folder.Name;

            internal string GetDisplayId(ConflictPolicy folder) => folder.Name;

            internal string GetCreatorText(FolderNode2 folder) => folder.Name;

            /// <summary>Sheets sort by number and list by name.</summary>
            internal string GetMimeText(Document2 document) => document.Number;

            internal string GetSizeText(Document2 document) => document.Name;

            internal string GetOwnerText(ForgeFolder2 folder) => folder.Name;

            internal ChildItem CreateFromIdentifier(ForgeFolder2 folder) => new ChildItem { Id = folder.Id, Name = folder.Name };

            internal string GetIdentifier(ConflictPolicy folder) => folder.Id;

            internal string GetNameValue(ProjectFolder folder) => folder.Id;
        }
    }
}
