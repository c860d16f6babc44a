using System;

namespace Talnelia.Microsoft.SharePoint.Dto
{
    /// <summary>
    /// One row of a list or folder listing: a library, a folder or a file. Unset values keep their
    /// defaults, so a folder row has no FileName or FileSize.
    /// </summary>
    public class ListRow
    {
        public string ID { get; set; }
        public string UniqueId { get; set; }
        public string Title { get; set; }
        public bool Hidden { get; set; }
        public string LinkFilename { get; set; }
        public string FileName { get; set; }
        public string FileRef { get; set; }
        public string FileSize { get; set; }
        public string VersionId { get; set; }
        public DateTime Modified { get; set; }
        public bool IsCheckedOut { get; set; }

        public bool IsHidden() => Hidden;
    }
}
