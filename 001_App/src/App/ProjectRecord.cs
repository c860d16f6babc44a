namespace App
{
    internal sealed class ProjectRecord
    {
    }
}
