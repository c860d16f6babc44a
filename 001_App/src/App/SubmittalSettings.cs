/*
 * Holds a settings record whose two lists of ConfigOption entries each pair an id with a key and a
 * value, plus a sequence-type string.
 */
using System.Collections.Generic;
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
    public sealed class SubmittalSettings
    {
        public string Id { get; set; }

        /// <summary>
        /// The lists are not initialised, so they stay null until assigned or deserialized.
        /// </summary>
        public List<ConfigOption> Statuses { get; set; }

        public List<ConfigOption> ResponseCategories { get; set; }

        public string CustomIdentifierSequenceType { get; set; }
    }

    public sealed class ConfigOption
    {
        public string Id { get; set; }

        public string Key { get; set; }

        public string Value { get; set; }
    }
}
