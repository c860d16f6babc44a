namespace App
{
    internal sealed class FolderItem4
    {
    }
}
