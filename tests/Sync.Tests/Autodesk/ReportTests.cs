using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using App;
using iTextSharp.text.pdf;
using Talnelia._360Sync.WindowsSync.Utils;
using WelvaVia.Logging;
using Xunit;

namespace Sync.Tests.Autodesk
{
    /// <summary>
    /// The PDF report an RFI is synced as.
    /// </summary>
    public class ReportTests
    {
        [Fact]
        public void RfiReportIsWrittenAsAPdf()
        {
            string path = Path.Combine(Path.GetTempPath(), "rfi-" + Guid.NewGuid().ToString("N") + ".pdf");
            var users = new List<User2> { new User2 { id = "u1", name = "Ana Ruiz", email = "ana@example.com" } };
            var rfi = new Issue5
            {
                Id = "r1",
                CustomIdentifier = "12",
                Title = "Door height",
                Question = "Which height applies?",
                Status = "open",
                CreatedBy = "u1",
                AssignedTo = "u1",
                CreatedAt = new DateTime(2024, 3, 12, 9, 0, 0),
                DistributionList = new List<string> { "u1", "unknown" },
            };
            try
            {
                ForgeRFIPdfHelper.GenerateRFIPdf(rfi, path, users, "Tower", Logger.INSTANCE);

                Assert.Equal("%PDF", Encoding.ASCII.GetString(File.ReadAllBytes(path), 0, 4));
                // Read back: the standard font keeps each text as a literal string of the page content.
                var reader = new PdfReader(path);
                string page = Encoding.ASCII.GetString(reader.GetPageContent(1));
                reader.Close();
                Assert.Contains("(#12 - Door height)", page);
                Assert.Contains("(Which height applies?)", page);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void RfiReportNeedsTheRfiAndAPath()
        {
            Assert.ThrowsAny<Exception>(() => ForgeRFIPdfHelper.GenerateRFIPdf(null, "x.pdf", new List<User2>(), "Tower", Logger.INSTANCE));
            Assert.Throws<ArgumentException>(() => ForgeRFIPdfHelper.GenerateRFIPdf(new Issue5(), "", new List<User2>(), "Tower", Logger.INSTANCE));
        }
    }
}
