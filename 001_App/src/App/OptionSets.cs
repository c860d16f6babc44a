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
    internal sealed class FolderNode2NameReader
    {
        internal static string Access(FolderNode2 node) => node.Name;
    }

    /// <summary>Title of an RFI.</summary>
    internal sealed class Issue5TitleReader
    {
        internal static string Invoke(Issue5 issue) => issue.Title;
        internal static string Call(Issue5 issue) => Invoke(issue);
        internal static string Get(Issue5 issue) => Invoke(issue);
        internal static string GetText(Issue5 issue) => Invoke(issue);
        internal static string GetId(Issue5 issue) => Invoke(issue);
    }

    /// <summary>Body stream of a web response.</summary>
    internal sealed class ResponseStreamOpener
    {
        internal static Stream Invoke(WebResponse response) => response.GetResponseStream();
    }

    /// <summary>Copies a string into unmanaged memory as ANSI text.</summary>
    internal sealed class AnsiHGlobalAllocator
    {
        internal static IntPtr Invoke(string value) => Marshal.StringToHGlobalAnsi(value);
    }

    /// <summary>Trade of a vendor profile.</summary>
    internal sealed class VendorProfileTradeReader
    {
        internal static string Get(VendorProfile profile) => profile.Trade;
    }

    /// <summary>Reads a number of bytes from a binary reader.</summary>
    internal sealed class BinaryBytesReader
    {
        internal static byte[] Call(BinaryReader reader, int count) => reader.ReadBytes(count);
    }

    /// <summary>Revision number of document upload properties.</summary>
    internal sealed class DocumentUploadPropertiesRevisionNumberReader
    {
        internal static string Get(DocumentUploadPropertiesDto properties) => properties.RevisionNumber;
    }

    /// <summary>Project or company id of a Procore configuration.</summary>
    internal sealed class ProcoreConfigProjectOrCompanyIdReader
    {
        internal static long Invoke(ProcoreConfig config) => config.ProjectOrCompanyId;
        internal static long Get(ProcoreConfig config) => Invoke(config);
        internal static long Resolve(ProcoreConfig config) => Invoke(config);
    }

    /// <summary>Integration state of a budget item.</summary>
    internal sealed class BudgetItem2IntegrationStateReader
    {
        internal static string Invoke(BudgetItem2 item) => item.IntegrationState;
    }

    /// <summary>Value of a key/value pair.</summary>
    internal sealed class KeyValuePairValueReader
    {
        internal static TValue Invoke<TKey, TValue>(ref KeyValuePair<TKey, TValue> pair) => pair.Value;
        internal static TValue Call<TKey, TValue>(ref KeyValuePair<TKey, TValue> pair) => pair.Value;
        internal static TValue Read<TKey, TValue>(ref KeyValuePair<TKey, TValue> pair) => pair.Value;
        internal static TValue GetValue<TKey, TValue>(ref KeyValuePair<TKey, TValue> pair) => pair.Value;
        internal static TValue Run<TKey, TValue>(ref KeyValuePair<TKey, TValue> pair) => pair.Value;
    }

    /// <summary>Number of entries in a dictionary.</summary>
    internal sealed class DictionaryEntryCounter
    {
        internal static int Invoke<TKey, TValue>(Dictionary<TKey, TValue> map) => map.Count;
        internal static int Call<TKey, TValue>(Dictionary<TKey, TValue> map) => map.Count;
    }

    /// <summary>Sets the assignee of an RFI.</summary>
    internal sealed class Issue5AssignedToSetter
    {
        internal static void Invoke(Issue5 issue, string value) => issue.AssignedTo = value;
    }

    /// <summary>Value of a custom attribute.</summary>
    internal sealed class CustomAttribute3ValueReader
    {
        internal static string Call(CustomAttribute3 attribute) => attribute.Value;
        internal static string GetValue(CustomAttribute3 attribute) => Call(attribute);
    }

    /// <summary>Sets the name of a project folder.</summary>
    internal sealed class ProjectFolderNameSetter
    {
        internal static void Invoke(ProjectFolder folder, string name) => folder.Name = name;
        internal static void Call(ProjectFolder folder, string name) => Invoke(folder, name);
    }

    /// <summary>Sets the name of a folder request.</summary>
    internal sealed class FolderRequestNameSetter
    {
        internal static void Set(FolderRequest request, string name) => request.name = name;
    }

    /// <summary>Expiry time of a token response.</summary>
    internal sealed class TokenResponse2ExpiresAtReader
    {
        internal static DateTime Invoke(TokenResponse2 token) => token.ExpiresAt;
    }

    /// <summary>Sets the name of a child item.</summary>
    internal sealed class ChildItemNameSetter
    {
        internal static void Invoke(ChildItem item, string name) => item.Name = name;
        internal static void SetLocation(ChildItem item, string name) => Invoke(item, name);
    }

    /// <summary>Source file name of a storage item.</summary>
    internal sealed class StorageItemSourceFileNameReader
    {
        internal static string Invoke(StorageItem item) => item.SourceFileName;
    }
}
