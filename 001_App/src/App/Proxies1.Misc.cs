using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Talnelia._360Sync.Platform.Extension;
namespace App
{
    /// <summary>Shared failure callback slot.</summary>
    internal sealed class ActionHolder2
    {
        internal static Action Callback;
    }

    /// <summary>Reads an ANSI string from native memory.</summary>
    internal sealed class AnsiStringReader
    {
        internal static string Invoke(IntPtr pointer) => Marshal.PtrToStringAnsi(pointer);
    }

    /// <summary>Last API key seen.</summary>
    internal sealed class ApiKeyCache
    {
        internal static string CurrentKey = string.Empty;
        internal static void Update(string key) => CurrentKey = key;
    }

    /// <summary>Time of the release.</summary>
    internal sealed class LocalNowReader
    {
        internal static DateTime Invoke() => DateTime.Now;
    }

    /// <summary>Items of a sequence as an array.</summary>
    internal sealed class ArrayConverter
    {
        internal static T[] Invoke<T>(IEnumerable<T> items) => items.ToArray();
    }

    /// <summary>Soft cast to ArrayList; null for anything else.</summary>
    internal sealed class ArrayListCast
    {
        internal static ArrayList AsArrayList(object value) => value as ArrayList;
    }

    /// <summary>Sets a pair key from its two parts.</summary>
    internal sealed class PairKeySetter
    {
        internal static void Call(ref (long, long) key, long first, long second) => key = (first, second);
    }

    /// <summary>No assembly.</summary>
    internal sealed class AssemblyHolder
    {
        internal static Assembly Value;
    }

    /// <summary>Path of the running assembly.</summary>
    internal sealed class AssemblyLocation
    {
        internal static string Invoke() => Assembly.GetExecutingAssembly().Location;
    }

    /// <summary>Type of a given name in an assembly.</summary>
    internal sealed class AssemblyTypeLookup
    {
        internal static Type Call(Assembly assembly, string name, bool throwOnError, bool ignoreCase) => assembly.GetType(name, throwOnError, ignoreCase);
    }

    /// <summary>Plain text of a secure string.</summary>
    internal sealed partial class AttemptDecisionFactory
    {
        internal static string Resolve(System.Security.SecureString value) => new System.Net.NetworkCredential(string.Empty, value).Password;
    }

    /// <summary>Text of a value.</summary>
    internal sealed class AttributeConverter
    {
        internal static string Invoke(object value) => value.ToString();
    }

    /// <summary>Transparent background.</summary>
    internal sealed class BackColorSource
    {
        internal static Color Call() => Color.Transparent;
    }

    /// <summary>Shared empty issue slot.</summary>
    internal sealed class BatchHolder
    {
        internal static Issue2 Batch;
    }

    /// <summary>Whether a text starts with another.</summary>
    internal sealed class PrefixCheck
    {
        internal static bool Invoke(string text, string value, StringComparison comparison) => text.StartsWith(value, comparison);
        internal static bool Get(string text, string value, StringComparison comparison) => text.StartsWith(value, comparison);
    }

    /// <summary>Hard cast to Bitmap.</summary>
    internal sealed class BitmapCast
    {
        internal static Bitmap CastToBitmap(object value) => (Bitmap)value;
    }

    /// <summary>Handle of the Bluebeam connection type.</summary>
    internal sealed class BluebeamDataSourceHandle
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(BluebeamConnection).TypeHandle;
    }

    /// <summary>Soft cast to Func&lt;bool&gt;; null for anything else.</summary>
    internal sealed class BoolFuncCaster
    {
        internal static Func<bool> TryCastBoolFunc(object value) => value as Func<bool>;
    }

    /// <summary>Flag as 1 or 0.</summary>
    internal sealed class BoolToInt
    {
        internal static int Convert(bool value) => System.Convert.ToInt32(value);
    }

    /// <summary>Reads a byte from native memory.</summary>
    internal sealed class ByteAtReader
    {
        internal static byte Invoke(IntPtr pointer, int offset) => Marshal.ReadByte(pointer, offset);
    }

    /// <summary>Preset bytes for a failed read.</summary>
    internal sealed class BytesHolder
    {
        internal static byte[] Bytes;
    }

    /// <summary>Soft cast to RfiSyncService; null for anything else.</summary>
    internal sealed class C1a0dCaster
    {
        internal static RfiSyncService TryCastToC1a0d(object value) => value as RfiSyncService;
    }

    /// <summary>Handle of the Seldedex endpoint type.</summary>
    internal sealed class C77dTypeHandle
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(SeldedexFileSyncEndPoint).TypeHandle;
    }

    /// <summary>Saved token text from its getter.</summary>
    internal sealed class CacheReader
    {
        internal static string Invoke(Func<string> getter) => getter();
    }

    /// <summary>Soft cast to ProcoreSyncConnection; null for anything else.</summary>
    internal sealed class CarrierCast
    {
        internal static ProcoreSyncConnection AsCarrier(object value) => value as ProcoreSyncConnection;
    }

    /// <summary>Handle of the ServiceClient2 connection type.</summary>
    internal sealed class Cf2848TypeHandle
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(ServiceClient2).TypeHandle;
    }

    /// <summary>Shared empty token slot.</summary>
    internal sealed class ChangeHolder
    {
        internal static OAuthToken Change;
    }

    /// <summary>Characters of a text.</summary>
    internal sealed class CharSequenceHelper
    {
        internal static char[] Invoke(string value) => value.ToCharArray();
    }

    /// <summary>Shared empty custom field list.</summary>
    internal sealed class ClientListHolder
    {
        internal static List<CustomField> Clients;
    }

    /// <summary>Current local time.</summary>
    internal sealed class Clock
    {
        internal static DateTime Call() => DateTime.Now;
        internal static DateTime Get() => DateTime.Now;
        internal static DateTime Invoke() => DateTime.Now;
        internal static DateTime UtcNow() => DateTime.UtcNow;
    }

    /// <summary>Current time with offset.</summary>
    internal sealed class ClockReader
    {
        internal static DateTimeOffset Now() => DateTimeOffset.UtcNow;
    }

    /// <summary>Color from red, green and blue.</summary>
    internal sealed class ColorFactory
    {
        internal static Color Call(int red, int green, int blue) => Color.FromArgb(red, green, blue);
    }

    /// <summary>Number held in a value.</summary>
    internal sealed class CompareHelper
    {
        internal static int Call(object value) => Convert.ToInt32(value);
    }

    /// <summary>Case-insensitive text comparer.</summary>
    internal sealed class ComparerProvider
    {
        internal static IEqualityComparer<string> Invoke() => System.StringComparer.OrdinalIgnoreCase;
        internal static IEqualityComparer<string> GetComparer() => System.StringComparer.OrdinalIgnoreCase;
        internal static IEqualityComparer<string> Call() => System.StringComparer.OrdinalIgnoreCase;
    }

    /// <summary>Rest of a text from an index.</summary>
    internal sealed class ConfigReader
    {
        internal static string Invoke(string text, int index) => text.Substring(index);
        internal static string Call(string text, int index) => text.Substring(index);
        internal static string Run(string text, int index) => text.Substring(index);
        internal static string Convert(string text, int index) => text.Substring(index);
        internal static string Get(string text, int index) => text.Substring(index);
        internal static string Substring(string text, int index) => text.Substring(index);
        internal static string Apply(string text, int index) => text.Substring(index);
        internal static string Read(string text, int index) => text.Substring(index);
    }

    /// <summary>Handle of the Procore connection type.</summary>
    internal sealed class ConfigTypeHandle
    {
        internal static RuntimeTypeHandle Get() => typeof(ApiClient2).TypeHandle;
    }

    /// <summary>Shared empty connection slot.</summary>
    internal sealed class ConnectionHolder
    {
        internal static IIntegrationConnection Connection;
    }

    /// <summary>Whether a list holds a value.</summary>
    internal sealed class ContainsChecker
    {
        internal static bool Call(ICollection<string> list, string value) => list.Contains(value);
    }

    /// <summary>Shared empty attachment list slot.</summary>
    internal sealed class ContentEnumerableHolder
    {
        internal static IEnumerable<Attachment2> Contents;
    }

    /// <summary>Reads response content as text.</summary>
    internal sealed class ContentReadHolder
    {
        internal static Task<string> Call(HttpContent content) => content.ReadAsStringAsync();
    }

    /// <summary>No address.</summary>
    internal sealed class ContentTypeConstants
    {
        internal static Uri Value;
    }

    /// <summary>Handle of the Procore endpoint type.</summary>
    internal sealed class ContextRecordTypeHandle
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(ProcoreSyncConnection).TypeHandle;
    }

    /// <summary>Handle of the Egnyte connection type.</summary>
    internal sealed class ConnectionTypes
    {
        internal static RuntimeTypeHandle Get() => typeof(FolderClient).TypeHandle;
    }

    /// <summary>Adds or replaces a Forge connection.</summary>
    internal sealed class ConnectionUpserter
    {
        internal static Talnelia._360Sync.Platform.UpsertConnectionResult Call(Talnelia._360Sync.Platform.ForgeBridge bridge, Talnelia._360Sync.Platform.ForgeBridge.UpsertConnectionInput input) => bridge.UpsertConnection(input);
    }

    /// <summary>Asks a Citrix ShareFile source whether to connect.</summary>
    internal sealed class ConnectionValidator
    {
        internal static bool Invoke(CitrixSharefileDataSource source, IIntegration integration, IEnumerable<IIntegrationConnection> connections, out string reason) => source.ShouldAttemptConnection(integration, connections, out reason);
    }

    /// <summary>Soft cast to ProcoreEndPointBase; null for anything else.</summary>
    internal sealed class ConverterCaster
    {
        internal static ProcoreEndPointBase TryCast(object value) => value as ProcoreEndPointBase;
    }

    /// <summary>Starts a thread.</summary>
    internal sealed class ThreadStarter
    {
        internal static void Call(Thread thread) => thread.Start();
        internal static void Invoke(Thread thread) => thread.Start();
    }

    /// <summary>Text of a char array.</summary>
    internal sealed class CharsToString
    {
        internal static string Call(char[] chars) => new string(chars);
        internal static string Get(char[] chars) => new string(chars);
        internal static string Execute(char[] chars) => new string(chars);
    }

    /// <summary>Text of a number.</summary>
    internal sealed class NumberFormatter
    {
        internal static string Format(ref int value) => value.ToString();
        internal static string Invoke(ref int value) => value.ToString();
        internal static string Call(ref int value) => value.ToString();
        internal static string ToText(ref int value) => value.ToString();
        internal static string Apply(ref int value) => value.ToString();
    }

    /// <summary>Fixed texts: empty text, or none.</summary>
    internal sealed class DefaultPath
    {
        internal static readonly string Value = string.Empty;
        internal static readonly string Empty = string.Empty;
        internal static readonly string EmptyValue = string.Empty;
        internal static readonly string Default = string.Empty;
        internal static readonly string NullValue = null;
        internal static readonly string Property = null;
        internal static readonly string Flag = null;
        internal static readonly string Callback = null;
    }

    /// <summary>No culture.</summary>
    internal sealed class CultureInfoHolder
    {
        internal static CultureInfo Value;
    }

    /// <summary>Invariant culture.</summary>
    internal sealed class CultureInfoProvider
    {
        internal static CultureInfo Call() => CultureInfo.InvariantCulture;
        internal static CultureInfo Invoke() => CultureInfo.InvariantCulture;
        internal static CultureInfo Get() => CultureInfo.InvariantCulture;
    }

    /// <summary>The running process.</summary>
    internal sealed class CurrentProcessProvider
    {
        internal static Process Call() => Process.GetCurrentProcess();
    }

    /// <summary>Value stored in an application domain.</summary>
    internal sealed class DataGetter
    {
        internal static object GetData(AppDomain domain, string name) => domain.GetData(name);
    }

    /// <summary>A date moved by a number of days.</summary>
    internal sealed class DaysAdder
    {
        internal static DateTime Invoke(ref DateTime date, double days) => date.AddDays(days);
        internal static DateTime Call(ref DateTime date, double days) => date.AddDays(days);
    }

    /// <summary>Text of a date.</summary>
    internal sealed class DateFormatter
    {
        internal static string Call(ref DateTime date) => date.ToString();
        internal static string Call(ref DateTime date, string format, IFormatProvider provider) => date.ToString(format, provider);
        internal static string Invoke(ref DateTime date, string format, IFormatProvider provider) => date.ToString(format, provider);
        internal static string Format(ref DateTime date, string format, IFormatProvider provider) => date.ToString(format, provider);
    }

    /// <summary>A time moved by a number of seconds.</summary>
    internal sealed class DateTimeCalculator
    {
        internal static DateTime Invoke(ref DateTime date, int seconds) => date.AddSeconds(seconds);
    }

    /// <summary>Handle of System.DateTime.</summary>
    internal sealed class DateTimeTypeHandle
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(DateTime).TypeHandle;
    }

    /// <summary>Shared empty header set.</summary>
    internal sealed class DefaultHeadersHolder
    {
        internal static Dictionary<string, string> Value;
    }

    /// <summary>Shared empty issue slot.</summary>
    internal sealed class DefaultTargetHolder
    {
        internal static Issue5 Value;
    }

    /// <summary>No tags.</summary>
    internal sealed class DefaultValueProvider
    {
        internal static string[] Value;
        internal static string[] Default;
    }

    /// <summary>Whole milliseconds of a number.</summary>
    internal sealed class DelayConverter
    {
        internal static int Invoke(long value) => Convert.ToInt32(value);
    }

    /// <summary>Delay of a number of milliseconds.</summary>
    internal sealed class DelayFactory
    {
        internal static Task Invoke(int milliseconds) => Task.Delay(milliseconds);
    }

    /// <summary>Runs a value getter.</summary>
    internal sealed class DelegateRunner
    {
        internal static T Invoke<T>(Func<T> getter) => getter();
    }

    /// <summary>Handle of the SharePoint endpoint type.</summary>
    internal sealed class SharePointConnectorTypeHandle
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(SharePointConnector).TypeHandle;
    }

    /// <summary>Handle of the Windows folder endpoint type.</summary>
    internal sealed class DialogOwnerTypeHandle
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(WindowsSyncIntegration).TypeHandle;
    }

    /// <summary>Moves a dictionary enumerator on.</summary>
    internal sealed class DictionaryEnumeratorMover
    {
        internal static bool Call<TKey, TValue>(ref Dictionary<TKey, TValue>.Enumerator enumerator) => enumerator.MoveNext();
    }

    /// <summary>Shared empty links slot.</summary>
    internal sealed class DictionaryHolder
    {
        internal static Dictionary<string, object> Values;
    }

    /// <summary>Creates a folder.</summary>
    internal sealed class DirectoryCreator
    {
        internal static DirectoryInfo Create(string path) => Directory.CreateDirectory(path);
    }

    /// <summary>Folder operations of the file system.</summary>
    internal sealed class DirectoryHelpers
    {
        internal static bool Exists(string path) => Directory.Exists(path);
        internal static DirectoryInfo CreateDirectory(string path) => Directory.CreateDirectory(path);
        internal static DirectoryInfo Create(string path) => Directory.CreateDirectory(path);
        internal static void Delete(string path, bool recursive, bool ignoreReadOnly) => Directory.Delete(path, recursive);
        internal static void Move(string source, string target) => Directory.Move(source, target);
        internal static IEnumerable<string> EnumerateFiles(string path) => Directory.EnumerateFiles(path);
        internal static IEnumerable<string> EnumerateFileSystemEntries(string path) => Directory.EnumerateFileSystemEntries(path);
    }

    /// <summary>Disposes an object.</summary>
    internal sealed class Disposer
    {
        internal static void Execute(IDisposable value) => value.Dispose();
        internal static void Dispose(IDisposable value) => value.Dispose();
        internal static void Invoke(IDisposable value) => value.Dispose();
    }

    /// <summary>Elapsed milliseconds of a stopwatch.</summary>
    internal sealed class ElapsedReader
    {
        internal static long Call(Stopwatch stopwatch) => stopwatch.ElapsedMilliseconds;
    }

    /// <summary>Matches of a pattern in a text.</summary>
    internal sealed class RegexMatcher
    {
        internal static MatchCollection Call(string input, string pattern) => Regex.Matches(input, pattern);
    }

    /// <summary>No content.</summary>
    internal sealed class EmptyContent
    {
        internal static HttpContent Instance;
    }

    /// <summary>No list.</summary>
    internal sealed class EmptyListProvider
    {
        internal static List<string> Value;
        internal static List<string> Default;
        internal static List<string> Empty;
    }

    /// <summary>No type.</summary>
    internal sealed class EmptyType
    {
        internal static Type Value;
    }

    /// <summary>Rest of a text from an index.</summary>
    internal sealed class EncodingHelper
    {
        internal static string Invoke(string text, int index) => text.Substring(index);
    }

    /// <summary>Path and text helpers.</summary>
    internal sealed class PathPartsCombiner
    {
        internal static string Combine(params string[] parts) => Path.Combine(parts);
        internal static string Join(string[] parts) => Path.Combine(parts);
        internal static string Concat(string[] parts) => string.Concat(parts);
        internal static string Invoke(params string[] parts) => string.Concat(parts);
        internal static string GetDirectoryName(string path) => Path.GetDirectoryName(path);
        internal static string GetFileName(string path) => Path.GetFileName(path);
        internal static string GetFullPath(string path) => Path.GetFullPath(path);
        internal static string Transform(string path) => Path.GetFullPath(path);
        internal static string Decode(string text) => Uri.UnescapeDataString(text);
        internal static string Normalize(string text) => text.Normalize();
    }

    /// <summary>Enum value from its name.</summary>
    internal sealed class EnumParser
    {
        internal static T Parse<T>(string value) => (T)Enum.Parse(typeof(T), value);
        internal static T ParseEnum<T>(string value) => (T)Enum.Parse(typeof(T), value);
    }

    /// <summary>Current item of an enumerator.</summary>
    internal sealed class EnumeratorCurrent
    {
        internal static T Get<T>(ref List<T>.Enumerator enumerator) => enumerator.Current;
        internal static T Call<T>(ref List<T>.Enumerator enumerator) => enumerator.Current;
        internal static KeyValuePair<TKey, TValue> Call<TKey, TValue>(ref Dictionary<TKey, TValue>.Enumerator enumerator) => enumerator.Current;
    }

    /// <summary>Disposes an object.</summary>
    internal sealed class EnumeratorDisposer
    {
        internal static void Call(IDisposable value) => value.Dispose();
        internal static void Dispose(IDisposable value) => value.Dispose();
        internal static void Invoke(IDisposable value) => value.Dispose();
    }

    /// <summary>Enumerator of a sequence.</summary>
    internal sealed class EnumeratorFactory
    {
        internal static IEnumerator<T> GetEnumerator<T>(IEnumerable<T> items) => items.GetEnumerator();
        internal static IEnumerator<T> Invoke<T>(IEnumerable<T> items) => items.GetEnumerator();
        internal static List<T>.Enumerator Call<T>(List<T> items) => items.GetEnumerator();
    }

    /// <summary>Moves an enumerator on.</summary>
    internal sealed class EnumeratorMoveNext2
    {
        internal static bool Call(IEnumerator enumerator) => enumerator.MoveNext();
        internal static bool MoveNext(IEnumerator enumerator) => enumerator.MoveNext();
        internal static bool Invoke(IEnumerator enumerator) => enumerator.MoveNext();
    }

    /// <summary>Enumerator of a list.</summary>
    internal sealed class EnumeratorProvider
    {
        internal static List<T>.Enumerator Call<T>(List<T> items) => items.GetEnumerator();
        internal static List<T>.Enumerator Invoke<T>(List<T> items) => items.GetEnumerator();
    }

    /// <summary>Whether a text holds another.</summary>
    internal sealed class ErrorCodeComparer
    {
        internal static bool Invoke(string text, string value) => text.Contains(value);
        internal static bool Call(string text, string value) => text.Contains(value);
        internal static bool Matches(string text, string value) => text.Contains(value);
    }

    /// <summary>Logs an error with one format argument.</summary>
    internal sealed class ErrorReporter
    {
        internal static void Invoke(WelvaVia.Logging.Logger logger, string format, string arg) => logger.ErrorFormat(format, arg);
        internal static void Report(WelvaVia.Logging.Logger logger, string format, string arg) => logger.ErrorFormat(format, arg);
    }

    /// <summary>Whether a text holds another.</summary>
    internal sealed class ExceptionChecker
    {
        internal static bool Call(string text, string value) => text.Contains(value);
    }

    /// <summary>Shared empty budget item slot.</summary>
    internal sealed class ExecutorHolder
    {
        internal static BudgetItem2 Executor;
    }

    /// <summary>Text of a number.</summary>
    internal sealed class ExpiryWrapper
    {
        internal static string Call(ref long value) => value.ToString();
        internal static string Get(ref long value) => value.ToString();
        internal static string Invoke(ref long value) => value.ToString();
        internal static string FormatId(ref long value) => value.ToString();
        internal static string ToText(ref long value) => value.ToString();
        internal static string Create(ref long value) => value.ToString();
    }

    /// <summary>Message of the innermost exception.</summary>
    internal sealed class ExtensionHelper
    {
        internal static string GetInnerMostException(Exception exception) => exception?.GetBaseException().Message;
    }

    /// <summary>Attributes of a file.</summary>
    internal sealed class FileAttributeReader
    {
        internal static FileAttributes Read(string path) => File.GetAttributes(path);
    }

    /// <summary>Whether a file exists.</summary>
    internal sealed class FileChecker
    {
        internal static bool Call(string path) => File.Exists(path);
        internal static bool Invoke(string path) => File.Exists(path);
    }

    /// <summary>Soft cast to FileEntry; null for anything else.</summary>
    internal sealed class FileEntryResolver
    {
        internal static FileEntry Resolve(object value) => value as FileEntry;
    }

    /// <summary>Soft cast to FileEntry3; null for anything else.</summary>
    internal sealed class FileEntry3SafeCaster
    {
        internal static FileEntry3 Map(object value) => value as FileEntry3;
    }

    /// <summary>Soft cast to AttachmentHandlerBase; null for anything else.</summary>
    internal sealed class HandlerSafeCaster
    {
        internal static AttachmentHandlerBase AsHandler(object value) => value as AttachmentHandlerBase;
    }

    /// <summary>File checks of the file system.</summary>
    internal sealed class FileUtils
    {
        internal static bool FileExists(string path) => File.Exists(path);
        internal static void DeleteFile(string path) => File.Delete(path);
    }

    /// <summary>Whether two texts are equal; whether a value has a flag.</summary>
    internal sealed class FlagChecker
    {
        internal static bool Invoke(string a, string b) => a == b;
        internal static bool Call(string a, string b) => a == b;
        internal static bool Get(string a, string b) => a == b;
        internal static bool Matches(string a, string b) => a == b;
        internal static bool AreEqual(string a, string b) => a == b;
        internal static bool Apply(string a, string b) => a == b;
        internal static bool Create(string a, string b) => a == b;
        internal static bool Run(string a, string b) => a == b;
        internal static bool IsSatisfied(string a, string b) => a == b;
        internal static bool Check(string a, string b) => a == b;
        internal static bool Check(IntegrationExtensions.Requirements value, string flag) => value.HasFlag((IntegrationExtensions.Requirements)Enum.Parse(typeof(IntegrationExtensions.Requirements), flag));
    }

    /// <summary>Logs a debug message with two format arguments.</summary>
    internal sealed class DebugLog
    {
        internal static void Invoke(WelvaVia.Logging.Logger logger, string format, object arg0, object arg1) => logger.DebugFormat(format, arg0, arg1);
        internal static void Call(WelvaVia.Logging.Logger logger, string format, object arg0, object arg1) => logger.DebugFormat(format, arg0, arg1);
        internal static void Write(WelvaVia.Logging.Logger logger, string format, object arg0, object arg1) => logger.DebugFormat(format, arg0, arg1);
    }

    /// <summary>Number parsed from a text, if it is one.</summary>
    internal sealed class DecimalParser
    {
        internal static bool Call(string text, ref decimal value) => decimal.TryParse(text, out value);
    }

    /// <summary>Shared empty connection slot.</summary>
    internal sealed class DefaultConnectionHolder
    {
        internal static IntegrationConnection Connection;
    }

    /// <summary>Shared empty portfolio slot.</summary>
    internal sealed class EntriesHolder
    {
        internal static ProjectInfo2 Entries;
    }

    /// <summary>Shared empty exception slot.</summary>
    internal sealed class ExceptionHolder
    {
        internal static Exception Error;
    }

    /// <summary>File name of a path.</summary>
    internal sealed class FileNameExtractor
    {
        internal static string Call(string path) => Path.GetFileName(path);
        internal static string Extract(string path) => Path.GetFileName(path);
        internal static string Process(string path) => Path.GetFileName(path);
        internal static string Get(string path) => Path.GetFileName(path);
    }

    /// <summary>File operations of the file system.</summary>
    internal sealed class FileOpener
    {
        internal static FileStream Call(string path) => File.OpenRead(path);
        internal static void Copy(string source, string target, bool overwrite) => File.Copy(source, target, overwrite);
        internal static void Delete(string path) => File.Delete(path);
        internal static bool Exists(string path) => File.Exists(path);
        internal static void Move(string source, string target) => File.Move(source, target);
        internal static FileStream Open(string path, FileMode mode, FileAccess access) => File.Open(path, mode, access);
        internal static FileStream Open(string path, FileMode mode, FileAccess access, FileShare share) => File.Open(path, mode, access, share);
    }

    /// <summary>File operations of the file system.</summary>
    internal sealed class FileOperations
    {
        internal static bool Exists(string path) => File.Exists(path);
        internal static bool IsValidPath(string path) => !string.IsNullOrEmpty(path) && path.IndexOfAny(Path.GetInvalidPathChars()) < 0;
        internal static bool Check(string path) => File.Exists(path);
        internal static bool IsFile(string path) => File.Exists(path);
        internal static void Remove(string path, bool notify) => File.Delete(path);
        internal static void Delete(string path) => File.Delete(path);
        internal static void Move(string source, string target) => File.Move(source, target);
        internal static FileStream Open(string path, FileMode mode) => File.Open(path, mode);
        internal static FileStream Open(string path, FileMode mode, FileAccess access) => File.Open(path, mode, access);
        internal static FileStream Open(string path, FileMode mode, FileAccess access, FileShare share) => File.Open(path, mode, access, share);
        internal static FileStream OpenRead(string path) => File.OpenRead(path);
        internal static void Copy(string source, string target, Alphaleonis.Win32.Filesystem.CopyOptions options) => Alphaleonis.Win32.Filesystem.File.Copy(source, target, options);
        internal static void SetAttributes(string path, FileAttributes attributes) => File.SetAttributes(path, attributes);
    }


}
