using System.Collections.Generic;
using System.Linq;
using App;
using Newtonsoft.Json;
using Xunit;

namespace Sync.Tests.Procore
{
    /// <summary>
    /// The drawing job's mapping of a revision reply into the program's file record.
    /// </summary>
    public class DrawingTests
    {
        private const string RevisionReply = @"{
            ""id"": 9001, ""drawing_id"": 300, ""number"": "" A-101 "", ""title"": "" Ground Floor "",
            ""pdf_size"": 2048, ""pdf_url"": ""https://files.example/a101.pdf"", ""revision_number"": ""3"",
            ""drawing_date"": ""2024-03-01T00:00:00Z"", ""received_date"": ""2024-03-05T00:00:00Z"",
            ""status"": ""published"", ""current"": true,
            ""drawing_set"": { ""id"": 41, ""name"": ""Issued for Construction"" },
            ""drawing_area"": { ""id"": 7, ""name"": ""Building A"" },
            ""discipline"": { ""id"": 2, ""name"": ""Architectural"" }
        }";

        private static RemoteClient NewClient()
        {
            return Unconnected.Client<RemoteClient>();
        }

        [Fact]
        public void RevisionReplyBecomesAFileRecordWithItsSetAndHistory()
        {
            DrawingRevision revision = JsonConvert.DeserializeObject<DrawingRevision>(RevisionReply);
            var older = new DrawingRevision { id = 8000, pdf_url = "https://files.example/old.pdf", pdf_size = 1024, revision_number = "2", number = "A-101", drawing_id = 300 };
            var sets = new List<DrawingSet> { new DrawingSet { id = 40, name = "Bid" }, new DrawingSet { id = 41, name = "IFC" } };

            ProjectFile file = NewClient().BuildPagePackage(12, revision, new DrawingArea { id = 7, name = "Building A" },
                new List<DrawingRevision> { older, revision }, sets);

            Assert.Equal(300, file.id);
            // The separators are hidden values and read as empty; number and title are trimmed.
            Assert.Equal("A-101Ground Floor", file.name);
            Assert.Equal(7, file.AreaId);
            Assert.Equal(2048, file.size);
            Assert.Equal("Architectural", file.Revision);
            Assert.Equal("3", file.RevisionCode);
            Assert.Equal("3", file.LatestRevisionCode);
            Assert.Equal("Building A Ground Floor ", file.name_with_path);
            Assert.Same(sets[1], file.drawing_Set);
            Assert.Equal("published", file.status);
            Assert.Equal("https://files.example/a101.pdf", file.selected_revision_url);
            Assert.Equal(new long[] { 8000, 9001 }, file.file_versions.Select(v => v.id).ToArray());
        }

        [Fact]
        public void FileNameIsTheNumberAloneWhenSoConfigured()
        {
            DrawingRevision revision = JsonConvert.DeserializeObject<DrawingRevision>(RevisionReply);
            RemoteClient client = NewClient();
            client.UseDrawingNumberAsFileName = true;

            ProjectFile file = client.BuildPagePackage(12, revision, null, new List<DrawingRevision>(), new List<DrawingSet>());

            Assert.Equal("A-101", file.name);
            // Without an area the path keeps only the title; without a matching set none is linked.
            Assert.Equal(" Ground Floor ", file.name_with_path);
            Assert.Null(file.drawing_Set);
            Assert.Empty(file.file_versions);
        }
    }
}
