using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace App
{
    /// <summary>
    /// Joins the PDF files of an item's attachments, in the order given, into one PDF file.
    /// </summary>
    internal static class AttachmentMerger
    {
        internal static void Merge(string targetPath, string[] files)
        {
            using (FileStream stream = new FileStream(targetPath, FileMode.Create))
            {
                Document document = new Document();
                PdfCopy copy = new PdfCopy(document, stream);
                document.Open();
                foreach (string file in files)
                {
                    PdfReader reader = new PdfReader(file);
                    for (int page = 1; page <= reader.NumberOfPages; page++)
                    {
                        copy.AddPage(copy.GetImportedPage(reader, page));
                    }
                    reader.Close();
                }
                document.Close();
            }
        }
    }
}
