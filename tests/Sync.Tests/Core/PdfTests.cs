using System;
using System.IO;
using System.Text;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Talnelia._360Sync.WindowsSync.Utils;
using Xunit;

namespace Sync.Tests.Core
{
    /// <summary>
    /// Report PDFs written to a temporary file and read back.
    /// </summary>
    public class PdfTests
    {
        [Fact]
        public void EveryPageCarriesTheHeaderFooterAndItsNumber()
        {
            string path = Path.Combine(Path.GetTempPath(), "core-report-" + Guid.NewGuid().ToString("N") + ".pdf");
            try
            {
                using (FileStream stream = File.Create(path))
                {
                    var document = new Document(PageSize.A4, 36, 36, 60, 60);
                    PdfWriter.GetInstance(document, stream).PageEvent = new PageEventsHelper("Tower A", "RFI #12 - Door", "Created by Ann Lee");
                    document.Open();
                    document.Add(new Paragraph("Which door hardware applies?"));
                    document.NewPage();
                    document.Add(new Paragraph("Use the schedule in A-501."));
                    document.Close();
                }

                var reader = new PdfReader(path);
                Assert.Equal(2, reader.NumberOfPages);
                for (int page = 1; page <= 2; page++)
                {
                    string content = Encoding.GetEncoding(1252).GetString(reader.GetPageContent(page));
                    Assert.Contains("(Tower A)", content);
                    Assert.Contains("(RFI #12 - Door)", content);
                    Assert.Contains("(Created by Ann Lee)", content);
                    Assert.Contains("(Page " + page + " of )", content);
                }
                reader.Close();
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
