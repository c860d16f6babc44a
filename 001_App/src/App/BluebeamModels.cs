using System;
using System.Collections.Generic;

namespace App
{
    /// <summary>The signed-in user (/users/me).</summary>
    internal sealed class AuthResult
    {
        public string Email { get; set; }
        /// <summary>When the access token the user was read with ends.</summary>
        public DateTimeOffset ExpiresAt { get; set; }
    }

    internal sealed class BluebeamProject
    {
        public string id { get; set; }
        public string name { get; set; }
    }

    internal sealed class BluebeamProjects
    {
        public List<BluebeamProject> items { get; set; } = new List<BluebeamProject>();
    }

    /// <summary>A project folder; the project root is folder 0.</summary>
    internal sealed class BluebeamFolder
    {
        public long id { get; set; }
        public string name { get; set; }
        public string path { get; set; }
        public long parentFolderId { get; set; }
        public bool secure { get; set; }
    }

    internal sealed class ProjectFolders
    {
        public List<BluebeamFolder> items { get; set; } = new List<BluebeamFolder>();
    }

    /// <summary>A project file.</summary>
    internal sealed class FolderEntry
    {
        public long id { get; set; }
        public string name { get; set; }
        public long size { get; set; }
        public bool checkedOut { get; set; }
        public bool locked { get; set; }
        public string downloadUrl { get; set; }
        public string uploadUrl { get; set; }
        public string uploadContentType { get; set; }
        public Dictionary<string, object> metadata { get; set; }
    }

    internal sealed class BluebeamProjectFiles
    {
        public List<FolderEntry> items { get; set; } = new List<FolderEntry>();
    }

    /// <summary>The folders and files directly in one folder.</summary>
    internal sealed class BluebeamProjectFilesAndFolders
    {
        public List<BluebeamFolder> folders { get; set; } = new List<BluebeamFolder>();
        public List<FolderEntry> files { get; set; } = new List<FolderEntry>();
    }

    /// <summary>Reply of a check-out; nothing of it is read.</summary>
    internal sealed class BluebeamCheckout
    {
    }
}
