namespace App
{
    public sealed class Summary
    {
    }
}
