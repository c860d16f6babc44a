/*
 * Reports a download outcome; the constructor fills Error, so readers need no null check unless it
 * is replaced.
 */
using Talnelia.Seldedex.Dto.Validation;
using System;

namespace Talnelia.Seldedex.Dto.Document
{
    public class DownloadResults
    {
        public DownloadResults()
        {
            Error = new APIError();
        }

        public bool IsException { get; set; }

        public Exception Exception { get; set; }

        public bool IsError { get; set; }

        public APIError Error { get; set; }
    }
}
