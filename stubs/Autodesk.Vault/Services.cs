// Stand-in for the Vault SDK's web services (Autodesk.Connectivity.WebServices *Service classes and
// Autodesk.Connectivity.WebServicesTools.WebServiceManager): each call does its work on the vault
// kept on disk by VaultStore.
using System;
using System.Linq;
using Autodesk.Connectivity.WebServices;

namespace Autodesk.Connectivity.WebServices
{
    public class DocumentServiceBase
    {
        internal readonly VaultSession Session;
        internal DocumentServiceBase(VaultSession session) { Session = session; }

        public Folder GetFolderById(long folderId) => Session.Read(s => s.FolderById(folderId));
        public Folder GetFolderByPath(string path) => Session.Read(s => s.FolderByPath(path));
    }

    public class DocumentService : DocumentServiceBase
    {
        internal DocumentService(VaultSession session) : base(session) { }

        public Folder GetFolderRoot() => Session.Read(s => s.Folders.First(f => f.ParId == -1));
        public Folder[] GetFoldersByPaths(string[] paths) => Session.Read(s => paths.Select(s.FolderByPath).ToArray());
        public Folder[] GetFoldersByParentId(long parentId, bool recurse) => Session.Read(s => VaultStore.Arr(s.Children(parentId, recurse)));
        public FolderArray[] GetFoldersByParentIds(long[] parentIds, bool recurse) =>
            Session.Read(s => parentIds.Select(id => new FolderArray { Folders = VaultStore.Arr(s.Children(id, recurse)) }).ToArray());
        public Folder AddFolder(string name, long parentId, bool isLibrary) => Session.Edit(s => s.AddFolder(name, parentId));
        public void DeleteFolderHierarchy(long folderId) => Session.Edit(s => s.DeleteFolder(folderId, false));
        public void DeleteFolderHierarchyUnconditional(long folderId) => Session.Edit(s => s.DeleteFolder(folderId, true));
        public void DeleteFileFromFolder(long masterId, long folderId) => Session.Edit(s => s.DeleteFile(masterId, folderId, false));
        public void DeleteFileFromFolderUnconditional(long masterId, long folderId) => Session.Edit(s => s.DeleteFile(masterId, folderId, true));

        public File GetFileById(long fileId) => Session.Read(s => s.FileById(fileId));
        public File[] GetFilesByIds(long[] fileIds) => Session.Read(s => fileIds.Select(s.FileById).ToArray());
        public FileArray[] GetFilesByHistoryType(long[] fileIds, FileHistoryTypeOptions historyType) =>
            Session.Read(s => fileIds.Select(id => new FileArray { Files = new[] { s.Latest(s.FileById(id).MasterId) } }).ToArray());
        public File GetLatestFileByMasterId(long masterId) => Session.Read(s => s.Latest(masterId));
        public File[] GetLatestFilesByMasterIds(long[] masterIds) => Session.Read(s => masterIds.Select(s.Latest).ToArray());
        public File[] GetLatestFilesByFolderId(long folderId, bool includeHidden) => Session.Read(s => VaultStore.Arr(s.LatestIn(s.FolderById(folderId).Id, includeHidden)));
        public FileArray[] GetLatestFilesByFolderIds(long[] folderIds, bool includeHidden) =>
            folderIds.Select(id => new FileArray { Files = GetLatestFilesByFolderId(id, includeHidden) }).ToArray();
        public File[] FindLatestFilesByPaths(string[] paths) => Session.Read(s => paths.Select(s.FindLatest).ToArray());

        public File[] FindFilesBySearchConditions(SrchCond[] conditions, SrchSort[] sorts, long[] folderIds, bool recurse, bool latestOnly, ref string bookmark, out SrchStatus status)
        {
            var store = Session.Read(s => s);
            var folders = folderIds.SelectMany(id => new[] { id }.Concat(recurse ? store.Children(id, true).Select(f => f.Id) : new long[0])).ToList();
            var files = store.Files.Where(f => folders.Contains(f.FolderId) && (!latestOnly || store.Latest(f.MasterId).Id == f.Id));
            return store.Search(files, f => f.Id, conditions, sorts, ref bookmark, out status);
        }

        public Lnk[] GetLinksByTargetEntityIds(long[] targetIds) =>
            Session.Read(s => VaultStore.Arr(s.Links.Where(l => targetIds.Contains(l.ToId)).Select(l => new Lnk { ParentId = l.ParentId })));

        public Lnk AddLink(long parentId, string toClassId, long toId, string metadata) => Session.Edit(s =>
        {
            s.Links.Add(new VaultLink { ParentId = s.FolderById(parentId).Id, ToClassId = toClassId, ToId = toId, Metadata = metadata });
            return new Lnk { ParentId = parentId };
        });

        public File CheckoutFile(long fileId, CheckoutFileOptions option, string machine, string localPath, string comment, out ByteArray downloadTicket)
        {
            var file = Session.Edit(s => s.Checkout(fileId));
            downloadTicket = VaultStore.Ticket("v:" + file.Id);
            return file;
        }

        public FileAssocLite[] GetFileAssociationLitesByIds(long[] fileIds, FileAssocAlg algorithm, FileAssociationTypeEnum parentType, bool parentRecurse,
            FileAssociationTypeEnum childType, bool childRecurse, bool includeLibraryContents, bool includeRelatedDocuments, bool includeHidden) =>
            Session.Read(s => VaultStore.Arr(s.Associations.Where(a => fileIds.Contains(a.ParFileId) || fileIds.Contains(a.CldFileId))));

        /// <summary>Writes the properties of checked-out files; the check-in carries them into the next version.</summary>
        public void UpdateFileProperties(long[] masterIds, PropInstParamArray[] properties) => Session.Edit(s =>
        {
            for (var i = 0; i < masterIds.Length; i++)
            {
                var tip = s.Latest(masterIds[i]);
                if (!tip.CheckedOut) throw VaultStore.Fault("1136");
                s.SetProperties("FILE", tip.Id, properties[i].Items);
            }
        });

        public File CheckinUploadedFile(long masterId, string comment, bool keepCheckedOut, DateTime lastWrite, FileAssocParam[] associations, BOM bom, bool copyBom,
            string newFileName, FileClassification fileClassification, bool hidden, ByteArray uploadTicket) =>
            Session.Edit(s => s.Checkin(masterId, newFileName, s.ReadTicket(uploadTicket?.Bytes), associations, fileClassification, hidden, keepCheckedOut));
    }

    public class LifeCycleService
    {
        readonly VaultSession Session;
        internal LifeCycleService(VaultSession session) { Session = session; }

        public LfCycDef[] GetAllLifeCycleDefinitions() => Session.Read(s => VaultStore.Arr(s.LifeCycleDefinitions));
        public LfCycDef[] GetLifeCycleDefinitionsByIds(long[] ids) => Session.Read(s => ids.Select(s.LifeCycle).ToArray());
    }

    public class CustomEntityService
    {
        readonly VaultSession Session;
        internal CustomEntityService(VaultSession session) { Session = session; }

        public CustEnt[] GetCustomEntitiesByIds(long[] ids) => Session.Read(s => ids.Select(s.CustomEntity).ToArray());

        public CustEnt[] FindCustomEntitiesBySearchConditions(SrchCond[] conditions, SrchSort[] sorts, ref string bookmark, out SrchStatus status)
        {
            var store = Session.Read(s => s);
            return store.Search(store.CustomEntities, c => c.Id, conditions, sorts, ref bookmark, out status);
        }

        public CustEnt AddCustomEntity(long definitionId, string name) => Session.Edit(s =>
        {
            var entity = new CustEnt { Id = s.NewId(), Name = name, CustEntDefId = definitionId, Cat = new CatInfo { CatId = -1 } };
            s.CustomEntities.Add(entity);
            return entity;
        });

        public CustEnt UpdateCustomEntity(long id, string name) => Session.Edit(s =>
        {
            var entity = s.CustomEntity(id);
            entity.Name = name;
            return entity;
        });

        public CustEnt[] UpdateCustomEntityCategories(long[] ids, long[] categoryIds) => Session.Edit(s => ids.Select((id, i) =>
        {
            var entity = s.CustomEntity(id);
            entity.Cat = new CatInfo { CatId = s.Categories.ContainsKey(categoryIds[i]) ? categoryIds[i] : throw VaultStore.Fault("2022") };
            return entity;
        }).ToArray());

        public CustEnt[] UpdateCustomEntityLifeCycleDefinitions(long[] ids, long[] lifeCycleDefIds, long[] stateIds, string comment) =>
            Session.Edit(s => ids.Select((id, i) => s.SetLifeCycle(id, lifeCycleDefIds[i], stateIds[i], false)).ToArray());

        public CustEnt[] UpdateCustomEntityLifeCycleStates(long[] ids, long[] toStateIds, string comment) =>
            Session.Edit(s => ids.Select((id, i) => s.SetLifeCycle(id, s.CustomEntity(id).LfCyc?.LfCycDefId ?? throw VaultStore.Fault("1300"), toStateIds[i], true)).ToArray());

        public void UpdateCustomEntityProperties(long[] ids, PropInstParamArray[] properties) =>
            Session.Edit(s => { for (var i = 0; i < ids.Length; i++) s.SetProperties("CUSTENT", s.CustomEntity(ids[i]).Id, properties[i].Items); });
    }

    public class CategoryService
    {
        readonly VaultSession Session;
        internal CategoryService(VaultSession session) { Session = session; }

        public CatCfg GetCategoryConfigurationById(long categoryId, string[] behaviorNames) => Session.Read(s =>
            s.Categories.TryGetValue(categoryId, out var config)
                ? new CatCfg { BhvCfgArray = (config.BhvCfgArray ?? new BhvCfg[0]).Where(b => behaviorNames.Contains(b.Name)).ToArray() }
                : throw VaultStore.Fault("2022"));
    }

    public class PropertyService
    {
        readonly VaultSession Session;
        internal PropertyService(VaultSession session) { Session = session; }

        public PropDefInfo[] GetPropertyDefinitionInfosByEntityClassId(string entityClassId, long[] propertyDefIds) => Session.Read(s => s.PropDefs(entityClassId, propertyDefIds));
        public PropInst[] GetPropertiesByEntityIds(string entityClassId, long[] entityIds) =>
            Session.Read(s => VaultStore.Arr(s.Properties.Where(p => entityIds.Contains(p.EntityId))));
    }

    public class FilestoreService
    {
        readonly VaultSession Session;
        internal FilestoreService(VaultSession session) { Session = session; }

        /// <summary>Copies stored bytes under a new upload ticket.</summary>
        public byte[] CopyFile(byte[] ticket, string extension, bool allowSync, PropWriteRequests writeRequests, out PropWriteResults writeResults)
        {
            writeResults = null;
            return Session.Read(s => s.CopyTicket(ticket));
        }
    }
}

namespace Autodesk.Connectivity.WebServicesTools
{
    public class WebServiceManager
    {
        internal WebServiceManager(VaultSession session)
        {
            DocumentService = new DocumentService(session);
            LifeCycleService = new LifeCycleService(session);
            CustomEntityService = new CustomEntityService(session);
            CategoryService = new CategoryService(session);
            PropertyService = new PropertyService(session);
            FilestoreService = new FilestoreService(session);
        }

        public DocumentService DocumentService { get; }
        public LifeCycleService LifeCycleService { get; }
        public CustomEntityService CustomEntityService { get; }
        public CategoryService CategoryService { get; }
        public PropertyService PropertyService { get; }
        public FilestoreService FilestoreService { get; }
    }
}
