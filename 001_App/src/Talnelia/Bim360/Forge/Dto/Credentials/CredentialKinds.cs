namespace Talnelia.Bim360.Forge.Dto.Credentials
{
    /// <summary>
    /// Permissions a client asks for; each granted flag adds its scope name to the token request.
    /// The flag values come from the constant table.
    /// </summary>
    [System.Flags]
    public enum PermissionScope
    {
        None = 0
    }

    /// <summary>
    /// How a session signs in: client credentials, a user login, or the Field ticket login.
    /// </summary>
    public enum AuthenticationType
    {
        TwoLegged = 0,
        ThreeLegged = 1,
        Field = 2
    }
}
