namespace App
{
    internal sealed class LoadResult
    {
    }
}
