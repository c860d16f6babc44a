using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config;
using Talnelia.Seldedex.Dto.Document;
namespace App
{
    /// <summary>Name of a photo gallery folder node.</summary>
    internal sealed class OptionSet02
    {
        internal static string Access(FolderNode2 node) => node.Name;
    }

    /// <summary>Removes a key from a dictionary.</summary>
    internal sealed class OptionSet05
    {
        internal static bool Invoke<TKey, TValue>(Dictionary<TKey, TValue> map, TKey key) => map.Remove(key);
    }

    /// <summary>Title of an RFI.</summary>
    internal sealed class OptionSet06
    {
        internal static string Invoke(Issue5 issue) => issue.Title;
        internal static string Call(Issue5 issue) => Invoke(issue);
        internal static string Get(Issue5 issue) => Invoke(issue);
        internal static string GetText(Issue5 issue) => Invoke(issue);
        internal static string GetId(Issue5 issue) => Invoke(issue);
    }

    /// <summary>Name of a file entry.</summary>
    internal sealed class OptionSet106
    {
        internal static string Invoke(FileEntry entry) => entry.Name;
    }

    /// <summary>Body stream of a web response.</summary>
    internal sealed class OptionSet107
    {
        internal static Stream Invoke(WebResponse response) => response.GetResponseStream();
    }

    /// <summary>Copies a string into unmanaged memory as ANSI text.</summary>
    internal sealed class OptionSet111
    {
        internal static IntPtr Invoke(string value) => Marshal.StringToHGlobalAnsi(value);
    }

    /// <summary>Trade of a vendor profile.</summary>
    internal sealed class VendorProfileTradeReader
    {
        internal static string Get(VendorProfile profile) => profile.Trade;
    }

    /// <summary>Reads a number of bytes from a binary reader.</summary>
    internal sealed class OptionSet13
    {
        internal static byte[] Call(BinaryReader reader, int count) => reader.ReadBytes(count);
    }

    /// <summary>Revision number of document upload properties.</summary>
    internal sealed class OptionSet20
    {
        internal static string Get(DocumentUploadPropertiesDto properties) => properties.RevisionNumber;
    }

    /// <summary>Project or company id of a Procore configuration.</summary>
    internal sealed class OptionSet44
    {
        internal static long Invoke(ProcoreConfig config) => config.ProjectOrCompanyId;
        internal static long Get(ProcoreConfig config) => Invoke(config);
        internal static long Resolve(ProcoreConfig config) => Invoke(config);
    }

    /// <summary>Integration state of a budget item.</summary>
    internal sealed class OptionSet47
    {
        internal static string Invoke(BudgetItem2 item) => item.IntegrationState;
    }

    /// <summary>Current element of an enumerator.</summary>
    internal sealed class EnumeratorCurrentReader
    {
        internal static T Call<T>(IEnumerator<T> enumerator) => enumerator.Current;
    }

    /// <summary>Value of a key/value pair.</summary>
    internal sealed class OptionSet53
    {
        internal static TValue Invoke<TKey, TValue>(ref KeyValuePair<TKey, TValue> pair) => pair.Value;
        internal static TValue Call<TKey, TValue>(ref KeyValuePair<TKey, TValue> pair) => pair.Value;
        internal static TValue Read<TKey, TValue>(ref KeyValuePair<TKey, TValue> pair) => pair.Value;
        internal static TValue GetValue<TKey, TValue>(ref KeyValuePair<TKey, TValue> pair) => pair.Value;
        internal static TValue Run<TKey, TValue>(ref KeyValuePair<TKey, TValue> pair) => pair.Value;
    }

    /// <summary>Number of entries in a dictionary.</summary>
    internal sealed class OptionSet60
    {
        internal static int Invoke<TKey, TValue>(Dictionary<TKey, TValue> map) => map.Count;
        internal static int Call<TKey, TValue>(Dictionary<TKey, TValue> map) => map.Count;
    }

    /// <summary>Sets the assignee of an RFI.</summary>
    internal sealed class OptionSet72
    {
        internal static void Invoke(Issue5 issue, string value) => issue.AssignedTo = value;
    }

    /// <summary>Whether a dictionary holds a key.</summary>
    internal sealed class OptionSet76
    {
        internal static bool Invoke<TKey, TValue>(Dictionary<TKey, TValue> map, TKey key) => map.ContainsKey(key);
    }

    /// <summary>Value of a custom attribute.</summary>
    internal sealed class OptionSet79
    {
        internal static string Call(CustomAttribute3 attribute) => attribute.Value;
        internal static string GetValue(CustomAttribute3 attribute) => Call(attribute);
    }

    /// <summary>Sets the name of a project folder.</summary>
    internal sealed class OptionSet81
    {
        internal static void Invoke(ProjectFolder folder, string name) => folder.Name = name;
        internal static void Call(ProjectFolder folder, string name) => Invoke(folder, name);
    }

    /// <summary>Sets the name of a folder request.</summary>
    internal sealed class OptionSet84
    {
        internal static void Set(FolderRequest request, string name) => request.name = name;
    }

    /// <summary>Expiry time of a token response.</summary>
    internal sealed class OptionSet88
    {
        internal static DateTime Invoke(TokenResponse2 token) => token.ExpiresAt;
    }

    /// <summary>Sets the name of a child item.</summary>
    internal sealed class OptionSet93
    {
        internal static void Invoke(ChildItem item, string name) => item.Name = name;
        internal static void SetLocation(ChildItem item, string name) => Invoke(item, name);
    }

    /// <summary>Source file name of a storage item.</summary>
    internal sealed class OptionSet97
    {
        internal static string Invoke(StorageItem item) => item.SourceFileName;
    }
}
