namespace App
{
    public sealed class Folder3
    {
    }
}
