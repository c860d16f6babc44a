/*
 * Holds an identifier and a name, plus who created and last updated the record and when, as plain
 * settable properties with no validation.
 */
using System;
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
    public sealed class AuditedRecord
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public DateTime CreatedAt { get; set; }
        public string CreatedBy { get; set; }
        public string CreatedByName { get; set; }
        /// <summary>
        /// Non-nullable DateTime, so an unset value stays DateTime.MinValue rather than null.
        /// </summary>
        public DateTime UpdatedAt { get; set; }
        public string UpdatedBy { get; set; }
        public string UpdatedByName { get; set; }
    }
}
