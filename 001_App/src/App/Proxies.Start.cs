using System;
using System.Security;
using WelvaVia.Logging;

namespace App
{
    /// <summary>Runs an action over the log's file appenders that pass a filter.</summary>
    internal sealed class FileAppenderVisitor
    {
        internal static bool InvokeStub(Action<object> forEach, Predicate<object> where) => Logger.ForEachFileAppender(forEach, where);
    }

    /// <summary>The device part of the machine's system information.</summary>
    internal sealed class InstanceHolder13313
    {
        internal static string Invoke() => Environment.UserDomainName;
    }

    /// <summary>Text substitutions of the stored connection texts.</summary>
    internal sealed partial class IntegrationBuilder
    {
        internal static string ReplaceToken(string text, string oldValue, string newValue) => text.Replace(oldValue, newValue);
        internal static string EncodeSegment(string text, string plain, string encoded) => text.Replace(plain, encoded);
        internal static string DecodeSegment(string text, string plain, string encoded) => text.Replace(encoded, plain);
        internal static string Invoke(string text, string separator) => text.Trim(separator.ToCharArray());
        internal static string Compose(string text, string oldValue, string newValue) => string.IsNullOrEmpty(oldValue) ? text : text.Replace(oldValue, newValue);
        internal static string Extract(string path) => path.TrimEnd('\\');
        internal static string CombineParts(string text, string plain, string encoded) => EncodeSegment(text, plain, encoded);
        internal static string EnsureLongPathSupported(string text, string key, bool encrypt, bool decrypt) => TransformUrl(text, key, encrypt, decrypt);
        internal static string AppendParts(string text, string plain, string encoded) => DecodeSegment(text, plain, encoded);
        internal static string TransformUrl(string text, string key, bool encrypt, bool decrypt) => encrypt ? Text2.Encrypt(text, key, "") : decrypt ? Text2.Decrypt(text, key, "") : text;
    }
}
