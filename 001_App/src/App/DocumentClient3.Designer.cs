using System.Collections.Generic;
using System.Linq;

namespace App
{
    public sealed partial class DocumentClient3
    {
        public List<SubmittalItem> GetItems(Submittal2 submittal, ForgeProject project)
        {
            var scope = new GetItemsScope();
            scope.Owner = this;
            scope.ProjectRef = project;
            scope.Submittal = submittal;

            var all = this.SafeInvoke(() => scope.LoadRelationships())
                .SelectMany(DelegateCache.Instance.FlattenGroup);
            var nodes = all
                .Where(DelegateCache.Instance.IsAnchorNode)
                .Select(DelegateCache.Instance.TextOf)
                .Select(scope.ToStorageItem)
                .ToList();

            scope.Items = SubmittalItemListFactory.Invoke();
            ListRangeAdder.AddRange(scope.Items, nodes.Select(scope.ToSubmittalItem).ToList());

            var revisionContainers = this.SafeInvoke(() => scope.LoadAttachments());

            if (revisionContainers.Any())
            {
                ListRangeAdder.AddRange(scope.Items, revisionContainers
                    .Where(scope.IsIncluded)
                    .ToList()
                    .Select(scope.AttachmentToItem)
                    .ToList());
            }

            return scope.Items
                .Where(DelegateCache.Instance.HasAnyItem)
                .ToList();
        }

        public FileMetadata2 FetchVersion(string projectId, Attachment3 attachment, string fileName)
        {
            var scope = new FetchVersionScope();
            scope.Owner = this;
            scope.ProjectId = projectId;
            scope.Attachment = attachment;
            return this.SafeInvoke(() => scope.Download());
        }

        public EntryState FetchBinding(ForgeProject project, string sourceId, string targetId)
        {
            var scope = new FetchBindingScope();
            scope.Owner = this;
            scope.ProjectRef = project;
            scope.SourceId = sourceId;
            scope.TargetId = targetId;
            return this.SafeInvoke(() => scope.Fetch());
        }

        public Submittal2 ResolveParent(ForgeProject project, Submittal2 submittal)
        {
            var scope = new ResolveParentScope();
            scope.Owner = this;
            scope.ProjectRef = project;
            scope.Submittal = submittal;
            return this.SafeInvoke(() => scope.Resolve());
        }

        public Submittal2 ResolveRoot(ForgeProject project, Submittal2 payload)
        {
            var scope = new ResolveRootScope();
            scope.Owner = this;
            scope.ProjectRef = project;
            scope.Payload = payload;
            return this.SafeInvoke(() => scope.Resolve());
        }

        public Attachment3 FindFile(ForgeProject project, string folderId, string fileName, string contentType)
        {
            var scope = new FindFileScope();
            scope.Owner = this;
            scope.ProjectRef = project;
            scope.FolderId = folderId;
            scope.FileName = fileName;
            scope.ContentType = contentType;
            return this.SafeInvoke(() => scope.CreateUpload());
        }

        public Attachment3 FindFileOrDefault(ForgeProject project, string itemId, string fileName, bool isNewVersion)
        {
            var scope = new FindFileOrDefaultScope();
            scope.Owner = this;
            scope.ProjectRef = project;
            scope.ItemId = itemId;
            scope.FileName = fileName;
            scope.IsNewVersion = isNewVersion;
            return this.SafeInvoke(() => scope.BuildVersionUpload());
        }

        public Submittal2 CreateWithProperties(ForgeProject project, Submittal2 payload, Dictionary<string, object> attributes)
        {
            var scope = new AttributeUpdateContext();
            scope.Owner = this;
            scope.ProjectRef = project;
            scope.Payload = payload;
            scope.Attributes = attributes;
            return this.SafeInvoke(() => scope.BuildAttributeUpdate());
        }

        public ErrorResponse GetStorageLocation(ForgeProject project, string parentId, string folderName)
        {
            var scope = new FolderLookupContext();
            scope.Owner = this;
            scope.ProjectRef = project;
            scope.ParentId = parentId;
            scope.FolderName = folderName;
            return this.SafeInvoke(() => scope.FindFolder());
        }

        public List<UserIdentity> ListProjects(ForgeProject project)
        {
            var scope = new ListProjectsScope();
            scope.Owner = this;
            scope.ProjectRef = project;
            return this.SafeInvoke(() => scope.ListProjects());
        }

        public Permission GetPermission(ForgeProject project, string itemName)
        {
            var scope = new GetPermissionScope();
            scope.Owner = this;
            scope.ProjectRef = project;
            scope.ItemName = itemName;
            return this.SafeInvoke(() => scope.FindItem());
        }

        public void ApplyChange(SubmittalItem source, string key)
        {
            var scope = new ApplyChangeScope();
            scope.Source = source;
            scope.Owner = this;
            scope.Key = key;
            this.SafeInvoke(() => scope.ApplyFirstMatch());
        }

        public string GetDisplayName(Submittal2 submittal, System.Nullable<bool> shortForm = false)
        {
            if (!NullableBoolValueReader.Invoke(ref shortForm))
            {
                return FourStringConcatenator.Invoke(Submittal2TypeIdReader.Resolve(submittal), StringTable2.Get(12706), SubmittalTitleSource.Resolve(submittal), StringTable2.Get(57932));
            }
            return SingletonHolder0849.Invoke(NormalizeName(SubmittalTitleSource.Resolve(submittal)), StringTable2.Get(18714));
        }

        public static string DescribeStatus(long status)
        {
            return status != FeatureFlags.Get(69024) && status == FeatureFlags.Get(69028)
                ? StringTable2.Get(6682)
                : StringTable2.Get(9230);
        }

        public List<FileMetadata4> ListMediaTypes(ForgeProject project, List<Talnelia.Bim360.Forge.Dto.ApiObjects.MediaTypes> mediaTypes = null, bool includeHidden = false)
        {
            var scope = new ListMediaTypesScope();
            scope.Owner = this;
            scope.ProjectRef = project;
            scope.MediaTypes = mediaTypes;
            scope.IncludeHidden = includeHidden;
            return this.SafeInvoke(() => scope.ListMediaTypes());
        }

        public List<IssuedBadge> ListEntries(string folderId)
        {
            var scope = new FolderItemsContext();
            scope.Owner = this;
            scope.FolderId = folderId;
            return this.SafeInvoke(() => scope.ListFolderItems());
        }

        public IssuedBadge GetEntry(string folderId, string itemName, string itemType = null)
        {
            var scope = new GetEntryScope();
            scope.Owner = this;
            scope.FolderId = folderId;
            scope.ItemName = itemName;
            scope.ItemType = itemType;
            return this.SafeInvoke(() => scope.CreateItem());
        }

        public bool HasEntry(string folderId, string name)
        {
            var scope = new HasEntryScope();
            scope.Owner = this;
            scope.FolderId = folderId;
            scope.Name = name;
            return this.SafeInvoke(() => scope.CheckNameExists());
        }
    }
}
