namespace Talnelia.Bim360.Forge.HelperClasses
{
    /// <summary>
    /// Workflow states of an RFI; a state's name is compared with the status the service reports.
    /// </summary>
    public enum ForgeRFIStatuses
    {
        Open = 0,
        Submitted = 1,
        Answered = 2,
        Closed = 3
    }

    /// <summary>
    /// Kind of a folder in the RFI folder tree; the values come from the constant table.
    /// </summary>
    public enum RFIFolderType
    {
    }

    /// <summary>
    /// Kind of a folder in the submittal folder tree; the values come from the constant table.
    /// </summary>
    public enum SubmittalFolderType
    {
    }

    /// <summary>
    /// Kind of a folder in the photo gallery tree; the values come from the constant table.
    /// </summary>
    public enum GalleryFolderType
    {
    }

    /// <summary>
    /// How a sync node reaches the service; the values come from the constant table.
    /// </summary>
    public enum ForgeConnectionType
    {
    }
}
