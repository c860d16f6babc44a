namespace App
{
    internal sealed class Header
    {
    }
}
