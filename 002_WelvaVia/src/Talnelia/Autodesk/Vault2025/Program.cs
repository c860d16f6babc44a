/*
 * Uploads one local file into a Vault folder. Main builds a connection from settings and calls
 * UploadFile. UploadFile resolves the target folder to its full path through GetFolderDisplayText
 * and GetFolderId, takes the leaf file name from the local path, and passes both to
 * FileManager.AddOrUpdateFile. The folder reference may be a numeric id or a folder path, and each
 * lookup goes through the connection's document service.
 */
using System;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Autodesk.Connectivity.WebServices;
using System.IO;
using System.Windows;
using Talnelia.Autodesk.Vault2025.Util;

namespace Talnelia.Autodesk.Vault2025
{
    public class Program
    {
        /// <summary>
        /// Test entry point that uploads a single file into folder id 2, or the folder the settings
        /// name. Any failure propagates unchanged to the caller.
        /// </summary>
        public static void Main(string[] args)
        {
            try
            {

                // Server, vault, user and the file to upload come from the settings (app settings,
                // else the environment), so this entry only reaches the server they name.
                Func<string, string> setting = key => System.Configuration.ConfigurationManager.AppSettings[key] ?? Environment.GetEnvironmentVariable(key);
                // A missing password setting becomes an empty string, while missing server, vault
                // or user settings are passed through as null.
                global::Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection connection = Talnelia.Autodesk.Vault2025.Util.Methods.GetVaultConnection(setting("VaultServer"), setting("VaultName"), false, setting("VaultUser"), setting("VaultPassword") ?? "");

                string uploadFolderId = setting("VaultUploadFolder") ?? "2";
                string uploadFilePath = setting("VaultUploadFile");
                global::Autodesk.Connectivity.WebServices.File responseUploadFile = UploadFile(connection, uploadFolderId, uploadFilePath);

            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public static global::Autodesk.Connectivity.WebServices.File UploadFile(global::Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection connection, string toFolderId, string windowsFilePath)
        {
            string folderDisplayText = Program.GetFolderDisplayText(connection, toFolderId);
            string fileName = Alphaleonis.Win32.Filesystem.Path.GetFileName(windowsFilePath);
            // The file name in Vault is the local file's leaf name; for example,
            // C:\work\bracket.ipt is stored as bracket.ipt in the resolved folder.
            return FileManager.AddOrUpdateFile(connection, folderDisplayText, fileName, windowsFilePath, null, "", true, true);
           
        }

        public static string GetFolderDisplayText(global::Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection connection, string folderId)
        {
            // A path argument costs two server calls: GetFolderId finds the folder by path, then
            // GetFolderById fetches it again only to read FullName.
            return ((DocumentServiceBase)connection.WebServiceManager.DocumentService).GetFolderById(Program.GetFolderId(connection, folderId)).FullName;
        }

        private static long GetFolderId(global::Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection connection, string folderId)
        {
            long result;
            // Any text that parses as a long is treated as an id, so "2" selects folder 2 even if
            // a folder path named 2 was meant. Anything else is looked up as a path, and a null
            // lookup result becomes an exception.
            if (long.TryParse(folderId, out result))
                return result;
            global::Autodesk.Connectivity.WebServices.Folder folderByPath = ((DocumentServiceBase)connection.WebServiceManager.DocumentService).GetFolderByPath(folderId);
            if (folderByPath == null)
                throw new Exception("Could not find folder with path: " + folderId);
            return folderByPath.Id;
        }



    }
}
