/*
 * Carries two tokens under the JSON keys continuationToken and syncToken, bound by
 * Newtonsoft.Json; the class only stores them and never reads their content.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Net.Http;
using System.Security.Cryptography;
using System.ServiceModel.Channels;
using System.Windows.Forms;
using System.Xml.Serialization;
using HtmlAgilityPack;
using Newtonsoft.Json;
using PnP.Framework;
using static System.Net.Mime.MediaTypeNames;

namespace App
{
    /// <summary>
    /// Has no access modifier, so it is internal to the assembly.
    /// </summary>
    sealed class SyncCursor
    {
        [Newtonsoft.Json.JsonPropertyAttribute("continuationToken")]
        public string ContinuationToken { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("syncToken")]
        public string SyncToken { get; set; }
    }
}
