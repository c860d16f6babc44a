/*
 * Holds a folder's id, name, parent id and status as plain strings.
 */
namespace App
{
    internal class FolderItem5
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string ParentId { get; set; }

        public string Status { get; set; }
    }
}
