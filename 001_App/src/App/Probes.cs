using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using WelvaVia.Logging;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config;
namespace App
{
    /// <summary>Releases a mutex.</summary>
    internal sealed class MutexReleaser
    {
        internal static void Invoke(Mutex mutex) => mutex.ReleaseMutex();
        internal static void Call(Mutex mutex) => mutex.ReleaseMutex();
    }

    /// <summary>Budget id of a budget item.</summary>
    internal sealed class BudgetItem2BudgetIdReader
    {
        internal static string Invoke(BudgetItem2 item) => item.BudgetId;
    }

    /// <summary>Id of a custom field.</summary>
    internal sealed class CustomFieldIdReader
    {
        internal static long Invoke(CustomField field) => field.Id;
    }

    /// <summary>Sets the connection type of a Procore connection.</summary>
    internal sealed class ProcoreSyncConnectionConnectionTypeSetter
    {
        internal static void Call(ProcoreSyncConnection connection, FolderBrowserForm.ConnectionType value) => connection.ConnectionType = value;
    }

    /// <summary>Description of a submittal record.</summary>
    internal sealed class Submittal2DescriptionReader
    {
        internal static string Invoke(Submittal2 submittal) => submittal.Description;
        internal static string Call(Submittal2 submittal) => submittal.Description;
    }

    /// <summary>Sets the back color of a control.</summary>
    internal sealed class ControlBackColorSetter
    {
        internal static void Invoke(Control control, Color color) => control.BackColor = color;
    }

    /// <summary>Public property of a type by name.</summary>
    internal sealed class TypePropertyGetter
    {
        internal static PropertyInfo Invoke(Type type, string name) => type.GetProperty(name);
        internal static PropertyInfo Call(Type type, string name) => type.GetProperty(name);
        internal static PropertyInfo Run(Type type, string name) => type.GetProperty(name);
    }

    /// <summary>Sets the position of a cost item.</summary>
    internal sealed class CostItemPositionSetter
    {
        internal static void Invoke(CostItem item, int? value) => item.Position = value;
    }

    /// <summary>Replaces regular-expression matches through an evaluator.</summary>
    internal sealed class RegexEvaluatorReplacer
    {
        internal static string Run(string input, string pattern, MatchEvaluator evaluator) => Regex.Replace(input, pattern, evaluator);
    }

    /// <summary>Hexadecimal text of bytes.</summary>
    internal sealed class ByteHexFormatter
    {
        internal static string ToHex(byte[] bytes) => BitConverter.ToString(bytes);
    }

    /// <summary>Id of a drawing.</summary>
    internal sealed class Drawing2IdReader
    {
        internal static long Invoke(Drawing2 drawing) => drawing.id;
    }

    /// <summary>Raw JSON of an issue response.</summary>
    internal sealed class IssueResponseRawJsonResponseReader
    {
        internal static string Invoke(IssueResponse response) => response.RawJsonResponse;
    }

    /// <summary>Item id of an item-name request.</summary>
    internal sealed class GetItemNameInputItemIdReader
    {
        internal static string Invoke(ForgeBridge.GetItemNameInput input) => input.ItemId;
    }

    /// <summary>Message of an exception.</summary>
    internal sealed class ExceptionMessageGetter
    {
        internal static string Invoke(Exception ex) => ex.Message;
        internal static string Call(Exception ex) => ex.Message;
        internal static string Execute(Exception ex) => ex.Message;
        internal static string Access(Exception ex) => ex.Message;
        internal static string Apply(Exception ex) => ex.Message;
        internal static string GetMessage(Exception ex) => ex.Message;
        internal static string ReadResponse(Exception ex) => ex.Message;
    }

    /// <summary>Contractor of a contract.</summary>
    internal sealed class ContractContractorReader
    {
        internal static ContractorRef Invoke(Contract contract) => contract.Contractor;
    }

    /// <summary>Adds a file part to a multipart form.</summary>
    internal sealed class MultipartFileAdder
    {
        internal static void Invoke(MultipartFormDataContent form, HttpContent content, string name, string fileName) => form.Add(content, name, fileName);
    }

    /// <summary>Writes a debug message with three arguments.</summary>
    internal sealed class ThreeValueDebugLogger
    {
        internal static void Invoke(Logger logger, string format, object arg0, object arg1, object arg2) => logger.DebugFormat(format, arg0, arg1, arg2);
        internal static void Call(Logger logger, string format, object arg0, object arg1, object arg2) => logger.DebugFormat(format, arg0, arg1, arg2);
    }

    /// <summary>Whether the first date is earlier than the second.</summary>
    internal sealed class Probe114
    {
        internal static bool Invoke(DateTime first, DateTime second) => first < second;
    }

    /// <summary>Sets the password of an authentication request.</summary>
    internal sealed class AuthenticationRequestPasswordSetter
    {
        internal static void Invoke(AuthenticationRequest request, string password) => request.Password = password;
    }

    /// <summary>Awaiter of a task.</summary>
    internal sealed class TaskAwaiterProvider
    {
        internal static TaskAwaiter<T> Invoke<T>(Task<T> task) => task.GetAwaiter();
        internal static TaskAwaiter<T> Call<T>(Task<T> task) => task.GetAwaiter();
    }

    /// <summary>Builds the Procore settings of a connection.</summary>
    internal sealed class ProcoreConfigFactory
    {
        internal static Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config.ProcoreConfig Call(string options, long projectOrCompanyId, string folderId, bool isSource) => Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config.ProcoreConfig.Create(options, projectOrCompanyId, folderId, isSource);
    }

    internal sealed partial class ArtifactResolver
    {
        /// <summary>Whether only submittals with a specification are loaded.</summary>
        internal sealed class WithSpecSubmittalsOnlyReader
        {
            internal static bool Run(ArtifactResolver resolver) => resolver.WithSpecSubmittalsOnly;
        }
    }
}
