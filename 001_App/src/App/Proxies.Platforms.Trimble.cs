namespace App
{
    /// <summary>Base address of the documents that are not SharePoint ones.</summary>
    internal sealed class ProjectSightConnectBaseUrlReader
    {
        internal static string GetValue() => ProjectSightClient.ConnectBaseUrl;
    }

    /// <summary>Hard cast of a file entry's source to the document file it holds.</summary>
    internal sealed class ExplicitCaster1
    {
        internal static DocumentFile CastToType1(object value) => (DocumentFile)value;
    }

    /// <summary>Id of a document file.</summary>
    internal sealed class DocumentFileIdReader
    {
        internal static string GetId(DocumentFile file) => file.Id;
    }

    /// <summary>Size of a document file.</summary>
    internal sealed class DocumentFileSizeReader
    {
        internal static long? GetSize(DocumentFile file) => file.Size;
    }
}
