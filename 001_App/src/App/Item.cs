namespace App
{
    internal sealed class Item
    {
    }
}
