namespace App
{
    public sealed class Permission
    {
    }
}
