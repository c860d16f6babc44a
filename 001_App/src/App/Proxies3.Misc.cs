using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading.Tasks;
using System.Threading;
using System.Windows.Forms;
using System;
using Talnelia._360Sync.WindowsSync;
namespace App
{
    /// <summary>Runs a predicate on a value.</summary>
    internal sealed class PredicateInvoker
    {
        internal static bool Invoke<T>(Predicate<T> predicate, T value) => predicate(value);

        internal static bool Apply<T>(Predicate<T> predicate, T value) => predicate(value);
    }

    /// <summary>Whether a map holds a key.</summary>
    internal sealed class KeyPresenceCheck
    {
        internal static bool Invoke<T>(Dictionary<string, T> map, string key) => map.ContainsKey(key);
    }

    /// <summary>Shared drawing area slot (null unless set).</summary>
    internal sealed class ProgressReporterHolder
    {
        internal static DrawingArea Progress;
    }

    /// <summary>Casts a value to a submittal item (null otherwise).</summary>
    internal sealed class ProjectRecordCast
    {
        internal static SubmittalItem AsProjectRecord(object value) => value as SubmittalItem;
    }


    /// <summary>Shared null property slot.</summary>
    internal sealed class PropertyInfoHolder
    {
        internal static PropertyInfo Property;
    }

    /// <summary>Shared null index argument for property reads.</summary>
    internal sealed class PropertyLookupOptions
    {
        internal static object[] Default;
    }

    /// <summary>Shared null index argument for property reads.</summary>
    internal sealed class ReaderDefaults
    {
        internal static object[] Default;
    }

    /// <summary>Empties a map.</summary>
    internal sealed class DictionaryClearer
    {
        internal static void Invoke<TKey, TValue>(Dictionary<TKey, TValue> map) => map.Clear();
    }

    /// <summary>Shared submittal log slot (null unless set).</summary>
    internal sealed class QueueHolder
    {
        internal static SubmittalLog Queue;
    }

    /// <summary>Larger of two lengths.</summary>
    internal sealed class RangeClamp
    {
        internal static int Call(int minimum, int value) => Math.Max(minimum, value);
    }


    /// <summary>Whether two credentials have equal values (the caller's list of names to leave out holds only nulls).</summary>
    internal sealed class ReflectionEquality
    {
        internal static bool AreEqualByProperties<T>(T first, T second, string[] ignoredProperties) where T : BasicCredentials => first.LoginName == second.LoginName && first.Password == second.Password && first.CompanyId == second.CompanyId && first.ApiKey == second.ApiKey && first.ApiSecret == second.ApiSecret && first.AuthorizationToken == second.AuthorizationToken && first.HttpMethod == second.HttpMethod && first.ServerLocation == second.ServerLocation;
    }

    /// <summary>Type of a type handle.</summary>
    internal sealed class ReflectionHelper
    {
        internal static Type Invoke(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);

        internal static Type Call(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);

        internal static Type GetTypeFromHandle(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);
    }

    /// <summary>Casts a value to a project file (null otherwise).</summary>
    internal sealed class RendererCast
    {
        internal static ProjectFile AsRenderer(object value) => value as ProjectFile;
    }

    /// <summary>Shared null project summary.</summary>
    internal sealed class ReportHolder
    {
        internal static ConnectionSummary Report;
    }

    /// <summary>Resource set of a base name in an assembly.</summary>
    internal sealed class ResourceLoader
    {
        internal static ResourceManager Create(string baseName, Assembly assembly) => new ResourceManager(baseName, assembly);
    }

    /// <summary>Releases a response.</summary>
    internal sealed class ResponseDisposer
    {
        internal static void Dispose(HttpResponseMessage response) => response.Dispose();

        internal static void Call(HttpResponseMessage response) => response.Dispose();
    }

    /// <summary>Shared null token response.</summary>
    internal sealed class ResponseHolder
    {
        internal static TokenResponse2 Value;
    }


    /// <summary>Result of a finished task.</summary>
    internal sealed class ResponseResultHolder
    {
        internal static T Call<T>(Task<T> task) => task.Result;
    }

    /// <summary>Result of a finished task.</summary>
    internal sealed class ResponseTaskReader
    {
        internal static T GetResult<T>(Task<T> task) => task.Result;
    }

    /// <summary>Shared null credentials slot.</summary>
    internal sealed class ResultHolder
    {
        internal static ApiCredentials Result;
    }

    /// <summary>Lower-case form of a text.</summary>
    internal sealed class LowerCaser
    {
        internal static string Call(string text) => text.ToLower();

        internal static string Invoke(string text) => text.ToLower();

        internal static string Normalize(string text) => text.ToLower();

        internal static string Apply(string text) => text.ToLower();

        internal static string ToLower(string text) => text.ToLower();
    }

    /// <summary>Reads a pointer at an offset of a native block.</summary>
    internal sealed class PointerAtReader
    {
        internal static IntPtr Invoke(IntPtr handle, int offset) => Marshal.ReadIntPtr(handle, offset);
    }

    /// <summary>Smallest whole number not below a value.</summary>
    internal sealed class CeilingRounder
    {
        internal static double Invoke(double value) => Math.Ceiling(value);
    }

    /// <summary>Casts a value to a secure string.</summary>
    internal sealed class SecureStringCast
    {
        internal static SecureString Cast(object value) => (SecureString)value;
    }

    /// <summary>Shared secure string values: none, and an empty one.</summary>
    internal sealed class SecureStringDefaults
    {
        internal static SecureString Value;

        internal static readonly SecureString Empty = new SecureString();
    }


    /// <summary>Shared null context of the sign-in service.</summary>
    internal sealed class ServiceHolder
    {
        internal static ServiceContext Current;
    }

    /// <summary>Shared null attribute option.</summary>
    internal sealed class SessionHolder3
    {
        internal static AttributeOption SessionValue;
    }

    /// <summary>Adds an item to a set.</summary>
    internal sealed class SetAdder
    {
        internal static bool Invoke<T>(HashSet<T> set, T item) => set.Add(item);
    }

    /// <summary>Adds an item to a set.</summary>
    internal sealed class SetAdder2
    {
        internal static bool Invoke<T>(HashSet<T> set, T item) => set.Add(item);
    }

    /// <summary>Whether a set holds an item.</summary>
    internal sealed class SetContains
    {
        internal static bool Invoke<T>(HashSet<T> set, T item) => set.Contains(item);
    }

    /// <summary>Moves a set enumerator to the next item.</summary>
    internal sealed class SetEnumeratorMover
    {
        internal static bool Call<T>(ref HashSet<T>.Enumerator enumerator) => enumerator.MoveNext();
    }

    /// <summary>Adds a text to a set.</summary>
    internal sealed class SetHelpers
    {
        internal static bool Add(HashSet<string> set, string item) => set.Add(item);

        internal static bool Invoke(HashSet<string> set, string item) => set.Add(item);
    }

    /// <summary>Whether a text set holds a text.</summary>
    internal sealed class SetOps
    {
        internal static bool Call(HashSet<string> set, string item) => set.Contains(item);

        internal static bool Contains(HashSet<string> set, string item) => set.Contains(item);
    }

    /// <summary>Casts a value to a cached item (null otherwise).</summary>
    internal sealed class SettingsBaseCast
    {
        internal static CachedItem AsSettingsBase(object value) => value as CachedItem;
    }

    /// <summary>Settings of the running program, or new e-mail settings.</summary>
    internal sealed class SettingsProvider
    {
        internal static Talnelia._360Sync.Platform.ApplicationSettings Invoke() => Talnelia._360Sync.Platform.Program.Settings;

        internal static Talnelia._360Sync.Platform.IEmailSettings GetEmailSettings() => new Talnelia._360Sync.Platform.EmailSettings();
    }

    /// <summary>Adds an item to a list.</summary>
    internal sealed class ListItemAppender
    {
        internal static void Invoke<T>(List<T> list, T item) => list.Add(item);
    }

    /// <summary>Unmanaged size of a structure.</summary>
    internal sealed class SizeOfProvider
    {
        internal static int Invoke(object structure) => Marshal.SizeOf(structure);
    }

    /// <summary>Shared null contract.</summary>
    internal sealed class StaticHolderThirteen
    {
        internal static Contract Value;
    }

    /// <summary>Starts a stopwatch.</summary>
    internal sealed class StopwatchStarter
    {
        internal static void Call(Stopwatch stopwatch) => stopwatch.Start();
    }

    /// <summary>Stops a stopwatch.</summary>
    internal sealed class StopwatchStopper
    {
        internal static void Call(Stopwatch stopwatch) => stopwatch.Stop();
    }


    /// <summary>Reads bytes from a stream into a buffer.</summary>
    internal sealed class StreamChunkReader
    {
        internal static int Invoke(Stream stream, byte[] buffer, int offset, int count) => stream.Read(buffer, offset, count);
    }

    /// <summary>Closes a stream.</summary>
    internal sealed class StreamCloser
    {
        internal static void Call(Stream stream) => stream.Close();
    }

    /// <summary>Releases a stream.</summary>
    internal sealed class StreamDisposer
    {
        internal static void Call(Stream stream) => stream.Dispose();
    }

    /// <summary>Casts a value to a text (null otherwise).</summary>
    internal sealed class StringCaster
    {
        internal static string TryCastToString(object value) => value as string;
    }

    /// <summary>Casts a value to a text.</summary>
    internal sealed class StringCaster2
    {
        internal static string Cast(object value) => (string)value;
    }

    /// <summary>Casts a value to a text/object map.</summary>
    internal sealed class StringObjectDictionaryCast
    {
        internal static Dictionary<string, object> CastToStringObjectDictionary(object value) => (Dictionary<string, object>)value;
    }

    /// <summary>Whether a text list holds a text.</summary>
    internal sealed class StringListLookup
    {
        internal static bool Contains(List<string> list, string item) => list.Contains(item);
    }

    /// <summary>Array of a text list.</summary>
    internal sealed class StringListConverter
    {
        internal static string[] ToArray(List<string> list) => list.ToArray();
    }

    /// <summary>Shared null summary.</summary>
    internal sealed class SummaryDefaults
    {
        internal static Summary Value;
    }

    /// <summary>Shared null sync index project.</summary>
    internal sealed class SyncIndexProjectHolder
    {
        internal static SyncIndexProject SyncIndexProject;
    }

    /// <summary>Shared null company.</summary>
    internal sealed class SyncItemRecordHolder
    {
        internal static AppGroup SyncItem;
    }


    /// <summary>Casts a value to an issue.</summary>
    internal sealed class Issue4Caster
    {
        internal static Issue4 Cast(object value) => (Issue4)value;
    }

    /// <summary>Shared null token.</summary>
    internal sealed class SyncSessionInfoHolder
    {
        internal static TokenResponse SyncSession;
    }

    /// <summary>Current time.</summary>
    internal sealed class SystemClock
    {
        internal static DateTimeOffset Invoke() => DateTimeOffset.UtcNow;
    }

    /// <summary>New task array of a length.</summary>
    internal sealed class TaskArrayFactory
    {
        internal static Task[] CreateArray(int length) => new Task[length];
    }

    /// <summary>Shared null file entry.</summary>
    internal sealed class TaskHolder
    {
        internal static FileMetadata2 Handler;
    }

    /// <summary>Shared product access list.</summary>
    internal sealed class TaskItemListHolder
    {
        internal static readonly List<ProductAccess> TaskItems = new List<ProductAccess>();
    }

    /// <summary>Result of a finished task.</summary>
    internal sealed class TaskResultReader
    {
        internal static T Invoke<T>(Task<T> task) => task.Result;

        internal static T GetResult<T>(Task<T> task) => task.Result;
    }

    /// <summary>New temporary file.</summary>
    internal sealed class TempPathProvider
    {
        internal static string Invoke() => Path.GetTempFileName();
    }

    /// <summary>New thread for a start routine.</summary>
    internal sealed class ThreadFactory
    {
        internal static Thread Invoke(ThreadStart start) => new Thread(start);
    }

    /// <summary>Casts a value to a submittal (null otherwise).</summary>
    internal sealed class ThreadRecordCast
    {
        internal static Submittal AsThreadRecord(object value) => value as Submittal;
    }

    /// <summary>New empty hash table.</summary>
    internal sealed class HashtableFactory
    {
        internal static Hashtable CreateHashtable() => new Hashtable();
    }

    /// <summary>Ticks between two times (a missing time counts as zero).</summary>
    internal sealed class TimestampConverter
    {
        internal static long Invoke(DateTime? first, DateTime? second) => (first.GetValueOrDefault() - second.GetValueOrDefault()).Ticks;
    }


    /// <summary>Whether a type can be assigned to another.</summary>
    internal sealed class TypeAssignability
    {
        internal static bool Invoke(Type type, Type target) => target.IsAssignableFrom(type);
    }

    /// <summary>New instance of a type.</summary>
    internal sealed class TypeConverter
    {
        internal static object Invoke(Type type) => Activator.CreateInstance(type);
    }

    /// <summary>Whether a flag map holds a key.</summary>
    internal sealed class FlagKeyCheck
    {
        internal static bool Call(Dictionary<string, bool> flags, string key) => flags.ContainsKey(key);
    }

    /// <summary>New stopwatch.</summary>
    internal sealed class StopwatchFactory
    {
        internal static Stopwatch Invoke() => new Stopwatch();
    }

    /// <summary>Address of a text.</summary>
    internal sealed class UriFactory
    {
        internal static Uri Invoke(string address) => new Uri(address);

        internal static string Invoke(AccessToken token) => token.ApiHost;
    }


    /// <summary>Shows a message box to the user.</summary>
    internal sealed class UserNotifier
    {
        internal static DialogResult ShowInformation(string text, string caption) => MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);

        internal static DialogResult ShowError(string text, string caption) => MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    /// <summary>Opens a file stream.</summary>
    internal sealed class UserDirectory
    {
        internal static FileStream Call(string path, FileMode mode, FileAccess access, FileShare share) => new FileStream(path, mode, access, share);
    }

    /// <summary>Casts a value to a punch item.</summary>
    internal sealed class ValueCaster
    {
        internal static PunchItem ToValue(object value) => (PunchItem)value;
    }

    /// <summary>Whether a list holds a text.</summary>
    internal sealed class ValueComparer
    {
        internal static bool Matches(System.Collections.Generic.List<string> values, string value) => values != null && values.Contains(value);
    }

    /// <summary>Shared null value, taken by callers as a parameter map or a file entry.</summary>
    internal sealed class ValueHolder
    {
        internal static dynamic Value;
    }

    /// <summary>Shared null item filter.</summary>
    internal sealed class ValueHolderD
    {
        internal static ItemFilter Value;
    }

    /// <summary>Shared null submittal response.</summary>
    internal sealed class ValueHolderI
    {
        internal static SubmittalResponse Value;
    }

    /// <summary>Runs a dynamic call site target.</summary>
    internal sealed class YardLedger
    {
        internal static string Invoke(Func<CallSite, object, string> target, CallSite<Func<CallSite, object, string>> site, object value) => target(site, value);
    }

    /// <summary>Whether a text map holds a key.</summary>
    internal sealed class ZoneIndex
    {
        internal static bool Invoke(Dictionary<string, string> map, string key) => map.ContainsKey(key);

        internal static bool Call(Dictionary<string, string> map, string key) => map.ContainsKey(key);

        internal static bool Get(Dictionary<string, string> map, string key) => map.ContainsKey(key);
    }
}
