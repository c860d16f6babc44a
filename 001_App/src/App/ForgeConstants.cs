/*
 * Holds shared label text and a length limit, plus a helper that shortens over-long names.
 */
namespace App
{
    internal static class ForgeConstants
    {
        public const string ViewpointDescription = "Viewpoint Description";
        public const string SeldedexDescription = "Seldedex Description";
        public const string RevisionLabel = "Revision";
        public const int MaxNameLength = 100;

        public static (string name, string description) TruncateNameParts(string name, string description)
        {
            if (string.IsNullOrWhiteSpace(name) || name.Length <= MaxNameLength)
                return (name, description);

            // A 150-character name becomes its first 88 characters (100 - 12), and the full name
            // moves into the description.
            var updatedName = name.Substring(0, MaxNameLength - 12);
            var addedDescription = name + " " + (description ?? string.Empty);
            return (updatedName, addedDescription);
        }
    }
}
