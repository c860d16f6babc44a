/*
 * Holds a vendor's name, account id, trade and contact details as six settable strings with no
 * attributes or validation, so any of them may be null.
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
    /// Declared without an access modifier, so it is internal to the assembly.
    /// </summary>
    sealed class VendorProfile
    {
        public string Name { get; set; }

        public string AccountId { get; set; }

        public string Trade { get; set; }

        public string Address { get; set; }

        public string City { get; set; }

        public string Phone { get; set; }
    }
}
