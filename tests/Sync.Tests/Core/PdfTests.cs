using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App;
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

        [Fact]
        public void RfiReportFooterShowsTheFinalPageCountOnEveryPage()
        {
            var rfi = new Issue5 { CustomIdentifier = "7", Title = "Door", CreatedAt = new DateTime(2024, 5, 2),
                Attachments = Enumerable.Range(1, 80).Select(i => new CachedItem { DisplayName = "sheet-" + i + ".pdf" }).ToList() };
            ReadRfiReport(rfi, new List<User2>(), reader =>
            {
                int pages = reader.NumberOfPages;
                Assert.True(pages > 1);
                for (int page = 1; page <= pages; page++)
                {
                    string content = Encoding.GetEncoding(1252).GetString(reader.GetPageContent(page));
                    Assert.Contains("(Page " + page + " of)", content);
                    PdfDictionary xObjects = reader.GetPageN(page).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Xobject);
                    var total = (PrStream)PdfReader.GetPdfObject(xObjects.Get(xObjects.Keys.Cast<PdfName>().Single()));
                    Assert.Contains("(" + pages + ")", Encoding.GetEncoding(1252).GetString(PdfReader.GetStreamBytes(total)));
                }
            });
        }

        [Fact]
        public void RfiReportNamesTheResponderOfTheOfficialResponse()
        {
            var rfi = new Issue5 { CustomIdentifier = "8", Title = "Stair", CreatedAt = new DateTime(2024, 5, 2), CreatedBy = "u1",
                OfficialResponse = "Use A-501.", RespondedBy = "u2" };
            var users = new List<User2> { new User2 { id = "u1", name = "Ann Lee" }, new User2 { id = "u2", name = "Bo Diaz" } };
            ReadRfiReport(rfi, users, reader => Assert.Contains("(By Bo Diaz", Encoding.GetEncoding(1252).GetString(reader.GetPageContent(1))));
        }

        /// <summary>Writes the RFI report to a temporary file and hands its reader to the check.</summary>
        private static void ReadRfiReport(Issue5 rfi, List<User2> users, Action<PdfReader> check)
        {
            string path = Path.Combine(Path.GetTempPath(), "rfi-report-" + Guid.NewGuid().ToString("N") + ".pdf");
            try
            {
                ForgeRFIPdfHelper.GenerateRFIPdf(rfi, path, users, "Tower A", new WelvaVia.Logging.Logger());
                var reader = new PdfReader(path);
                check(reader);
                reader.Close();
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
