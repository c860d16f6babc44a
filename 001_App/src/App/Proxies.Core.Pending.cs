using Autodesk.Vault.Abstractions;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Globalization;
using System.IO.Compression;
using System.IO;
using System.Linq;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Net;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Text;
using System.Threading.Tasks;
using System.Threading;
using System.Web.Script.Serialization;
using System.Web;
using System.Windows.Forms;
using System;
using Talnelia.Bim360.Forge.HelperClasses;
using Talnelia._360Sync.Platform.DataSources;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config;
using Talnelia._360Sync.WindowsSync;
using WelvaVia.Logging;

// Proxies over classes of other areas that do not yet have the members read here; kept apart so
// the proxy files they came from build meanwhile.
namespace App
{
    internal sealed class InstanceHolder1187
    {
        /// <summary>Sets the resource's attributes.</summary>
        internal static void Invoke(ResourceData data, ExtensionHolder attributes) => data.attributes = attributes;
    }

    internal sealed class InstanceHolder1382
    {
        /// <summary>Sets the document's data.</summary>
        internal static void Invoke(JsonApiDocument document, ResourceData data) => document.data = data;
    }

    internal sealed class InstanceHolder993
    {
        /// <summary>Name of the header.</summary>
        internal static string Invoke(SubmittalType header) => header.Name;
    }

    internal sealed class InstanceHolder0053
    {
        /// <summary>Name of the header.</summary>
        internal static string Call(SubmittalType header) => header.Name;
        internal static string Invoke(SubmittalType header) => Call(header);
    }

    /// <summary>Id of a project folder.</summary>
    internal sealed class GroupValueHolder
    {
        internal static string Access(ProjectFolder folder) => folder.Id;

        internal static string Invoke(ProjectFolder group) => group.Id;
    }

    /// <summary>Platform of a project, through the client's cache.</summary>
    internal sealed class ProjectPlatformResolver
    {
        internal static ProjectPlatform Invoke(DocumentClient3 client, string hubId, string projectId) => client.GetProjectPlatformLookupCache(hubId, projectId);
    }

    /// <summary>Subcontractor type of a submittal.</summary>
    internal sealed class ReferenceReader
    {
        internal static string Invoke(Submittal2 item) => item.SubcontractorType;

        internal static string Invoke(Submittal2 item) => item.SubcontractorType;
    }

    /// <summary>Name of a folder.</summary>
    internal sealed class ReportSourceHolder
    {
        internal static string Access(Folder3 folder) => folder.Name;
    }

    /// <summary>Id of a folder.</summary>
    internal sealed class ReportValueHolder
    {
        internal static string Access(Folder3 folder) => folder.Id;
    }

    /// <summary>Title of a submittal.</summary>
    internal sealed class RootPathProvider
    {
        internal static string Read(Submittal2 submittal) => submittal.Title;

        internal static string Invoke(Submittal2 submittal) => submittal.Title;

        internal static string Resolve(Submittal2 submittal) => submittal.Title;

        internal static string Call(Submittal2 submittal) => submittal.Title;

        internal static string Invoke(Submittal2 file) => file.Title;

        internal static string Call(Submittal2 file) => file.Title;

        internal static string Access(Submittal2 file) => file.Title;
    }

    /// <summary>Value of an option.</summary>
    internal sealed class VersionKeyReader
    {
        internal static string Invoke(AttributeOption option) => option.Value;

        internal static string Call(AttributeOption option) => option.Value;

        internal static string Invoke(AttributeOption option) => option.Value;

        internal static string Call(AttributeOption option) => option.Value;

        internal static string Get(AttributeOption option) => option.Value;
    }

    /// <summary>Sets the subcontractor type of a submittal.</summary>
    internal sealed class ReferenceWriter
    {
        internal static void Invoke(Submittal2 item, string value) => item.SubcontractorType = value;
    }

    /// <summary>Links the relationships of a resource.</summary>
    internal sealed class ResourceLinker
    {
        internal static void Invoke(ResourceData data, ResourceHolder relationships) => data.relationships = relationships;
    }
}
