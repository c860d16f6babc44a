/*
 * Groups a target state id and a note with two flags, all defaulting to null or false, so an unset
 * transition names no state and turns both flags off.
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
    internal sealed class StateTransition {
        public string TargetStateId { get; set; } = null;

        public string TransitionNote { get; set; } = null;

        public bool SendEmails { get; set; } = false;

        public bool RequiresClosing { get; set; } = false;
    }
}
