namespace App
{
    internal sealed class ItemAttribute
    {
    }
}
