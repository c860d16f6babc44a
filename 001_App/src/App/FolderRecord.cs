namespace App
{
    internal sealed class FolderRecord
    {
    }
}
