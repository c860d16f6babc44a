// Stand-in for SharePoint CSOM: what the server keeps beside the files (unique ids that survive a move,
// list item field values, added list fields), held for the life of the process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Microsoft.SharePoint.Client
{
    internal static class LocalStore
    {
        private static readonly Dictionary<string, Guid> MovedIds = new Dictionary<string, Guid>(StringComparer.OrdinalIgnoreCase);
        internal static readonly Dictionary<Guid, Dictionary<string, object>> Values = new Dictionary<Guid, Dictionary<string, object>>();
        internal static readonly Dictionary<string, List<Field>> Fields = new Dictionary<string, List<Field>>(StringComparer.OrdinalIgnoreCase);

        private static string Key(ClientRuntimeContext context, string serverRelativeUrl) => context.Host + "|" + serverRelativeUrl.TrimEnd('/');

        /// <summary>A path's id: the one it kept through a move, else one derived from host and path.</summary>
        internal static Guid IdOf(ClientRuntimeContext context, string serverRelativeUrl)
        {
            string key = Key(context, serverRelativeUrl);
            lock (MovedIds)
            {
                if (MovedIds.TryGetValue(key, out Guid id)) return id;
            }
            using (MD5 md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(key.ToLowerInvariant())));
            }
        }

        /// <summary>Item id of a path (a positive number taken from its unique id).</summary>
        internal static int ItemIdOf(ClientRuntimeContext context, string serverRelativeUrl)
            => BitConverter.ToInt32(IdOf(context, serverRelativeUrl).ToByteArray(), 0) & 0x7fffffff;

        /// <summary>Moves a folder or file; it and everything under it keep their ids.</summary>
        internal static void Move(ClientRuntimeContext context, string oldUrl, string newUrl)
        {
            string oldPath = context.LocalPath(oldUrl), newPath = context.LocalPath(newUrl);
            var ids = new Dictionary<string, Guid> { { Key(context, newUrl), IdOf(context, oldUrl) } };
            if (Directory.Exists(oldPath))
            {
                foreach (string path in Directory.GetFileSystemEntries(oldPath, "*", SearchOption.AllDirectories))
                {
                    string rel = path.Substring(oldPath.Length).Replace(Path.DirectorySeparatorChar, '/');
                    ids[Key(context, newUrl.TrimEnd('/') + rel)] = IdOf(context, oldUrl.TrimEnd('/') + rel);
                }
                Directory.Move(oldPath, newPath);
            }
            else
            {
                System.IO.File.Move(oldPath, newPath);
            }
            lock (MovedIds)
            {
                foreach (var pair in ids) MovedIds[pair.Key] = pair.Value;
            }
        }

        /// <summary>Server-relative URL of the folder or file with this id under a folder, or null.</summary>
        internal static string Find(ClientRuntimeContext context, string underUrl, Func<string, bool> match)
        {
            string root = context.LocalPath(underUrl);
            if (!Directory.Exists(root)) return null;
            if (match(underUrl)) return underUrl;
            foreach (string path in Directory.GetFileSystemEntries(root, "*", SearchOption.AllDirectories))
            {
                string url = underUrl.TrimEnd('/') + path.Substring(root.Length).Replace(Path.DirectorySeparatorChar, '/');
                if (match(url)) return url;
            }
            return null;
        }

        internal static Dictionary<string, object> ValuesOf(Guid id)
        {
            lock (Values)
            {
                if (!Values.TryGetValue(id, out var values)) Values[id] = values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                return values;
            }
        }
    }
}
