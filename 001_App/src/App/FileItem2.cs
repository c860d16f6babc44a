namespace App
{
    internal sealed class FileItem2
    {
    }
}
