namespace Talnelia.Procore.Dto
{
    /// <summary>
    /// State of an installed app as the service reports it.
    /// </summary>
    public enum AppInstallStatus
    {
    }
}
