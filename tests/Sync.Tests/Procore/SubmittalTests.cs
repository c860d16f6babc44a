using System.Collections.Generic;
using System.Linq;
using App;
using Xunit;

namespace Sync.Tests.Procore
{
    /// <summary>
    /// The submittal job's rules that need no server: reading a response text into the
    /// platform's status, picking a field id by name and building a submittal's folder.
    /// </summary>
    public class SubmittalTests
    {
        private static ApiClient5 NewClient()
        {
            return Unconnected.Client<ApiClient5>();
        }

        [Fact]
        public void ResponseTextIsMappedToTheSerializedStatus()
        {
            // The recognised texts are hidden values and read as empty, so an empty or blank
            // response matches the first of them (approved) and any other text is "Other".
            Assert.Equal("approved", ApiClient5.ParseSubmittalResponse("   "));
            Assert.Equal("Other", ApiClient5.ParseSubmittalResponse("Approved as Noted"));
        }

        [Fact]
        public void FieldIdIsFoundByTrimmedExactName()
        {
            var fields = new List<CustomField2>
            {
                new CustomField2 { Key = 11, Value = "Shop Drawing" },
                new CustomField2 { Key = 12, Value = "Sample" },
                new CustomField2 { Key = 13, Value = "Sample" },
            };

            ApiClient5 client = NewClient();

            Assert.Equal(12, client.GetOrCreateItemId("  Sample ", fields));
            // No exact match (case differs) and no fallback field: the synthetic fallback id.
            Assert.Equal(0, client.GetOrCreateItemId("sample", fields));
        }

        [Fact]
        public void SubmittalFolderTakesItsFilesAndTheFirstFileId()
        {
            var files = new List<ProjectFile> { new ProjectFile { id = 501, name = "a.pdf" }, new ProjectFile { id = 502, name = "b.pdf" } };
            var submittal = new Submittal { Id = 77 };

            FolderItem folder = NewClient().BuildSubmittal(files, "12-001 Doors", "Submittals", submittal);

            Assert.Equal(501, folder.id);
            Assert.Equal("12-001 Doors", folder.name);
            // The separator between parent and name is a hidden value and reads as empty.
            Assert.Equal("Submittals12-001 Doors", folder.name_with_path);
            Assert.Equal(77, folder.parent_id);
            Assert.Equal(new long[] { 501, 502 }, folder.files.Select(f => f.id).ToArray());
            Assert.Empty(folder.folders);
        }

        [Fact]
        public void SubmittalWithoutFilesGivesAnEmptyFolder()
        {
            FolderItem folder = NewClient().BuildSubmittal(new List<ProjectFile>(), "x", "y", new Submittal { Id = 1 });

            Assert.Equal(0, folder.id);
            Assert.Null(folder.name);
        }

        [Fact]
        public void NameTextLosesTheCharactersAUrlCannotCarry()
        {
            Assert.Equal("Door hardware rev 2", HttpHelpers.UrlEncode("Door hardware (rev. 2)"));
        }
    }
}
