namespace App
{
    public sealed class VersionRecord
    {
    }
}
