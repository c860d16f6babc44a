/*
 * Maps a user record from JSON via Newtonsoft.Json, binding five string properties to explicit
 * keys, among them userType and submittalsRole.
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
    public sealed class UserIdentity
    {
        [Newtonsoft.Json.JsonPropertyAttribute("id")]
        public string Id { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("oxygenId")]
        public string OxygenId { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("autodeskId")]
        public string AutodeskId { get; set; }
        /// <summary>
        /// UserType and SubmittalsRole are plain strings, so any value in the JSON is accepted as
        /// is, with no check against a fixed set.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("userType")]
        public string UserType { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("submittalsRole")]
        public string SubmittalsRole { get; set; }
    }
}
