using System.Collections.Generic;
using System.Linq;
using App;
using Newtonsoft.Json;
using Talnelia._360Sync.Platform;
using Talnelia.Bim360.Glue.Dto.Response.V1;
using Xunit;

namespace Sync.Tests.Autodesk
{
    /// <summary>
    /// How the replies of the BIM 360 services become the program's records: Glue projects and
    /// folder trees, tool access and the submittal dates shown in a report.
    /// </summary>
    public class ReplyTests
    {
        [Fact]
        public void GlueProjectPageMapsProjectsAndPaging()
        {
            var page = JsonConvert.DeserializeObject<ProjectListResponseDto_V1>(
                "{\"page\":2,\"page_size\":10,\"total_result_size\":11,\"project_list\":[{\"project_id\":\"p-9\",\"project_name\":\"Caf\u00e2 block\",\"company_id\":\"c-1\"}]}");

            Assert.Equal(2, page.page);
            Assert.Equal(11, page.total_result_size);
            GlueProjectListResponseDto_V1 project = page.project_list.Single();
            Assert.Equal("p-9", project.project_id);
            Assert.Equal("Cafa block", project.ProjectName);
        }

        [Fact]
        public void GlueFolderTreeMapsIdsChildrenDatesAndSizes()
        {
            var root = JsonConvert.DeserializeObject<FolderNode>(
                "{\"object_id\":\"f-1\",\"name\":\"Models\",\"type\":\"folder\",\"folder_contents\":[" +
                "{\"object_id\":\"m-1\",\"parent_folder_id\":\"f-1\",\"name\":\"Tower.nwd\",\"type\":\"model\",\"modified_date\":\"2024-03-12T10:15:00Z\",\"file_size\":\"2048\"}]}");

            Assert.Equal("f-1", root.Id);
            FolderNode model = root.Children.Single();
            Assert.Equal("f-1", model.ParentId);
            Assert.Equal(2048L, model.FileSize);
            Assert.Equal(new System.DateTime(2024, 3, 12, 10, 15, 0), model.LastModified);
            Assert.Null(root.FileSize);
            Assert.Equal(System.DateTime.MinValue, root.LastModified);
        }

        [Fact]
        public void ToolAccessFollowsTheUsersProductAccess()
        {
            var access = new UserProducts
            {
                Products = new List<ProductAccess>
                {
                    new ProductAccess { Key = "docs", Access = "member" },
                    new ProductAccess { Key = "build", Access = "none" },
                },
            };

            ForgeBridge.ToolAccess documents = ForgeBridge.FindToolAccess(access, "docs");
            Assert.True(documents.HasAccess);
            Assert.Equal("member", documents.Level);
            Assert.False(ForgeBridge.FindToolAccess(access, "build").HasAccess);
            Assert.True(ForgeBridge.FindToolAccess(access, "build", "docs").HasAccess);
            Assert.False(ForgeBridge.FindToolAccess(null, "docs").HasAccess);
        }

        [Fact]
        public void FieldFolderListingKeepsTheNamesBelowThePath()
        {
            // The path separator is a hidden text (empty in this build), so every name that
            // continues the path counts as below it.
            string[] names = { "Plans", "Plans/Level 1", "Specs", "" };

            Assert.Equal(new[] { "Plans", "Plans/Level 1", "Specs" }, Bim360Connector.FilterNames("", names, false));
            Assert.Equal(new[] { "Plans/Level 1" }, Bim360Connector.FilterNames("Plans", names, false));
            Assert.Equal(new[] { "Plans/Level 1" }, Bim360Connector.FilterNames("plans", names, true));
            Assert.Empty(Bim360Connector.FilterNames("plans", names, false));
        }

        [Fact]
        public void CompanyReplyFillsTheCity()
        {
            var company = new CompanyInfo();
            company.PopulateFromJson("{\"id\":\"c-1\",\"name\":\"Acme\",\"city\":\"Leeds\"}");

            Assert.Equal("Leeds", company.City);
        }

        [Fact]
        public void SubmittalReportShowsDueDateLeadTimeAndResponseDate()
        {
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "submittal-" + System.Guid.NewGuid().ToString("N") + ".pdf");
            var submittal = new Submittal2
            {
                Id = "s1",
                Identifier = "7",
                Title = "Doors",
                CreatedAt = new System.DateTime(2024, 3, 1),
                DueDate = new System.DateTime(2024, 3, 12),
                LeadTime = 15,
                RespondedAt = new System.DateTime(2024, 3, 20),
                CustomFields = new List<AttributeOption>(),
            };
            try
            {
                Talnelia._360Sync.WindowsSync.Utils.ForgeSubmittalPdfHelper.GenerateSubmittalPdf(submittal, path, new List<User2>(), "Tower", WelvaVia.Logging.Logger.INSTANCE);

                // Read back: the standard font keeps each text as a literal string of the page content.
                var reader = new iTextSharp.text.pdf.PdfReader(path);
                string page = System.Text.Encoding.ASCII.GetString(reader.GetPageContent(1));
                reader.Close();
                Assert.Contains("(Submittal Item: 7 - Doors)", page);
                Assert.Contains("(12 Mar 2024 to 15 20 Mar 2024)", page);
            }
            finally
            {
                System.IO.File.Delete(path);
            }
        }

        [Fact]
        public void RfiKeepsItsLinkedDocumentId()
        {
            var rfi = JsonConvert.DeserializeObject<Issue5>("{\"id\":\"r-1\",\"linkedDocument\":\"urn:adsk.wipprod:dm.lineage:abc\"}");

            Assert.Equal("r-1", rfi.Id);
            Assert.Equal<object>("urn:adsk.wipprod:dm.lineage:abc", rfi.LinkedDocument);
        }
    }
}
