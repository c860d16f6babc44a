namespace App
{
    public sealed class ShareRecord
    {
    }
}
