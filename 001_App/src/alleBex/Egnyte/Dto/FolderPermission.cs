namespace alleBex.Egnyte.Dto
{
    /// <summary>
    /// A user's permission on a folder, from none to owner; Restricted is what an unreadable
    /// permission text counts as.
    /// </summary>
    public enum FolderPermission
    {
        None,
        Restricted,
        Viewer,
        Editor,
        Full,
        Owner
    }
}
