namespace Talnelia.Extensions
{
    /// <summary>
    /// Helpers for collecting error texts.
    /// </summary>
    public static class ExceptionHandling
    {
        /// <summary>Appends text on a new line; a null or empty start gives the text alone.</summary>
        public static string StringConcatenateWithNewLine(string start, string text)
            => string.IsNullOrEmpty(start) ? text : start + System.Environment.NewLine + text;
    }
}
