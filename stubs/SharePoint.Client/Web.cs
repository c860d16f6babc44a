// Stand-in for SharePoint CSOM: a site (Web), its lists (each folder of the site folder is a document
// library; one whose name starts with "_" is hidden), list items and list fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Linq;

namespace Microsoft.SharePoint.Client
{
    public class Web : ClientObject
    {
        internal Web(ClientRuntimeContext context) : base(context)
        {
        }

        public string Url => Context.Url;

        public string Title => Path.GetFileName(Context.SiteRelativeUrl.TrimEnd('/')) is string name && name.Length > 0 ? name : Context.Host;

        public ListCollection Lists => new ListCollection(Context);

        public Folder GetFolderById(Guid uniqueId)
        {
            string url = LocalStore.Find(Context, Context.SiteRelativeUrl, u => Directory.Exists(Context.LocalPath(u)) && LocalStore.IdOf(Context, u) == uniqueId);
            if (url == null) throw new FileNotFoundException("File Not Found.", uniqueId.ToString());
            return new Folder(Context, url);
        }

        public File GetFileByServerRelativeUrl(string serverRelativeUrl) => new File(Context, serverRelativeUrl);

        public File GetFileByServerRelativePath(ResourcePath serverRelativePath) => new File(Context, serverRelativePath.DecodedUrl);
    }

    /// <summary>Queryable as in CSOM, over the lists read when first used.</summary>
    public class ListCollection : ClientObject, IQueryable<List>
    {
        private IQueryable<List> query;

        internal ListCollection(ClientRuntimeContext context) : base(context)
        {
        }

        private IQueryable<List> Query => query ?? (query = Read().ToList().AsQueryable());

        public Type ElementType => typeof(List);

        public Expression Expression => Query.Expression;

        public IQueryProvider Provider => Query.Provider;

        public List GetByTitle(string title) => new List(Context, Context.SiteRelativeUrl + "/" + title);

        public IEnumerator<List> GetEnumerator() => Query.GetEnumerator();

        private IEnumerable<List> Read()
        {
            string site = Context.LocalPath(Context.SiteRelativeUrl);
            IEnumerable<string> names = Directory.Exists(site) ? Directory.GetDirectories(site).Select(Path.GetFileName) : Enumerable.Empty<string>();
            return names.OrderBy(n => n, StringComparer.OrdinalIgnoreCase).Select(n => GetByTitle(n));
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class List : ClientObject
    {
        private readonly string rootUrl;

        internal List(ClientRuntimeContext context, string rootUrl) : base(context)
        {
            this.rootUrl = rootUrl;
        }

        public string Title => rootUrl.Substring(rootUrl.LastIndexOf('/') + 1);

        public bool Hidden => Title.StartsWith("_");

        public BaseType BaseType => BaseType.DocumentLibrary;

        public Folder RootFolder => new Folder(Context, rootUrl);

        public FieldCollection Fields => new FieldCollection(Context, Context.Host + "|" + rootUrl);

        public ListItem GetItemById(int id) => FindItem(u => LocalStore.ItemIdOf(Context, u) == id, id.ToString());

        public ListItem GetItemById(string id) => GetItemById(int.Parse(id));

        public ListItem GetItemByUniqueId(Guid uniqueId) => FindItem(u => LocalStore.IdOf(Context, u) == uniqueId, uniqueId.ToString());

        private ListItem FindItem(Func<string, bool> match, string id)
        {
            string url = LocalStore.Find(Context, rootUrl, u => u != rootUrl && match(u));
            if (url == null) throw new ArgumentException("Item does not exist: " + id);
            return new ListItem(Context, url, this);
        }
    }

    public class ListItem : ClientObject
    {
        private readonly string url;
        private readonly List parentList;
        private readonly Dictionary<string, object> pending = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal ListItem(ClientRuntimeContext context, string url, List parentList, bool serverObjectIsNull = false) : base(context, serverObjectIsNull)
        {
            this.url = url;
            this.parentList = parentList;
        }

        public List ParentList => parentList;

        public int Id => LocalStore.ItemIdOf(Context, url);

        public object this[string fieldName]
        {
            get
            {
                switch (fieldName)
                {
                    case "ID": return Id;
                    case "UniqueId": return LocalStore.IdOf(Context, url);
                    case "FileRef": return url;
                    case "FileLeafRef": return url.Substring(url.LastIndexOf('/') + 1);
                    case "_UIVersionString": return File.VersionLabel(Context, url);
                    case "Modified": return System.IO.File.GetLastWriteTimeUtc(Context.LocalPath(url));
                }
                LocalStore.ValuesOf(LocalStore.IdOf(Context, url)).TryGetValue(fieldName, out object value);
                return value;
            }
            set { pending[fieldName] = value; }
        }

        /// <summary>Stores the values set since the last update; a file gets a new version.</summary>
        public void Update()
        {
            Guid id = LocalStore.IdOf(Context, url);
            var values = LocalStore.ValuesOf(id);
            lock (values)
            {
                foreach (var pair in pending) values[pair.Key] = pair.Value;
                if (System.IO.File.Exists(Context.LocalPath(url)))
                {
                    values["_version"] = (values.TryGetValue("_version", out object v) ? (int)v : 1) + 1;
                }
            }
            pending.Clear();
        }
    }

    public class Field : ClientObject
    {
        internal Field(ClientRuntimeContext context) : base(context)
        {
        }

        public Guid Id { get; internal set; }
        public string Title { get; internal set; }
        public string InternalName { get; internal set; }
        public string Description { get; internal set; }
    }

    public class FieldCollection : ClientObject, IEnumerable<Field>
    {
        private readonly string listKey;

        internal FieldCollection(ClientRuntimeContext context, string listKey) : base(context)
        {
            this.listKey = listKey;
        }

        private List<Field> Stored
        {
            get
            {
                lock (LocalStore.Fields)
                {
                    if (!LocalStore.Fields.TryGetValue(listKey, out var fields))
                    {
                        LocalStore.Fields[listKey] = fields = new[] { "Title", "Modified", "FileLeafRef" }
                            .Select(n => new Field(Context) { Id = Guid.NewGuid(), Title = n, InternalName = n, Description = "" }).ToList();
                    }
                    return fields;
                }
            }
        }

        /// <summary>Adds a field described by a Field element (DisplayName, Name, Description, ID attributes).</summary>
        public Field AddFieldAsXml(string schemaXml, bool addToDefaultView, AddFieldOptions options)
        {
            XElement element = XElement.Parse(schemaXml);
            string title = (string)element.Attribute("DisplayName") ?? (string)element.Attribute("Name") ?? "";
            string name = (string)element.Attribute("Name") ?? title;
            var field = new Field(Context)
            {
                Id = element.Attribute("ID") != null ? Guid.Parse((string)element.Attribute("ID")) : Guid.NewGuid(),
                Title = title,
                InternalName = name.Replace(" ", "_x0020_"),
                Description = (string)element.Attribute("Description") ?? ""
            };
            lock (LocalStore.Fields) Stored.Add(field);
            return field;
        }

        public IEnumerator<Field> GetEnumerator()
        {
            lock (LocalStore.Fields) return Stored.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
