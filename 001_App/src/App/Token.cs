namespace App
{
    internal sealed class Token
    {
    }
}
