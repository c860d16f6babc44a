using System;
using System.Collections.Generic;
using System.Linq;
using WelvaVia;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using File = Autodesk.Connectivity.WebServices.File;
using Folder = Autodesk.Connectivity.WebServices.Folder;

namespace Talnelia.Autodesk.Vault2025.Util
{
    /// <summary>
    /// Helper methods for Vault file actions
    /// </summary>
    public static class FileManager
    {
        /// <summary>
        /// Acquires the specified files.
        /// </summary>
        /// <param name="connection">Connection</param>
        /// <param name="acquireOptions">Acquisition option(s)</param>
        /// <param name="files">Array of Files to acquire. Does not have to include FilePaths for download to work.</param>
        /// <param name="fileIds">Array of File ids to acquire</param>
        public static AcquireFilesResults AcquireFiles(Connection connection, global::Autodesk.DataManagement.Client.Framework.Vault.Settings.AcquireFilesSettings.AcquisitionOption acquireOptions, File[] files = null, long[] fileIds = null)
        {
            var documentsToDownload = new List<File>();
            if (files != null) documentsToDownload.AddRange(files);
            if (fileIds != null) documentsToDownload.AddRange(connection.WebServiceManager.DocumentService.GetFilesByIds(fileIds));

            AcquireFilesSettings acquireFilesSettings = new AcquireFilesSettings(connection, false);
            foreach (var file in documentsToDownload)
            {
                acquireFilesSettings.AddFileToAcquire(new FileIteration(connection, file), acquireOptions);
            }

            return connection.FileManager.AcquireFiles(acquireFilesSettings);
        }

        /// <summary>
        /// Acquires the latest versions of files specified by MasterIds. Only updates the top level file, not associated files (no downstream references).
        /// </summary>
        /// <param name="connection">Connection</param>
        /// <param name="acquireOptions">Acquisition option(s)</param>
        /// <param name="masterIds">Array of File MasterIds to acquire</param>
        public static AcquireFilesResults AcquireLatestFiles(Connection connection, global::Autodesk.DataManagement.Client.Framework.Vault.Settings.AcquireFilesSettings.AcquisitionOption acquireOptions, long[] masterIds)
        {
            var fileLatest = connection.WebServiceManager.DocumentService.GetLatestFilesByMasterIds(masterIds);
            return AcquireFiles(connection, acquireOptions, fileLatest, null);
        }

        /// <summary>
        /// Add or update a file, in Vault, based on a Vault folder path
        /// </summary>
        /// <param name="connection">Connection</param>
        /// <param name="folderPath">Destination folder, to look for existing file</param>
        /// <param name="fileName">File name and extension, ex: test.txt</param>
        /// <param name="newFilePath">Local file, to upload</param>
        /// <param name="file">If a File object is already available, send it here to skip the Vault webservice call to get it again</param>
        /// <param name="comment">Check-in comment, only visible if you're also updating an existing file</param>
        /// <param name="updateIfExists">False to return the existing file unchanged if it already exists</param>
        /// <param name="throwException">False to return null instead of throwing any exceptions</param>
        public static File AddOrUpdateFile(Connection connection, string folderPath, string fileName, string newFilePath, File file = null, string comment = "", bool updateIfExists = true, bool throwException = true)
        {
            try
            {
                if (file == null)
                {
                    // check if file already exists (a new file is not an error: no "not found" dialog)
                    file = API.GetFileByPath(connection.WebServiceManager, $"{folderPath}/{fileName}", false);
                }

                FileIteration fileNew = null;
                // if file exists, update
                if (file != null && updateIfExists)
                {
                    if (!file.CheckedOut)
                    {
                        var result = AcquireFiles(connection, global::Autodesk.DataManagement.Client.Framework.Vault.Settings.AcquireFilesSettings.AcquisitionOption.Download | global::Autodesk.DataManagement.Client.Framework.Vault.Settings.AcquireFilesSettings.AcquisitionOption.Checkout, files: file.ToSingleArray());
                        result.VerifyAcquireResults();
                        file = (File)result.FileResults.First().NewFileIteration;
                    }

                    fileNew = connection.FileManager.CheckinFile(new FileIteration(connection, file), comment, false, new FileAssocParam[0], (BOM)null, false, fileName, file.FileClass, file.Hidden, new global::Autodesk.DataManagement.Client.Framework.Currency.FilePathAbsolute(newFilePath));
                }
                // if file does not exist, create new file
                else if (file == null)
                {
                    var folder = connection.WebServiceManager.DocumentService.GetFolderByPath(folderPath);
                    fileNew = connection.FileManager.AddFile(new global::Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder(connection, folder), comment, new FileAssocParam[0], (BOM)null, (FileClassification)0, false, new global::Autodesk.DataManagement.Client.Framework.Currency.FilePathAbsolute(newFilePath));
                }
                // don't update existing...
                else
                {
                    return file;
                }
                
                return fileNew;
            }
            catch (Exception ex)
            {
                var error = ErrorCodes.DisplayErrorMessage(ex, showErrorDialog: !throwException);
                if (throwException) throw new Exception(error);
                return null;
            }
        }

        /// <summary>
        /// Downloads the latest copy of a file by Vault path
        /// </summary>
        /// <param name="connection">Connection</param>
        /// <param name="targetFile">Full Vault path</param>
        /// <param name="checkout">Whether to checkout in addition to downloading</param>
        /// <param name="showErrorMessage">Whether to show an Error dialog to the user before returning null</param>
        /// <param name="throwException">Whether to throw an exception instead of returning null</param>
        public static string DownloadFileByPath(Connection connection, string targetFile, bool checkout, bool showErrorMessage = true, bool throwException = false)
        {
            try
            {
                File file = API.GetFileByPath(connection.WebServiceManager, targetFile);
                var options = global::Autodesk.DataManagement.Client.Framework.Vault.Settings.AcquireFilesSettings.AcquisitionOption.Download;
                if (checkout) options |= global::Autodesk.DataManagement.Client.Framework.Vault.Settings.AcquireFilesSettings.AcquisitionOption.Checkout;

                AcquireFilesResults result = AcquireLatestFiles(connection, options, file.MasterId.ToSingleArray());
                result.VerifyAcquireResults();
                return result.FileResults.First().LocalPath.FullPath;
            }
            catch (Exception ex)
            {
                var error = ErrorCodes.DisplayErrorMessage(ex, showErrorDialog: false);
                if (showErrorMessage) Dialogs.Error($"Error downloading file:\n{targetFile}\n\n{error}", "Error");
                if (throwException) throw new Exception(error);
                return null;
            }
        }

        /// <summary>
        /// Verifies the results of a file take-out operation and throws an exception if one or more failed
        /// </summary>
        /// <param name="results">Results object, containing exceptions to be verified</param>
        /// <param name="throwException">False to return false instead of throwing an exception</param>
        public static bool VerifyAcquireResults(this AcquireFilesResults results, bool throwException = true)
        {
            List<string> errors = new List<string>();

            if (results.IsCancelled)
            {
                errors.Add("Acquire operation was canceled.");
            }
            else
            {
                foreach (var fileResult in results.FileResults)
                {
                    if (fileResult.Status == FileAcquisitionResult.AcquisitionStatus.Failed)
                    {
                        errors.Add(
                            $"{fileResult.File.EntityName}: {ErrorCodes.DisplayErrorMessage(fileResult.Exception, showErrorDialog: false).Replace(Environment.NewLine, ". ")}");
                    }
                }
            }

            if (errors.Count == 0)
            {
                return true;
            }

            if (throwException)
            {
                errors.Insert(0, "");
                throw new Exception("The following errors occurred during acquisition." + string.Join(Environment.NewLine + "  - ", errors));
            }

            return false;
        }
    }
}
