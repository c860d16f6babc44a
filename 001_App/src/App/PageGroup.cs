namespace App
{
    internal sealed class PageGroup
    {
    }
}
