// Stand-in for the Vault SDK's client framework (Autodesk.DataManagement.Client.Framework.*): log-in,
// connections, file iterations, and acquiring (download/check-out), adding and checking in files
// on the vault kept by VaultStore. Downloads go to the working folder named by the setting
// VaultWorkingFolder (app settings or environment; else <temp>/VaultWorkingFolder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;
using ACW = Autodesk.Connectivity.WebServices;
using Option = Autodesk.DataManagement.Client.Framework.Vault.Settings.AcquireFilesSettings.AcquisitionOption;

namespace Autodesk.DataManagement.Client.Framework.Currency
{
    public class FilePathAbsolute
    {
        public FilePathAbsolute(string path) { FullPath = Path.GetFullPath(path); }

        public string FullPath { get; }
        public string FileName => Path.GetFileName(FullPath);
        public string FileExtension => Path.GetExtension(FullPath);
        public string FolderPath => Path.GetDirectoryName(FullPath);
    }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections
{
    [Flags]
    public enum AuthenticationFlags { Standard = 0, WindowsAuthentication = 1, ReadOnly = 2 }

    public class Connection
    {
        internal readonly VaultSession Session;

        internal Connection(VaultSession session)
        {
            Session = session;
            WebServiceManager = new WebServiceManager(session);
            FileManager = new Services.Connection.FileManager(this);
        }

        public WebServiceManager WebServiceManager { get; }
        public Services.Connection.FileManager FileManager { get; }
        public string Vault => Session.Vault;
    }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities
{
    public class FileIteration
    {
        internal readonly ACW.File File;
        public FileIteration(Connection connection, ACW.File file) { File = file; }

        public string EntityName => File.Name;
        public static implicit operator ACW.File(FileIteration iteration) => iteration?.File;
    }

    public class Folder
    {
        internal readonly ACW.Folder Entity;
        public Folder(Connection connection, ACW.Folder folder) { Entity = folder; }
    }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Settings
{
    public class AcquireFilesSettings
    {
        [Flags]
        public enum AcquisitionOption { Download = 1, Checkout = 2 }

        internal readonly List<KeyValuePair<FileIteration, AcquisitionOption>> Files = new List<KeyValuePair<FileIteration, AcquisitionOption>>();

        public AcquireFilesSettings(Connection connection, bool useDefaults) { }

        public void AddFileToAcquire(FileIteration file, AcquisitionOption option) => Files.Add(new KeyValuePair<FileIteration, AcquisitionOption>(file, option));
    }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Results
{
    public class AcquireFilesResults
    {
        public bool IsCancelled { get; internal set; }
        public IEnumerable<FileAcquisitionResult> FileResults { get; internal set; }
    }

    public class FileAcquisitionResult
    {
        public enum AcquisitionStatus { Success, Failed }

        public FileIteration File { get; internal set; }
        public FileIteration NewFileIteration { get; internal set; }
        public FilePathAbsolute LocalPath { get; internal set; }
        public Option AcquisitionOption { get; internal set; }
        public AcquisitionStatus Status { get; internal set; }
        public Exception Exception { get; internal set; }
    }

    public class LogInResult
    {
        public bool Success { get; internal set; }
        public Dictionary<string, string> ErrorMessages { get; } = new Dictionary<string, string>();
        public Connection Connection { get; internal set; }
    }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Library
{
    public static class ConnectionManager
    {
        public static LogInResult LogIn(string server, string vaultName, string userName, string password, AuthenticationFlags flags)
        {
            var result = new LogInResult();
            try
            {
                result.Connection = new Connection(VaultSession.Open(server, vaultName, userName, password, flags.HasFlag(AuthenticationFlags.WindowsAuthentication), flags.HasFlag(AuthenticationFlags.ReadOnly)));
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.ErrorMessages.Add(ex.GetType().Name, ex.Message);
            }
            return result;
        }
    }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Services.Connection
{
    using VaultConnection = Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection;

    public class FileManager
    {
        readonly VaultConnection connection;
        internal FileManager(VaultConnection connection) { this.connection = connection; }

        public AcquireFilesResults AcquireFiles(AcquireFilesSettings settings) =>
            new AcquireFilesResults { FileResults = settings.Files.Select(x => Acquire(x.Key, x.Value)).ToList() };

        /// <summary>Checks the file out and/or downloads it to the working folder, under its vault path.</summary>
        FileAcquisitionResult Acquire(FileIteration file, Option option)
        {
            var result = new FileAcquisitionResult { File = file, AcquisitionOption = option };
            try
            {
                connection.Session.Edit(s =>
                {
                    var version = option.HasFlag(Option.Checkout) ? s.Checkout(file.File.Id) : s.FileById(file.File.Id);
                    if (option.HasFlag(Option.Download))
                    {
                        var root = VaultSession.Setting("VaultWorkingFolder") ?? Path.Combine(Path.GetTempPath(), "VaultWorkingFolder");
                        var path = Path.Combine(new[] { root }.Concat(s.FolderById(version.FolderId).FullName.Split('/').Skip(1)).Concat(new[] { version.Name }).ToArray());
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        System.IO.File.WriteAllBytes(path, s.Content(version));
                        result.LocalPath = new FilePathAbsolute(path);
                    }
                    result.NewFileIteration = new FileIteration(connection, version);
                });
            }
            catch (Exception ex)
            {
                result.Status = FileAcquisitionResult.AcquisitionStatus.Failed;
                result.Exception = ex;
            }
            return result;
        }

        public FileIteration CheckinFile(FileIteration file, string comment, bool keepCheckedOut, FileAssocParam[] associations, BOM bom, bool copyBom,
            string newFileName, FileClassification fileClassification, bool hidden, FilePathAbsolute filePath) =>
            new FileIteration(connection, connection.Session.Edit(s =>
                s.Checkin(file.File.MasterId, newFileName, System.IO.File.ReadAllBytes(filePath.FullPath), associations, fileClassification, hidden, keepCheckedOut)));

        public FileIteration AddFile(Currency.Entities.Folder parent, string comment, FileAssocParam[] associations, BOM bom,
            FileClassification fileClassification, bool hidden, FilePathAbsolute filePath) =>
            new FileIteration(connection, connection.Session.Edit(s =>
                s.AddFile(parent.Entity.Id, filePath.FileName, System.IO.File.ReadAllBytes(filePath.FullPath), associations, fileClassification, hidden)));
    }
}

// Namespaces the callers import without using a type from them.
namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem { internal static class NamespaceMarker { } }
namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Jobs { internal static class NamespaceMarker { } }
namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties { internal static class NamespaceMarker { } }
namespace Autodesk.DataManagement.Client.Framework.Vault.Policies { internal static class NamespaceMarker { } }
