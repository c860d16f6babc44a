using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using log4net;
namespace App
{
    /// <summary>The value as an RFI, or null when it is none.</summary>
    internal sealed class Issue5SafeCaster
    {
        internal static Issue5 TryCast(object value) => value as Issue5;
    }

    /// <summary>Writes a char as 16 bits into unmanaged memory at an offset.</summary>
    internal sealed class CharAtWriter
    {
        internal static void Invoke(IntPtr handle, int offset, char value) => Marshal.WriteInt16(handle, offset, value);
    }

    /// <summary>Linear gradient brush over a rectangle between two colours.</summary>
    internal sealed class GradientBrushFactory
    {
        internal static LinearGradientBrush Call(Rectangle rect, Color first, Color second, LinearGradientMode mode) => new LinearGradientBrush(rect, first, second, mode);
    }

    /// <summary>Allocates unmanaged memory of a byte size.</summary>
    internal sealed class HGlobalAllocator
    {
        internal static IntPtr Invoke(int size) => Marshal.AllocHGlobal(size);
    }

    /// <summary>Frees unmanaged memory.</summary>
    internal sealed class HGlobalReleaser
    {
        internal static void Invoke(IntPtr pointer) => Marshal.FreeHGlobal(pointer);
    }

    /// <summary>Unmanaged size of a type.</summary>
    internal sealed class TypeSizeReader
    {
        internal static int Invoke(Type type) => Marshal.SizeOf(type);
    }

    /// <summary>Whether a header is present.</summary>
    internal sealed class HeaderPresence
    {
        internal static bool Invoke(object header) => header != null;
    }

    /// <summary>Logs an error message with its exception.</summary>
    internal sealed class ErrorLogger
    {
        internal static void Invoke(WelvaVia.Logging.Logger logger, string message, Exception ex) => logger.Error(message, ex);
    }

    /// <summary>Hard cast of a web request to an HTTP web request.</summary>
    internal sealed class HttpWebRequestCaster
    {
        internal static HttpWebRequest Cast(WebRequest request) => (HttpWebRequest)request;
    }

    /// <summary>Hard cast of a resource object to an icon.</summary>
    internal sealed class IconLoader
    {
        internal static Icon CastToIcon(object value) => (Icon)value;
    }

    /// <summary>Hard cast of a resource object to an image.</summary>
    internal sealed class ImageCast
    {
        internal static Image Cast(object value) => (Image)value;
    }

    /// <summary>Parses a long id from text.</summary>
    internal sealed class IdParser
    {
        internal static long Call(string text) => long.Parse(text);

        internal static long Parse(string text) => Call(text);
    }

    /// <summary>Logs a formatted info message with three values.</summary>
    internal sealed class InfoLog
    {
        internal static void Invoke(ILog logger, string format, object first, object second, object third) => logger.InfoFormat(format, first, second, third);

        internal static void Write(ILog logger, string format, object first, object second, object third) => Invoke(logger, format, first, second, third);
    }

    /// <summary>Creates an instance of a type with constructor arguments.</summary>
    internal sealed class InstanceFactory
    {
        internal static object Invoke(Type type, object[] args) => Activator.CreateInstance(type, args);
    }

    /// <summary>Reads a 32-bit int from unmanaged memory at an offset.</summary>
    internal sealed class IntAtReader
    {
        internal static int Invoke(IntPtr handle, int offset) => Marshal.ReadInt32(handle, offset);
    }

    /// <summary>New invalid-operation exception with a message.</summary>
    internal sealed class InvalidOperationFactory
    {
        internal static InvalidOperationException Create(string message) => new InvalidOperationException(message);

        internal static InvalidOperationException Call(string message) => Create(message);
    }

    /// <summary>Trims the given characters (white space when none) from both ends of a text.</summary>
    internal sealed class CharTrimmer
    {
        internal static string Invoke(string text, char[] trimChars) => text.Trim(trimChars);

        internal static string Get(string text, char[] trimChars) => Invoke(text, trimChars);
    }

    /// <summary>The token as a JSON array, or null when it is none.</summary>
    internal sealed class JArrayCastHelper
    {
        internal static JArray AsJArray(JToken token) => token as JArray;
    }

    /// <summary>Hard cast of a token to a JSON array.</summary>
    internal sealed class JArrayCaster
    {
        internal static JArray Cast(JToken token) => (JArray)token;
    }

    /// <summary>Number of items of a JSON array.</summary>
    internal sealed class JArrayCounter
    {
        internal static int GetCount(JArray array) => array.Count;
    }

    /// <summary>Item of a JSON array at an index.</summary>
    internal sealed class JArrayItemSelector
    {
        internal static JToken Get(JArray array, int index) => array[index];
    }

    /// <summary>Hard cast of a token to a JSON object.</summary>
    internal sealed class JObjectCaster
    {
        internal static JObject Cast(JToken token) => (JObject)token;
    }

    /// <summary>A token as a JSON object (hard cast), or as one or null.</summary>
    internal sealed class JObjectParser
    {
        internal static JObject Parse(JToken token) => (JObject)token;

        internal static JObject AsJObject(JToken token) => token as JObject;
    }

    /// <summary>Whether two types are the same.</summary>
    internal sealed class TypeEquality
    {
        internal static bool Call(Type first, Type second) => first == second;
    }

    /// <summary>Regex-escapes a text.</summary>
    internal sealed class RegexEscaper
    {
        internal static string Get(string text) => Regex.Escape(text);

        internal static string Call(string text) => Get(text);
    }

    /// <summary>Serializes a value to JSON with a formatting.</summary>
    internal sealed class JsonSerializer2
    {
        internal static string Serialize(object value, Formatting formatting) => JsonConvert.SerializeObject(value, formatting);
    }

    /// <summary>Serializes a value to JSON.</summary>
    internal sealed class JsonSerializer3
    {
        internal static string Serialize(object value) => JsonConvert.SerializeObject(value);

        internal static string Invoke(object value) => Serialize(value);

        internal static string Call(object value) => Serialize(value);

        internal static string Get(object value) => Serialize(value);

        internal static string Format(object value) => Serialize(value);

        internal static string Create(object value) => Serialize(value);
    }

    /// <summary>Writes a text to a file.</summary>
    internal sealed class TextFileWriter
    {
        internal static void Invoke(string path, string text) => File.WriteAllText(path, text);
    }

    /// <summary>Logs a formatted info message.</summary>
    internal sealed class LogInfoWriter
    {
        internal static void Invoke(ILog logger, string format, object[] args) => logger.InfoFormat(format, args);
    }

    /// <summary>Whether debug logging is on.</summary>
    internal sealed class LogLevelCheck
    {
        internal static bool Invoke(ILog logger) => logger.IsDebugEnabled;
    }

    /// <summary>New timeout exception with a message (the lock was not taken in time).</summary>
    internal sealed class LockExceptionFactory
    {
        internal static TimeoutException Invoke(string message) => new TimeoutException(message);
    }

    /// <summary>Parses a long from text; false when it is not one.</summary>
    internal sealed class LookupValue
    {
        internal static bool Call(string text, ref long value) => long.TryParse(text, out value);

        internal static bool TryParse(string text, ref long value) => Call(text, ref value);

        internal static bool Run(string text, ref long value) => Call(text, ref value);
    }

    /// <summary>Runtime binder for a dynamic member access.</summary>
    internal sealed class MemberBinderFactory
    {
        internal static CallSiteBinder Invoke(CSharpBinderFlags flags, string name, Type context, CSharpArgumentInfo[] argumentInfo) => Microsoft.CSharp.RuntimeBinder.Binder.GetMember(flags, name, context, argumentInfo);
    }

    /// <summary>Formats a message with arguments.</summary>
    internal sealed class MessageFormatter
    {
        internal static string Invoke(string format, object[] args) => string.Format(format, args);

        internal static string Call(string format, object[] args) => Invoke(format, args);

        internal static string Call(string format, object first, object second, object third) => string.Format(format, first, second, third);
    }

    /// <summary>Public method of a type by name and parameter types.</summary>
    internal sealed class MethodLookup
    {
        internal static MethodInfo Call(Type type, string name, Type[] types) => type.GetMethod(name, types);
    }

    /// <summary>MIME type of a file name.</summary>
    internal sealed class MimeTypes
    {
        internal static string GetMimeType(string fileName) => MimeMapping.GetMimeMapping(fileName);
    }

    /// <summary>New file-not-found exception with a message and file name.</summary>
    internal sealed class MissingFileError
    {
        internal static FileNotFoundException Call(string message, string fileName) => new FileNotFoundException(message, fileName);
    }

    /// <summary>New named mutex.</summary>
    internal sealed class MutexFactory
    {
        internal static Mutex Invoke(bool initiallyOwned, string name) => new Mutex(initiallyOwned, name);
    }

    /// <summary>Waits for a mutex up to a timeout.</summary>
    internal sealed class MutexWaiter
    {
        internal static bool Call(Mutex mutex, TimeSpan timeout) => mutex.WaitOne(timeout);
    }

    /// <summary>New snake_case naming strategy.</summary>
    internal sealed class NamingStrategyFactory
    {
        internal static NamingStrategy Call() => new SnakeCaseNamingStrategy();
    }

    /// <summary>Hard cast to a Procore project file.</summary>
    internal sealed class OpaqueCastE
    {
        internal static ProjectFile Cast(object value) => (ProjectFile)value;
    }

    /// <summary>Directory part of a path.</summary>
    internal sealed class ParentPathReader
    {
        internal static string Invoke(string path) => Path.GetDirectoryName(path);
    }
}
