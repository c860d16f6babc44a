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
    /// What a BIM 360 sync node works on: the document folders (the only kind that copies
    /// files), RFIs, submittals, the photo gallery or the sheets. Callers compare it with values
    /// from the constant table.
    /// </summary>
    public enum ForgeConnectionType
    {
        Documents = 0,
        RFIs = 1,
        Submittals = 2,
        Photos = 3,
        Sheets = 4
    }
}
