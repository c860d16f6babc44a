namespace App
{
    /// <summary>
    /// Paging part of a listing reply: the links to the neighbouring pages.
    /// </summary>
    public class Pagination
    {
        public CursorInfo Links { get; set; }
    }
}
