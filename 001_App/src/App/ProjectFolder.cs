/*
 * Describes a folder as a node in a tree, where ChildFolders nests further ProjectFolder objects.
 */
using Talnelia.Bim360.Forge.HelperClasses;
using System.Collections.Generic;

namespace App
{
    public sealed class ProjectFolder
    {
        public string ProjectId { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Typed as object, so readers must check each entry's type before using it.
        /// </summary>
        public List<object> ChildItems { get; set; }
        public List<ProjectFolder> ChildFolders { get; set; }
        public SubmittalFolderType FolderType { get; set; }
        public string Source { get; set; }
        public System.DateTime Timestamp { get; set; }
    }
}
