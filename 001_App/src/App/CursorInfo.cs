namespace App
{
    /// <summary>
    /// Links of a listing page; Next is the cursor of the following page, null on the last page.
    /// </summary>
    public sealed class CursorInfo
    {
        public string Next { get; set; }
    }
}
