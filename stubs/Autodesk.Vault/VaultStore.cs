// Stand-in for the Vault server itself: a vault is the folder <VaultServerRoot>/<vault name> (the
// setting VaultServerRoot, read from the app settings or the environment). Its folders and the
// latest version of each file lie there as real folders and files; .vault/ beside them keeps
// vault.json (users, ids, file versions, checksums, lifecycle definitions, categories, property
// definitions and values, custom objects, links) and the bytes of every version and upload.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web.Services.Protocols;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Autodesk.Connectivity.WebServices
{
    internal sealed class VaultUser { public long Id; public string Name; public string Password; }

    internal sealed class VaultLink { public long ParentId; public string ToClassId; public long ToId; public string Metadata; }

    /// <summary>A signed-in user's hold on one vault; every call loads the vault, and saves it after a change.</summary>
    internal sealed class VaultSession
    {
        internal readonly string Dir, Vault;
        internal readonly long UserId;
        readonly bool readOnly;

        VaultSession(string dir, string vault, long userId, bool readOnly) { Dir = dir; Vault = vault; UserId = userId; this.readOnly = readOnly; }

        internal static string Setting(string key) => ConfigurationManager.AppSettings[key] ?? Environment.GetEnvironmentVariable(key);

        /// <summary>Only this machine serves vaults; the user must be one of the vault's, with its password unless signed in by Windows. A read-only session changes nothing.</summary>
        internal static VaultSession Open(string server, string vault, string user, string password, bool windows, bool readOnly)
        {
            if (!new[] { "localhost", "127.0.0.1", "::1", Environment.MachineName }.Contains(server, StringComparer.OrdinalIgnoreCase))
                throw new InvalidOperationException("No Vault server answers at " + server + ".");
            var root = Setting("VaultServerRoot");
            var dir = Path.Combine(root ?? "", vault ?? "");
            if (root == null || string.IsNullOrEmpty(vault) || !System.IO.File.Exists(VaultStore.Meta(dir))) throw VaultStore.Fault("133");
            var account = VaultStore.Load(dir, 0).Users.FirstOrDefault(u => string.Equals(u.Name, windows ? Environment.UserName : user, StringComparison.OrdinalIgnoreCase));
            if (account == null || !windows && account.Password != password) throw VaultStore.Fault("301");
            return new VaultSession(dir, vault, account.Id, readOnly);
        }

        internal T Read<T>(Func<VaultStore, T> work) => work(VaultStore.Load(Dir, UserId));

        internal T Edit<T>(Func<VaultStore, T> work)
        {
            if (readOnly) throw VaultStore.Fault("ReadOnlyLogin");
            var store = VaultStore.Load(Dir, UserId);
            var result = work(store);
            store.Save();
            return result;
        }

        internal void Edit(Action<VaultStore> work) => Edit(s => { work(s); return 0; });
    }

    internal sealed class VaultStore
    {
        public long NextId;
        public List<VaultUser> Users = new List<VaultUser>();
        public List<Folder> Folders = new List<Folder>();
        public List<File> Files = new List<File>();
        public List<FileAssocLite> Associations = new List<FileAssocLite>();
        public List<VaultLink> Links = new List<VaultLink>();
        public List<LfCycDef> LifeCycleDefinitions = new List<LfCycDef>();
        public Dictionary<long, CatCfg> Categories = new Dictionary<long, CatCfg>();
        public Dictionary<string, List<PropDefInfo>> PropertyDefinitions = new Dictionary<string, List<PropDefInfo>>();
        public List<PropInst> Properties = new List<PropInst>();
        public List<CustEnt> CustomEntities = new List<CustEnt>();

        [JsonIgnore] internal string Dir;
        [JsonIgnore] internal long UserId;

        internal static string Meta(string dir) => Path.Combine(dir, ".vault", "vault.json");

        internal static VaultStore Load(string dir, long userId)
        {
            var store = JsonConvert.DeserializeObject<VaultStore>(System.IO.File.ReadAllText(Meta(dir)));
            store.Dir = dir;
            store.UserId = userId;
            // JSON keeps no .NET type for object values: each takes back its property's type.
            foreach (var p in store.Properties) p.Val = Typed(p.Val, p.ValTyp);
            foreach (var info in store.PropertyDefinitions.Values.SelectMany(x => x))
            {
                info.PropDef.DfltVal = Typed(info.PropDef.DfltVal, info.PropDef.Typ);
                info.ListValArray = info.ListValArray?.Select(v => Typed(v, info.PropDef.Typ)).ToArray();
            }
            if (store.Folders.Count == 0)
                store.Folders.Add(new Folder { Id = store.NewId(), Name = "$", FullName = "$", FullUncName = dir, ParId = -1, CreateDate = DateTime.Now });
            return store;
        }

        internal void Save() => System.IO.File.WriteAllText(Meta(Dir), JsonConvert.SerializeObject(this, Formatting.Indented, new StringEnumConverter()));

        internal long NewId() => ++NextId;

        /// <summary>The server's faults carry the numeric error code as their message.</summary>
        internal static SoapException Fault(string code) => new SoapException(code, SoapException.ServerFaultCode);

        internal static object Typed(object value, DataType type)
        {
            if (value == null) return null;
            switch (type)
            {
                case DataType.Bool: return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                case DataType.DateTime: return Convert.ToDateTime(value, CultureInfo.InvariantCulture);
                case DataType.Numeric: return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                default: return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        internal static T[] Arr<T>(IEnumerable<T> items)
        {
            var array = items.ToArray();
            return array.Length == 0 ? null : array;   // the web services hand an empty list over as null
        }

        static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        // Folders
        internal Folder FolderById(long id) => Folders.FirstOrDefault(f => f.Id == id) ?? throw Fault("1000");
        internal Folder FindFolder(string path) => Folders.FirstOrDefault(f => Same(f.FullName, path?.TrimEnd('/')));
        internal Folder FolderByPath(string path) => FindFolder(path) ?? throw Fault("1000");
        internal Folder[] Children(long id, bool recurse) => Folders.Where(f => f.ParId == id)
            .SelectMany(f => recurse ? new[] { f }.Concat(Children(f.Id, true)) : new[] { f }).ToArray();
        string LocalDir(Folder folder) => Path.Combine(new[] { Dir }.Concat(folder.FullName.Split('/').Skip(1)).ToArray());
        string LocalPath(File file) => Path.Combine(LocalDir(FolderById(file.FolderId)), file.Name);
        string Blob(string kind, string key) => Path.Combine(Dir, ".vault", kind, key);

        internal Folder AddFolder(string name, long parentId)
        {
            var parent = FolderById(parentId);
            if (Folders.Any(f => f.ParId == parentId && Same(f.Name, name))) throw Fault("1011");
            var folder = new Folder { Id = NewId(), Name = name, FullName = parent.FullName + "/" + name, ParId = parentId, CreateUserId = UserId, CreateDate = DateTime.Now };
            folder.FullUncName = Directory.CreateDirectory(LocalDir(folder)).FullName;
            parent.NumClds++;
            Folders.Add(folder);
            return folder;
        }

        internal void DeleteFolder(long id, bool unconditional)
        {
            var folder = FolderById(id);
            var folders = new[] { folder }.Concat(Children(id, true)).ToList();
            var files = Files.Where(f => folders.Any(d => d.Id == f.FolderId)).ToList();
            if (folder.ParId == -1 || !unconditional && files.Any(f => f.CheckedOut)) throw Fault("1053");
            RemoveVersions(files);
            Folders.RemoveAll(folders.Contains);
            FolderById(folder.ParId).NumClds--;
            if (Directory.Exists(LocalDir(folder))) Directory.Delete(LocalDir(folder), true);
        }

        // Files: every version is a File; versions of one file share its MasterId.
        internal File FileById(long id) => Files.FirstOrDefault(f => f.Id == id) ?? throw Fault("1003");
        internal File Latest(long masterId) => Files.Where(f => f.MasterId == masterId).OrderBy(f => f.VerNum).LastOrDefault() ?? throw Fault("1003");
        internal File[] LatestIn(long folderId, bool includeHidden) => Files.Where(f => f.FolderId == folderId && (includeHidden || !f.Hidden))
            .GroupBy(f => f.MasterId).Select(g => g.OrderBy(f => f.VerNum).Last()).ToArray();

        internal File FindLatest(string path)
        {
            var cut = (path ?? "").LastIndexOf('/');
            var folder = cut < 0 ? null : FindFolder(path.Substring(0, cut));
            return (folder == null ? null : LatestIn(folder.Id, true).FirstOrDefault(f => Same(f.Name, path.Substring(cut + 1)))) ?? new File { Id = -1 };
        }

        internal File AddFile(long folderId, string name, byte[] bytes, FileAssocParam[] associations, FileClassification fileClass, bool hidden)
        {
            FolderById(folderId);
            if (LatestIn(folderId, true).Any(f => Same(f.Name, name))) throw Fault("1008");
            var id = NewId();
            var file = new File { Id = id, MasterId = id, Name = name, FolderId = folderId, VerNum = 1, FileClass = fileClass, Hidden = hidden, FileLfCyc = new FileLfCyc { LfCycDefId = -1, LfCycStateName = "" } };
            return Store(file, bytes, associations);
        }

        internal File Checkout(long fileId)
        {
            var tip = Latest(FileById(fileId).MasterId);
            if (tip.Id != fileId) throw Fault("1137");
            if (tip.CheckedOut) throw Fault("1021");
            tip.CheckedOut = true;
            return tip;
        }

        /// <summary>Adds the next version of a checked-out file; its properties carry over to it.</summary>
        internal File Checkin(long masterId, string newName, byte[] bytes, FileAssocParam[] associations, FileClassification fileClass, bool hidden, bool keepCheckedOut)
        {
            var tip = Latest(masterId);
            if (!tip.CheckedOut) throw Fault("1018");
            tip.CheckedOut = false;
            var file = new File { Id = NewId(), MasterId = masterId, Name = newName ?? tip.Name, FolderId = tip.FolderId, VerNum = tip.VerNum + 1, FileClass = fileClass, Hidden = hidden, FileLfCyc = tip.FileLfCyc, CheckedOut = keepCheckedOut };
            Properties.AddRange(Properties.Where(p => p.EntityId == tip.Id).Select(p => new PropInst { EntityId = file.Id, PropDefId = p.PropDefId, Val = p.Val, ValTyp = p.ValTyp }).ToList());
            if (!Same(file.Name, tip.Name)) System.IO.File.Delete(LocalPath(tip));
            return Store(file, bytes, associations);
        }

        File Store(File file, byte[] bytes, FileAssocParam[] associations)
        {
            file.FileSize = bytes.Length;
            using (var md5 = MD5.Create()) file.Cksum = BitConverter.ToInt32(md5.ComputeHash(bytes), 0);
            Directory.CreateDirectory(Path.GetDirectoryName(Blob("versions", "0")));
            System.IO.File.WriteAllBytes(Blob("versions", file.Id.ToString()), bytes);
            System.IO.File.WriteAllBytes(LocalPath(file), bytes);
            Associations.AddRange((associations ?? new FileAssocParam[0]).Select(a => new FileAssocLite { ParFileId = file.Id, CldFileId = a.CldFileId, ExpectedVaultPath = a.ExpectedVaultPath, RefId = a.RefId, Source = a.Source, Typ = a.Typ }));
            Files.Add(file);
            return file;
        }

        internal byte[] Content(File file) => System.IO.File.ReadAllBytes(Blob("versions", file.Id.ToString()));

        internal void DeleteFile(long masterId, long folderId, bool unconditional)
        {
            var versions = Files.Where(f => f.MasterId == masterId && f.FolderId == folderId).ToList();
            if (versions.Count == 0) throw Fault("1003");
            if (!unconditional && versions.Any(f => f.CheckedOut)) throw Fault("1050");
            System.IO.File.Delete(LocalPath(Latest(masterId)));
            RemoveVersions(versions);
        }

        void RemoveVersions(List<File> versions)
        {
            foreach (var file in versions)
            {
                Properties.RemoveAll(p => p.EntityId == file.Id);
                System.IO.File.Delete(Blob("versions", file.Id.ToString()));
            }
            Files.RemoveAll(versions.Contains);
        }

        // Tickets name stored bytes: "v:<version id>" for a version, "u:<key>" for an upload.
        internal static ByteArray Ticket(string key) => new ByteArray { Bytes = Encoding.UTF8.GetBytes(key) };

        string TicketPath(byte[] ticket)
        {
            var key = Encoding.UTF8.GetString(ticket ?? new byte[0]);
            var path = key.StartsWith("v:") ? Blob("versions", key.Substring(2)) : key.StartsWith("u:") ? Blob("uploads", key.Substring(2)) : null;
            return path != null && System.IO.File.Exists(path) ? path : throw Fault("1100");
        }

        internal byte[] ReadTicket(byte[] ticket) => System.IO.File.ReadAllBytes(TicketPath(ticket));

        internal byte[] CopyTicket(byte[] ticket)
        {
            var key = Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(Path.GetDirectoryName(Blob("uploads", key)));
            System.IO.File.Copy(TicketPath(ticket), Blob("uploads", key));
            return Ticket("u:" + key).Bytes;
        }

        // Properties, kept per entity id (ids are unique across files, folders and custom objects).
        internal PropDefInfo[] PropDefs(string entityClass, long[] ids) =>
            (PropertyDefinitions.TryGetValue(entityClass ?? "", out var infos) ? infos : new List<PropDefInfo>()).Where(i => ids == null || ids.Contains(i.PropDef.Id)).ToArray();

        internal void SetProperties(string entityClass, long entityId, PropInstParam[] items)
        {
            foreach (var item in items ?? new PropInstParam[0])
            {
                var def = PropDefs(entityClass, new[] { item.PropDefId }).FirstOrDefault()?.PropDef ?? throw Fault("1090");
                Properties.RemoveAll(p => p.EntityId == entityId && p.PropDefId == def.Id);
                Properties.Add(new PropInst { EntityId = entityId, PropDefId = def.Id, Val = Typed(item.Val, def.Typ), ValTyp = def.Typ });
            }
        }

        object Value(long entityId, long propDefId) => Properties.FirstOrDefault(p => p.EntityId == entityId && p.PropDefId == propDefId)?.Val;

        /// <summary>Keeps the entities whose property values meet every condition, sorted, from the bookmark on.</summary>
        internal T[] Search<T>(IEnumerable<T> items, Func<T, long> id, SrchCond[] conditions, SrchSort[] sorts, ref string bookmark, out SrchStatus status)
        {
            var hits = items.Where(x => (conditions ?? new SrchCond[0]).All(c => Matches(Value(id(x), c.PropDefId), c))).ToList();
            foreach (var sort in (sorts ?? new SrchSort[0]).Reverse())
                hits = (sort.SortAsc ? hits.OrderBy(x => Value(id(x), sort.PropDefId), Comparer<object>.Default)
                                     : hits.OrderByDescending(x => Value(id(x), sort.PropDefId), Comparer<object>.Default)).ToList();
            var skip = int.TryParse(bookmark, out var done) ? done : 0;
            bookmark = hits.Count.ToString();
            status = new SrchStatus { TotalHits = hits.Count };
            return Arr(hits.Skip(skip));
        }

        static bool Matches(object value, SrchCond condition)
        {
            var text = Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
            var wanted = condition.SrchTxt ?? "";
            switch (condition.SrchOper)
            {
                case 1: return text.IndexOf(wanted, StringComparison.OrdinalIgnoreCase) >= 0;
                case 2: return text.IndexOf(wanted, StringComparison.OrdinalIgnoreCase) < 0;
                case 3: return Same(text, wanted);
                case 4: return text.Length == 0;
                case 5: return text.Length > 0;
                case 10: return !Same(text, wanted);
                default: throw Fault("1085");
            }
        }

        // Lifecycles and custom objects
        internal LfCycDef LifeCycle(long id) => LifeCycleDefinitions.FirstOrDefault(d => d.Id == id) ?? throw Fault("1300");
        internal CustEnt CustomEntity(long id) => CustomEntities.FirstOrDefault(c => c.Id == id) ?? throw Fault("1300");

        internal CustEnt SetLifeCycle(long id, long defId, long stateId, bool byTransition)
        {
            var entity = CustomEntity(id);
            var def = LifeCycle(defId);
            if (def.StateArray?.Any(s => s.Id == stateId) != true) throw Fault("1300");
            if (byTransition && def.TransArray?.Any(t => t.FromId == entity.LfCyc.LfCycStateId && t.ToId == stateId) != true) throw Fault("1327");
            entity.LfCyc = new EntityLfCyc { LfCycDefId = defId, LfCycStateId = stateId };
            return entity;
        }
    }
}
