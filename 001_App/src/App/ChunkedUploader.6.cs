using Microsoft.SharePoint.Client;
using PnP.Framework;
using System;
using System.Threading.Tasks;
using System.Web;

namespace App
{
    internal sealed partial class ChunkedUploader : TransferHandlerBase
    {
        /// <summary>
        /// Each step feeds the next, so the order is fixed: the text read is written to Url, then
        /// passed to the download, whose count sizes the line read.
        /// </summary>
        private async Task<FileVersion> FetchDocumentAsync(string Title, string Note, string Url)
        {
            var pendingPath = CurrentPortfolioReader.Call(context)?.ResolvedId;
            var pendingName = SlotHolder021.Call(ContextReader.Call(context));
            
            // Both the resolved path and the name are required; an empty or null value for either
            // stops the fetch before anything is logged or transferred.
            if (string.IsNullOrEmpty(pendingPath) || string.IsNullOrEmpty(pendingName))
            {
                throw new InvalidOperationException(StringTable.Get(341612));
            }
            
            LogWriter.Call(Log, StringTable.Get(341727), Title, Note);
            
            // The text read here is reused twice below, once written to Url and once handed to the
            // download.
            var pendingUrl = await ReadTextAsync(pendingPath, pendingName);
            
            await WriteFileAsync(Url, pendingUrl);
            
            int count = await DownloadFileAsync(pendingPath, pendingName, Note, Title, pendingUrl);
            
            var lines = await ReadLinesAsync(pendingPath, pendingName, count);
            
            return await FetchPageWithCredentialsAsync(pendingPath, pendingName, lines, Note);
        }

        private async Task HttpUploadAsync(string filePath, string uri)
        {
            using (var httpClient = HttpClientCreator.Invoke())
            {
                using (var fileStream = FileOpener.Open(filePath))
                {
                    var content = StreamContentFactory.Invoke(fileStream);
                    // The content header is set before sending, so the request carries it on the
                    // first attempt.
                    ContentTypeSetter.Call(HttpContentHeadersReader.Call(content), MediaTypeHeaderFactory.Invoke(StringTable.Get(9382)));
                    
                    var response = await RequestSender.Call(httpClient, uri, content);
                    
                    // The response is released right after sending; its status is not checked
                    // here.
                    ResponseDisposer.Call(response);
                }
            }
        }
    }
}
