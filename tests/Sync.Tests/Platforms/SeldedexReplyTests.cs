using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Talnelia.Seldedex.Dto.Document;
using Talnelia.Seldedex.Dto.Folder;
using Xunit;

namespace Sync.Tests.Platforms
{
    public class SeldedexReplyTests
    {
        private static T Read<T>(string xml) => (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));

        [Fact]
        public void FolderListReplyBecomesTheFolderTree()
        {
            var reply = Read<FolderListResponse>(
                "<seldedexDataList><folderVO><FolderName>Root</FolderName><FolderID>1</FolderID>"
                + "<folderVO><FolderName>Drawings</FolderName><FolderID>2</FolderID><ParentFolderID>1</ParentFolderID>"
                + "<folderVO><FolderName>Issued</FolderName><FolderID>3</FolderID><ParentFolderID>2</ParentFolderID></folderVO></folderVO>"
                + "<folderVO><FolderName>Specs</FolderName><FolderID>4</FolderID><ParentFolderID>1</ParentFolderID></folderVO></folderVO></seldedexDataList>");

            SeldedexFolder root = reply.RootFolder;
            Assert.False(reply.HasError);
            Assert.Equal("Root", root.FolderName);
            Assert.Equal(new[] { "Drawings", "Specs" }, root.Folders.ConvertAll(f => f.FolderName));
            Assert.Equal("Issued", root.Folders[0].Folders[0].FolderName);
            Assert.Equal("2", root.Folders[0].Folders[0].ParentFolderID);
            Assert.Empty(root.Folders[1].Folders ?? new List<SeldedexFolder>());
        }

        [Fact]
        public void OnlyTheErrorDescriptionMakesAReplyAnError()
        {
            var withCodeOnly = Read<DocumentListsResponse>("<seldedexDataList><errorCode>7</errorCode><errorMessage>x</errorMessage></seldedexDataList>");
            var failed = Read<DocumentListsResponse>("<seldedexDataList><errorCode>7</errorCode><errorMessage>Denied</errorMessage><errorDescription>No access</errorDescription></seldedexDataList>");

            Assert.False(withCodeOnly.HasError);
            Assert.True(failed.HasError);
            Assert.Equal("Error Code : 7   | Error Message : Denied   | Error Description : No access", failed.ErrorString);
        }
    }
}
