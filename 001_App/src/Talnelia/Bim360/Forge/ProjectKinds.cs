namespace Talnelia.Bim360.Forge
{
    /// <summary>
    /// Kind of a project, read off the prefix of its id ("a." or "b.").
    /// </summary>
    public enum ProjectType
    {
        Other = 0,
        BIM360 = 1,
        ACC = 2
    }

    /// <summary>
    /// Platform a project lives on, read from the project type the service reports.
    /// </summary>
    public enum ProjectPlatform
    {
        Unknown = 0,
        BIM360 = 1,
        ACC = 2
    }

    /// <summary>
    /// Data centre of the account; only EU gets a regional host.
    /// </summary>
    public enum ServerLocation
    {
        US = 0,
        EU = 1
    }
}
