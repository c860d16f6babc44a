namespace alleBex.Trimble.Dto
{
    /// <summary>
    /// Kind of a connection, project or folder entry; the clients tell the portfolio layout from the
    /// project layout by it.
    /// </summary>
    internal enum ConnectionType
    {
        Default,
        Portfolio,
        Project,
        ProjectHub,
        SharePoint,
        ProjectSightProjectConnection,
        ProjectSightPortfolioConnection
    }

    /// <summary>
    /// How the token client signs in: interactively with an authorization code, or with the client
    /// id and secret alone.
    /// </summary>
    internal enum OAuthGrantType
    {
        AuthorizationCode,
        ClientCredentials
    }
}
