using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using Microsoft.CSharp.RuntimeBinder;
namespace App
{
    /// <summary>Base address from its text.</summary>
    internal sealed class AddressProxy
    {
        internal static Uri Invoke(string address) => new Uri(address);
    }

    /// <summary>Exception for a failed service response.</summary>
    internal sealed class ApiExceptionFactory
    {
        internal static ApiException Invoke(HttpResponseMessage response) => new ApiException(response.ReasonPhrase);
        internal static ApiException Create(HttpResponseMessage response) => Invoke(response);
    }

    /// <summary>Argument error with a message.</summary>
    internal sealed class ArgumentErrorFactory
    {
        internal static ArgumentException Call(string message) => new ArgumentException(message);
        internal static ArgumentException Create(string message) => new ArgumentException(message);
    }

    /// <summary>Argument error with a message and the parameter name.</summary>
    internal sealed class ArgumentExceptionFactory
    {
        internal static ArgumentException Invoke(string message, string paramName) => new ArgumentException(message, paramName);
        internal static ArgumentException Call(string message, string paramName) => new ArgumentException(message, paramName);
    }

    /// <summary>Empty argument-info array of a given length.</summary>
    internal sealed class ArgumentInfoArrayFactory
    {
        internal static CSharpArgumentInfo[] CreateArray(int length) => new CSharpArgumentInfo[length];
    }

    /// <summary>Empty object array of a given length.</summary>
    internal sealed class ArrayFactory
    {
        internal static object[] Create(int length) => new object[length];
        internal static object[] CreateArray(int length) => new object[length];
        internal static object[] CreateObjectArray(int length) => new object[length];
    }

    /// <summary>Binary reader over a stream.</summary>
    internal sealed class BinaryReaderFactory
    {
        internal static BinaryReader Invoke(Stream stream) => new BinaryReader(stream);
    }

    /// <summary>Basic HTTP binding with a security mode.</summary>
    internal sealed class BindingCreator
    {
        internal static BasicHttpBinding Invoke(BasicHttpSecurityMode mode) => new BasicHttpBinding(mode);
    }

    /// <summary>Empty byte array of a given length.</summary>
    internal sealed class ByteArrayFactory
    {
        internal static byte[] CreateByteArray(int length) => new byte[length];
    }

    /// <summary>Call site of a string conversion.</summary>
    internal sealed class CallSiteFactory
    {
        internal static CallSite<Func<CallSite, object, string>> Call(CallSiteBinder binder) => CallSite<Func<CallSite, object, string>>.Create(binder);
    }

    /// <summary>Binder of a dynamic conversion.</summary>
    internal sealed class ConvertBinderFactory
    {
        internal static CallSiteBinder Call(CSharpBinderFlags flags, Type type, Type context) => Binder.Convert(flags, type, context);
        internal static CallSiteBinder Invoke(CSharpBinderFlags flags, Type type, Type context) => Binder.Convert(flags, type, context);
    }

    /// <summary>Empty char array of a given length.</summary>
    internal sealed class CharArrayFactory
    {
        internal static char[] CreateArray(int length) => new char[length];
    }

    /// <summary>New checksum list.</summary>
    internal sealed class ChecksumListFactory
    {
        internal static List<UploadManifest.FileChecksum> Call() => new List<UploadManifest.FileChecksum>();
        internal static List<UploadManifest.FileChecksum> Create() => new List<UploadManifest.FileChecksum>();
    }

    /// <summary>New child item list.</summary>
    internal sealed class ChildItemListFactory
    {
        internal static List<ChildItem> Call() => new List<ChildItem>();
    }

    /// <summary>New string-keyed object dictionary; new attribute value dictionary.</summary>
    internal sealed class DictionaryFactory
    {
        internal static Dictionary<string, object> Create() => new Dictionary<string, object>();
        internal static Dictionary<string, object> Call() => new Dictionary<string, object>();
        internal static Dictionary<AttributeDefinition, string> Invoke() => new Dictionary<AttributeDefinition, string>();
    }

    /// <summary>New selector cache of StatsReporter.</summary>
    internal sealed class DelegateCacheFactory
    {
        internal static StatsReporter.DelegateCache Create() => new StatsReporter.DelegateCache();
    }

    /// <summary>New selector cache of DocumentClient3.</summary>
    internal sealed class DelegateFactory
    {
        internal static DocumentClient3.DelegateCache Call() => new DocumentClient3.DelegateCache();
    }

    /// <summary>Empty dictionary array of a given length.</summary>
    internal sealed class DictionaryArrayFactory
    {
        internal static Dictionary<string, object>[] CreateDictionaryArray(int length) => new Dictionary<string, object>[length];
    }


    /// <summary>E-mail settings from the saved user settings.</summary>
    internal sealed class EmailSettingsFactory
    {
        internal static Talnelia._360Sync.Platform.IEmailSettings Create() => new Talnelia._360Sync.Platform.EmailSettings();
    }

    /// <summary>New project file list.</summary>
    internal sealed class EmptyListFactory
    {
        internal static List<ProjectFile> Run() => new List<ProjectFile>();
    }

    /// <summary>General exception with a message.</summary>
    internal sealed class ExceptionFactory
    {
        internal static Exception Call(string message) => new Exception(message);
        internal static Exception Create(string message) => new Exception(message);
        internal static Exception Invoke(string message) => new Exception(message);
    }

    /// <summary>New selector cache of ApiClient2.</summary>
    internal sealed class ApiClientDelegateCacheFactory
    {
        internal static ApiClient2.DelegateCache Call() => new ApiClient2.DelegateCache();
    }

    /// <summary>Empty file version array of a given length.</summary>
    internal sealed class FileVersionArrayFactory
    {
        internal static FileVersion2[] CreateArray(int length) => new FileVersion2[length];
    }
}
