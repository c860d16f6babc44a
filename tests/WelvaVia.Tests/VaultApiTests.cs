using System;
using System.IO;
using System.Linq;
using Autodesk.Vault.Abstractions;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Talnelia.Autodesk.Vault2025;
using Talnelia.Autodesk.Vault2025.ObjectEditor;
using Xunit;

namespace WelvaVia.Tests
{
    /// <summary>
    /// VaultApi on the Vault stand-in: each test gets a new vault, copied from the sample, under a
    /// temporary server root.
    /// </summary>
    [Collection("Dialogs")]
    public class VaultApiTests : IDisposable
    {
        readonly string root = Path.Combine(Path.GetTempPath(), "vault-" + Guid.NewGuid().ToString("N"));
        readonly IVaultApi api = new VaultApi();
        readonly object connection;

        public VaultApiTests()
        {
            Directory.CreateDirectory(Path.Combine(root, "Server", "Vault", ".vault"));
            File.Copy("sample-vault.json", Path.Combine(root, "Server", "Vault", ".vault", "vault.json"));
            Environment.SetEnvironmentVariable("VaultServerRoot", Path.Combine(root, "Server"));
            Environment.SetEnvironmentVariable("VaultWorkingFolder", Path.Combine(root, "Work"));
            Dialogs.ErrorOverride = (message, title) => throw new InvalidOperationException("Error dialog: " + message);
            connection = api.GetVaultConnection("localhost", "Vault", false, "Administrator", "");
        }

        public void Dispose() => Directory.Delete(root, true);

        string LocalFile(string name, string text)
        {
            var path = Path.Combine(root, name);
            File.WriteAllText(path, text);
            return path;
        }

        VaultFileDto AddProjectFile(string text = "first") =>
            api.AddOrUpdateFile(connection, api.AddFolder(connection, "Projects", api.GetSubFolders(connection, null)[0].Id).FullName, "a.txt", LocalFile("a.txt", text));

        [Fact]
        public void Connects_and_refuses_a_wrong_password_or_user()
        {
            Assert.True(api.TestVaultConnection("localhost", "Vault", false, "Administrator", ""));
            Assert.False(api.TestVaultConnection("localhost", "Vault", false, "Administrator", "wrong"));
            var refused = Assert.Throws<Exception>(() => api.GetVaultConnection("localhost", "Vault", false, "Nobody", ""));
            Assert.StartsWith("Vault Login Error(s) --", refused.Message);
        }

        [Fact]
        public void Adds_a_file_to_a_folder_and_finds_it_by_path_and_by_id()
        {
            var added = AddProjectFile();

            var byPath = api.GetAllFilesInPath(connection, "$/Projects", includeSubfolders: false)["$/Projects/a.txt"];
            Assert.Equal(added.Id, byPath.Id);
            Assert.Equal(api.GetFolderByPath(connection, "$/Projects").Id, byPath.FolderId);
            var byId = api.GetFileById(connection, added.Id);
            Assert.Equal(("a.txt", 1, 5L), (byId.Name, byId.VersionNumber, byId.FileSize));
        }

        [Fact]
        public void Lists_the_files_of_the_folder_itself_with_its_subfolders()
        {
            var added = AddProjectFile();

            Assert.Equal(added.Id, api.GetAllFilesInPath(connection, "$/Projects")["$/Projects/a.txt"].Id);
        }

        [Fact]
        public void Updating_a_file_adds_a_version_and_acquiring_it_downloads_its_bytes()
        {
            var first = AddProjectFile();
            var second = api.AddOrUpdateFile(connection, "$/Projects", "a.txt", LocalFile("b.txt", "second text"));

            Assert.Equal((first.MasterId, 2), (second.MasterId, second.VersionNumber));
            Assert.NotEqual(first.Checksum, second.Checksum);
            var result = api.AcquireFiles(connection, second).FileResults.Single();
            Assert.Equal("Download", result.AcquisitionOption);
            Assert.Equal("second text", File.ReadAllText(result.LocalPath.FullPath));
        }

        [Fact]
        public void Leaves_an_existing_file_alone_when_not_asked_to_update()
        {
            var first = AddProjectFile();
            var kept = api.AddOrUpdateFile(connection, "$/Projects", "a.txt", LocalFile("b.txt", "other"), updateIfExists: false);

            Assert.Equal((first.Id, 1), (kept.Id, kept.VersionNumber));
        }

        [Fact]
        public void Lists_lifecycle_states_by_definition_and_state()
        {
            var states = api.GetLifecycleStates(connection);

            Assert.Equal(new[] { "Basic Release Process~Obsolete", "Basic Release Process~Released", "Basic Release Process~Work in Progress" },
                states.Select(x => x.DisplayText));
            Assert.All(states, x => Assert.Equal(10, x.LifecycleDefinitionId));
        }

        [Fact]
        public void Deletes_a_file()
        {
            var added = AddProjectFile();

            api.DeleteFile(connection, added, false);

            Assert.Empty(api.GetAllFilesInPath(connection, "$/Projects", includeSubfolders: false));
            Assert.ThrowsAny<Exception>(() => api.GetFileById(connection, added.Id));
        }

        [Fact]
        public void Acquiring_a_deleted_file_raises_its_failure()
        {
            var added = AddProjectFile();
            api.DeleteFile(connection, added, false);

            var failure = Assert.Throws<Exception>(() => api.AcquireFiles(connection, added));
            Assert.StartsWith("The following errors occurred during acquisition.", failure.Message);
            Assert.Contains("a.txt: 1003", failure.Message);
            Assert.Contains("BadFileId", failure.Message);
        }

        [Fact]
        public void Custom_object_editor_saves_a_new_object_with_its_category_lifecycle_and_properties()
        {
            var editor = new CustomObjectEditor((Connection)connection, newCustomObject: new CustomObjectEditor.NewCustomObject { DefinitionId = 5, CategoryId = 20 });
            editor.Name = "Spec 1";
            Assert.True(editor.SetPropertyValue("Description", "first spec"));

            editor.SaveToVault();

            Assert.Equal(("Spec 1", 20L, 11L), (editor.CustomObject.Name, editor.CustomObject.Cat.CatId, editor.CustomObject.LfCyc.LfCycStateId));
            Assert.Equal("first spec", editor.GetVaultPropertyValue("Description"));
        }

        [Fact]
        public void Custom_object_editor_saves_a_changed_value_of_an_existing_property()
        {
            var editor = new CustomObjectEditor((Connection)connection, newCustomObject: new CustomObjectEditor.NewCustomObject { DefinitionId = 5, CategoryId = 20 });
            editor.Name = "Spec 1";
            editor.SetPropertyValue("Description", "first spec");
            editor.SaveToVault();

            Assert.True(editor.SetPropertyValue("Description", "second spec"));
            editor.SaveToVault();

            Assert.Equal("second spec", editor.GetVaultPropertyValue("Description"));
        }

        [Fact]
        public void Program_uploads_the_file_its_settings_name()
        {
            api.AddFolder(connection, "Inbox", api.GetSubFolders(connection, null)[0].Id);
            foreach (var (key, value) in new[] { ("VaultServer", "localhost"), ("VaultName", "Vault"), ("VaultUser", "Administrator"), ("VaultUploadFolder", "$/Inbox"), ("VaultUploadFile", LocalFile("report.txt", "r")) })
                Environment.SetEnvironmentVariable(key, value);

            Program.Main(new string[0]);

            Assert.Equal("report.txt", api.GetAllFilesInPath(connection, "$/Inbox", includeSubfolders: false).Values.Single().Name);
        }
    }
}
