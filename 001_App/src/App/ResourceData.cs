namespace App
{
    internal sealed class ResourceData
    {
    }
}
