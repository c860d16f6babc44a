/*
 * Pairs message body text with a list of upload id strings.
 */
using System.Collections.Generic;

namespace App
{
    internal sealed class MessageBody
    {
        public string Body { get; set; }
        public List<string> UploadIds { get; set; }
    }
}
