namespace App
{
    internal sealed class ResponseItem
    {
    }
}
