using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using Talnelia._360Sync.Platform;
namespace App
{
    /// <summary>Looks a key up in a dictionary.</summary>
    internal sealed class DictionaryValueTryGetter
    {
        internal static bool Invoke<TKey, TValue>(Dictionary<TKey, TValue> map, TKey key, ref TValue value) => map.TryGetValue(key, out value);
        internal static bool Call<TKey, TValue>(Dictionary<TKey, TValue> map, TKey key, ref TValue value) => map.TryGetValue(key, out value);
        internal static bool Apply<TKey, TValue>(Dictionary<TKey, TValue> map, TKey key, ref TValue value) => map.TryGetValue(key, out value);
        internal static bool TryGet<TKey, TValue>(Dictionary<TKey, TValue> map, TKey key, ref TValue value) => map.TryGetValue(key, out value);
        internal static bool TryGetValue<TKey, TValue>(Dictionary<TKey, TValue> map, TKey key, ref TValue value) => map.TryGetValue(key, out value);
    }

    /// <summary>Region of S3 settings.</summary>
    internal sealed class AWSS3ConnectionSettingsRegionReader
    {
        internal static string Invoke(AWSS3ConnectionSettings settings) => settings.Region;
    }

    /// <summary>Sets whether S3 settings point at Wasabi.</summary>
    internal sealed class AWSS3ConnectionSettingsIsWasabiSetter
    {
        internal static void Invoke(AWSS3ConnectionSettings settings, bool value) => settings.IsWasabi = value;
    }

    /// <summary>Parses an integer.</summary>
    internal sealed class IntTryParser
    {
        internal static bool Invoke(string text, ref int value) => int.TryParse(text, out value);
        internal static bool Call(string text, ref int value) => int.TryParse(text, out value);
        internal static bool Execute(string text, ref int value) => int.TryParse(text, out value);
    }

    /// <summary>Begins the initialization of a picture box.</summary>
    internal sealed class PictureBoxInitStarter
    {
        internal static void Invoke(PictureBox box) => ((ISupportInitialize)box).BeginInit();
    }

    /// <summary>E-mail of Procore settings.</summary>
    internal sealed class ProcoreConnectionSettingsEmailReader
    {
        internal static string Read(ProcoreConnectionSettings settings) => settings.Email;
    }

    /// <summary>Reads a 16-bit value from unmanaged memory.</summary>
    internal sealed class ShortAtOffsetReader
    {
        internal static short Invoke(IntPtr handle, int offset) => Marshal.ReadInt16(handle, offset);
    }

    /// <summary>Sets the token type of an OAuth token.</summary>
    internal sealed class OAuthToken3TokenTypeSetter
    {
        internal static void Invoke(OAuthToken3 token, string value) => token.TokenType = value;
    }

    /// <summary>Whether two pointers differ.</summary>
    internal sealed class PointerInequality
    {
        internal static bool Invoke(IntPtr first, IntPtr second) => first != second;
    }

    /// <summary>Sets the full url of a file transfer request.</summary>
    internal sealed class FileTransferRequestFullUrlSetter
    {
        internal static void Invoke(FileTransferRequest request, string url) => request.FullUrl = url;
    }

    /// <summary>Label of a status option.</summary>
    internal sealed class StatusOptionLabelReader
    {
        internal static string GetText(StatusOption status) => status.Label;
    }

    /// <summary>The hand cursor.</summary>
    internal sealed class HandCursorReader
    {
        internal static Cursor Call() => Cursors.Hand;
    }

    /// <summary>Sets the creator of an issue.</summary>
    internal sealed class Issue2CreatedBySetter
    {
        internal static void Apply(Issue2 issue, string value) => issue.CreatedBy = value;
    }

    /// <summary>Formats a date.</summary>
    internal sealed class DateTimeFormatter
    {
        internal static string Invoke(ref DateTime date, string format) => date.ToString(format);
        internal static string Call(ref DateTime date, string format) => date.ToString(format);
        internal static string Format(ref DateTime date, string format) => date.ToString(format);
    }

    /// <summary>Whether two amounts are equal.</summary>
    internal sealed class DecimalEquality
    {
        internal static bool Call(decimal first, decimal second) => first == second;
    }

    /// <summary>New empty column map.</summary>
    internal sealed class FormColumnDictionaryFactory
    {
        internal static Dictionary<string, FormColumn> Call() => new Dictionary<string, FormColumn>();
    }

    /// <summary>Sets the id of a resource item.</summary>
    internal sealed class ResourceItemIdSetter
    {
        internal static void Invoke(ResourceItem item, string id) => item.id = id;
    }

    /// <summary>Sets the resources of a resource holder.</summary>
    internal sealed class ResourceHolderResourcesSetter
    {
        internal static void Invoke(ResourceHolder holder, ResourceCollection resources) => holder.resources = resources;
    }

    /// <summary>Sets the open timeout of a binding.</summary>
    internal sealed class BindingOpenTimeoutSetter
    {
        internal static void Apply(System.ServiceModel.Channels.Binding binding, TimeSpan timeout) => binding.OpenTimeout = timeout;
    }

    /// <summary>User id of a contact.</summary>
    internal sealed class ContactUserIdReader
    {
        internal static string Get(Contact contact) => contact.UserId;
    }

    /// <summary>New empty relationship list.</summary>
    internal sealed class RelationshipListFactory
    {
        internal static List<Relationship> CreateList() => new List<Relationship>();
    }
}
