namespace App
{
    public sealed class AuthToken
    {
    }
}
