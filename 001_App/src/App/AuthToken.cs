namespace App
{
    /// <summary>
    /// The signed-in user's profile as the user-profile endpoint returns it; the login source
    /// compares UserName with the connection's user.
    /// </summary>
    public sealed class AuthToken
    {
        public string UserId { get; set; }

        public string UserName { get; set; }
    }
}
