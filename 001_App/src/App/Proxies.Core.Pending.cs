using Autodesk.Vault.Abstractions;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json;
using System.Collections.Generic;
using Talnelia.Bim360.Forge;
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
    internal sealed class ResourceDataAttributesSetter
    {
        /// <summary>Sets the resource's attributes.</summary>
        internal static void Invoke(ResourceData data, ExtensionHolder attributes) => data.attributes = attributes;
    }

    internal sealed class JsonApiDocumentDataSetter
    {
        /// <summary>Sets the document's data.</summary>
        internal static void Invoke(JsonApiDocument document, ResourceData data) => document.data = data;
    }

    /// <summary>Platform of a project, through the client's cache.</summary>
    internal sealed class ProjectPlatformResolver
    {
        internal static ProjectPlatform Invoke(DocumentClient3 client, string hubId, string projectId) => client.GetProjectPlatformLookupCache(hubId, projectId);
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

    /// <summary>Links the relationships of a resource.</summary>
    internal sealed class ResourceLinker
    {
        internal static void Invoke(ResourceData data, ResourceHolder relationships) => data.relationships = relationships;
    }
}
