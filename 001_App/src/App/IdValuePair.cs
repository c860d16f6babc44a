namespace App
{
    internal sealed class IdValuePair
    {
    }
}
