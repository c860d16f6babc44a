namespace App
{
    /// <summary>
    /// The default values of an issue template's review (no member is read).
    /// </summary>
    internal sealed class ReviewAssignment
    {
    }
}
