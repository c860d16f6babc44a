namespace App
{
    internal sealed class PendingChange
    {
    }
}
