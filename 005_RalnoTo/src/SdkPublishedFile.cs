using System;
using System.Linq;
using System.Collections.Generic;
using RalnoTo.BatchPrintService;
using RalnoTo.PublishedFileService;
using System.IO;
using System.Web;
using System.Web.Script.Serialization;

namespace RalnoTo
{
    /// <summary>
    /// Contains functions that publish files to and retrieve published files from the calteFen server
    /// </summary>
    public class SdkPublishedFile
    {

        /// <summary>
        /// The types of PublishedFiles that are determined from the source objects
        /// </summary>
        public enum PublishType
        {
            /// <summary>
            /// Files corresponding to Source objects of type BatchPrint
            /// </summary>
            batchPrint
        }


        /// <summary>
        /// The proxy to calteFen PublishedFile web service.
        /// </summary>
        private static RalnoTo.PublishedFileService.PublishedFileClient _proxyPublishedFile = SdkUtilities.GetPublishedFileProxy();

        private static RalnoTo.PublishedFileService.PublishedFileClient ProxyPublishedFile() => SdkUtilities.Renewed(ref _proxyPublishedFile, SdkUtilities.GetPublishedFileProxy);

        /// <summary>
        /// One shared batch-print proxy serves every call. It is first created when the class is
        /// first used, so a failure there surfaces as a type initialization error.
        /// ProxyBatchPrint() replaces it when its channel has faulted.
        /// </summary>
        private static BatchPrintClient _proxyBatchPrint = SdkUtilities.GetBatchPrintProxy();

        private static BatchPrintClient ProxyBatchPrint() => SdkUtilities.Renewed(ref _proxyBatchPrint, SdkUtilities.GetBatchPrintProxy);






        /// <summary>
        /// This will ensure publication of files.
        /// It will publish any files that are not already published, or out of date.
        /// Files that are already published and up to date will not be re-published
        /// </summary>
        /// <param name="IDs"></param>
        /// <param name="token"></param>
        /// <param name="publishType"></param>
        /// <returns></returns>
        public static List<SdkResult> Publish(List<Guid> IDs, string token, PublishType publishType)
        {
            // Only batchPrint is handled. Any other value returns this empty list without calling
            // the service.
            List<SdkResult> results = new List<SdkResult>();

            if (publishType == PublishType.batchPrint)
            {
                //
                // call webservice to publish the batch print files for the given list of Batch Print IDs
                //
                BatchPrintService.OperationResult[] prResults = ProxyBatchPrint().Publish(token, IDs.ToArray());

                //
                // iterate through results and copy all info over to SdkResult
                //
                foreach (BatchPrintService.OperationResult res in prResults)
                {
                    // The server's result is copied field for field into an SdkResult. Order
                    // follows the service's array, and IndexInBatch ties each result to its
                    // position in IDs.
                    SdkResult r = new SdkResult
                    {
                        ID = res.ID,
                        IndexInBatch = res.IndexInBatch,
                        Message = res.Message,
                        ObjectID = res.ObjectID,
                        Success = res.Success
                    };
                    results.Add(r);
                }
            }

            return results;
        }





        /// <summary>
        /// This will determine whether the supplied object IDs have been published (against the current version of those objects)
        /// </summary>
        /// <param name="IDs"></param>
        /// <param name="token"></param>
        /// <param name="publishType"></param>
        /// <returns>A list of results reporting whether the given object has been published or not.</returns>
        public static List<SdkResult> IsPublished(List<Guid> IDs, string token, PublishType publishType)
        {
            // Only batchPrint is handled. Any other publish type gives an empty list, not an
            // error.
            List<SdkResult> results = new List<SdkResult>();

            if (publishType == PublishType.batchPrint)
            {
                //
                // call to web service
                //
                BatchPrintService.OperationResult[] prResults = ProxyBatchPrint().IsPublished(token, IDs.ToArray());

                //
                // once we have the results, copy all info over to the SdkResult
                //
                foreach (BatchPrintService.OperationResult res in prResults)
                {
                    // Success here reports the outcome the service gives for that ID. The Message
                    // carries the service's wording.
                    SdkResult r = new SdkResult
                    {
                        ID = res.ID,
                        IndexInBatch = res.IndexInBatch,
                        Message = res.Message,
                        ObjectID = res.ObjectID,
                        Success = res.Success
                    };
                    results.Add(r);
                }
            }

            return results;
        }





        /// <summary>
        /// Retrieves the PublishedFile with the given ID from the server and saves it to the given file path
        /// </summary>
        /// <param name="ID">The ID of the PublishedFile to retrieve from the server</param>
        /// <param name="token">The session token.</param>
        /// <param name="targetFilePath">The local file to save the retrieved file to.</param>
        /// <returns></returns>
        public static SdkResult GetFile(Guid ID, string token, string targetFilePath)
        {
            SdkResult res = new SdkResult();

            //
            // retrieve a stream from the web service
            //
            Stream fileStream;
            // Only the first OperationResult is read, since one ID was sent. The stream comes back
            // through the out parameter and is returned in ResultObject as well as written to
            // disk.
            PublishedFileService.OperationResult[] wsResults = ProxyPublishedFile().RetrievePublishedFile(token, ID, out fileStream);

            //
            // set SdkResult info from OperationResult
            //
            res.ID = wsResults[0].ID;
            res.ObjectID = wsResults[0].ObjectID;
            res.Message = wsResults[0].Message;
            res.Success = wsResults[0].Success;
            res.ResultObject = fileStream;

            //if the target path doesn't have an extension, let's add .pdf on the end...
            if (string.IsNullOrEmpty(Path.GetExtension(targetFilePath).ToLower()))
            {
                // A path with no extension gets ".pdf" added, so "C:\out\plan" becomes
                // "C:\out\plan.pdf". A path with any extension, such as ".txt", is left as it is.
                targetFilePath += ".pdf";
            }

            //
            // once we have the stream, save it to the given file path
            //
            string targetDirectory = Path.GetDirectoryName(targetFilePath);
            if (string.IsNullOrEmpty(targetDirectory))
            {
                targetDirectory = Directory.GetCurrentDirectory();
            }

            if (Directory.Exists(targetDirectory) && res.Success)
            {
                // The file is written only when the target directory exists and the service
                // reported success. Otherwise nothing is written and no exception is raised, so
                // callers must check Success.
                SdkFileTransfer.SaveStreamToFile(fileStream, targetFilePath);

                //
                // if no exception is thrown and the file doesn't exist, the path/permissions are wrong
                //
                if (!File.Exists(targetFilePath))
                {
                    // This is reached only after a write that threw nothing but left no file at
                    // the target path.
                    throw new FileNotFoundException(@"The file was retrieved but was not created in the target path. Check that the path and permissions are valid.");
                }
            }
            else if (res.Success)
            {
                res.Success = false;
                res.Message = "The target directory does not exist.";
            }

            // The stream is closed here even though ResultObject still points to it, so callers
            // cannot read ResultObject after GetFile returns.
            fileStream.Close();

            return res;
        }



    }
}
