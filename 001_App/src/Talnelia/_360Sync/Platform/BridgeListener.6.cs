/*
 * Holds request handlers for the listener: a support mail, creating an archive, forwarding a team
 * automail, listing tools, verifying connectors and listing unsupported file extensions. It also
 * holds two small adapters that share one interface taking a JSON string, plus plain input and
 * result classes. JsonRequestHandler turns the JSON into the request type with Json.NET before
 * calling its delegate, while ParameterlessHandler ignores the string. The mail and archive
 * handlers read the default recipient from the email options of the shared applicationSettings
 * field. VerifyConnectors reassigns that field, so handlers that run after it read the reloaded
 * settings.
 */
using App;
using Talnelia._360Sync.WindowsSync.Extension;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Talnelia._360Sync.Platform
{

	public partial class BridgeListener
	{
		/// <summary>
		/// Sends a mail whose subject and body are read from the request, to the default address in
		/// the settings. A failed send is caught and turned into a result rather than thrown. The
		/// boolean comes from one feature flag value on success and another on failure, not from
		/// the send itself.
		/// </summary>
		private object CheckSupportTeamAccess(SupportTeam request)
		{
			try
			{
				SyncService.SendMail(SupportTeamSubjectReader.Invoke(request), SupportMessageReader.Invoke(request), EmailOptionSettingsDefaultEmailToReader.Invoke(ApplicationSettingsEmailOptionsReader.Invoke(applicationSettings)));
				return new SuccessResult<bool>(FeatureFlags.GetValue(20592) != 0);
			}
			catch
			{
				return new SuccessResult<bool>(FeatureFlags.GetValue(20596) != 0);
			}
		}

		/// <summary>
		/// Follows the same pattern as CheckSupportTeamAccess. The archive is created from fileName
		/// with the default email address, and each outcome maps to its own feature flag value.
		/// </summary>
		private object CheckConnectionName(string fileName)
		{
			try
			{
				SyncService.CreateArchive(fileName, EmailOptionSettingsDefaultEmailToReader.Invoke(ApplicationSettingsEmailOptionsReader.Invoke(applicationSettings)));
				return new SuccessResult<bool>(FeatureFlags.GetValue(20600) != 0);
			}
			catch
			{
				return new SuccessResult<bool>(FeatureFlags.GetValue(20604) != 0);
			}
		}

		/// <summary>
		/// Passes the request through unchanged and returns whatever SyncService gives back.
		/// </summary>
		private object ForwardAutomailTeam(AutomailTeam request)
		{
			return SyncService.SendTeamAutomail(request);
		}

		/// <summary>
		/// Chooses between a one-entry list and a five-entry list, depending on the value of the
		/// first app-settings pair. The single entry uses the same string-table id as the third
		/// entry of the full list.
		/// </summary>
		private List<object> GetDefaultToolList(object taskEnumeration)
		{
			// FirstOrDefault means that with no pairs this is the element type's default value,
			// not an exception, and that default is what the flag check receives.
			var currentTaskTrigger = AppSettingsPairsReader.Run().FirstOrDefault();
			if (FlagChecker.Run(KeyValuePairValueReader.Run(ref currentTaskTrigger), StringTable2.Get(20811)))
			{
				List<object> tools = ObjectListFactory.Run();
				ListAdder.Invoke(tools, new NameEntry<string>(StringTable2.Get(18930)));
				return tools;
			}

			List<object> allTools = ObjectListFactory.Run();
			ListAdder.Invoke(allTools, new NameEntry<string>(StringTable2.Get(18913)));
			ListAdder.Invoke(allTools, new NameEntry<string>(StringTable2.Get(18955)));
			ListAdder.Invoke(allTools, new NameEntry<string>(StringTable2.Get(18930)));
			ListAdder.Invoke(allTools, new NameEntry<string>(StringTable2.Get(105808)));
			ListAdder.Invoke(allTools, new NameEntry<string>(StringTable2.Get(18986)));
			return allTools;
		}

		private List<object> VerifyConnectors(ConnectorsToVerify request)
		{
			// Reloads the settings into the shared field before verifying, so Verify works on the
			// stored settings rather than an older copy. Handlers called afterwards also use this
			// copy.
			applicationSettings = ApplicationSettings.Load();
			return Connector.Verify(request, applicationSettings, logger);
		}

		private List<string> GetConnectorFileTypes(ConnectorFileExtensions request)
		{
			// Reads the connector from the request and returns the file extensions it reports as
			// unsupported.
			return Connector.GetUnsupportedFileExtensions(ConnectorFileExtensionsConnectorReader.Invoke(request), logger);
		}


		/// <summary>
		/// Adapts a typed handler to the string-based interface. A JSON literal null reaches the
		/// handler as default(TRequest), and malformed JSON throws from Json.NET without being
		/// caught here.
		/// </summary>
		private sealed class JsonRequestHandler<TRequest> : BridgeConnection
		{
			private Func<TRequest, object> handler;

			public JsonRequestHandler(Func<TRequest, object> handler)
			{
				this.handler = handler;
			}

			public object Handle(string json)
			{
				return handler(JsonConvert.DeserializeObject<TRequest>(json));
			}
		}

		/// <summary>
		/// The json argument is ignored. The delegate runs through DelegateRunner, and its result
		/// is returned.
		/// </summary>
		private sealed class ParameterlessHandler : BridgeConnection
		{
			private Func<object> handler;

			public ParameterlessHandler(Func<object> handler)
			{
				this.handler = handler;
			}

			public object Handle(string json)
			{
				return DelegateRunner.Invoke(handler);
			}
		}

		/// <summary>
		/// Lets both adapters be called the same way with the raw JSON string, whether or not the
		/// handler behind them takes a request.
		/// </summary>
		private interface BridgeConnection
		{
			object Handle(string json);
		}
	}

	/// <summary>
	/// ProjectIds and SelectedTools are each held as a single string, not as lists.
	/// </summary>
	public class VerifyProjectToolsAccessInput
	{
		private string projectIds;
		private string sourceConnectorId;
		private string companyId;
		private string selectedTools;

		public VerifyProjectToolsAccessInput()
		{
		}

		public string ProjectIds
		{
			get
			{
				return projectIds;
			}
			set
			{
				projectIds = value;
			}
		}

		public string SourceConnectorId
		{
			get
			{
				return sourceConnectorId;
			}
			set
			{
				sourceConnectorId = value;
			}
		}

		public string CompanyId
		{
			get
			{
				return companyId;
			}
			set
			{
				companyId = value;
			}
		}

		public string SelectedTools
		{
			get
			{
				return selectedTools;
			}
			set
			{
				selectedTools = value;
			}
		}
	}

	/// <summary>
	/// Carries source and destination connector ids, the company, the project names as one string,
	/// a template id and a naming-convention switch.
	/// </summary>
	public class MultipleProjectsInput
    {
		private string sourceConnectorId;
		private string destinationConnectorId;
		private string companyId;
		private string projectNames;
		private string templateId;
		private bool useLongCommonNamingConvention;

		public MultipleProjectsInput()
		{
		}

		public string SourceConnectorId
		{
			get
			{
				return sourceConnectorId;
			}
			set
			{
				sourceConnectorId = value;
			}
		}

		public string DestinationConnectorId
		{
			get
			{
				return destinationConnectorId;
			}
			set
			{
				destinationConnectorId = value;
			}
		}

		public string CompanyId
		{
			get
			{
				return companyId;
			}
			set
			{
				companyId = value;
			}
		}

		public string ProjectNames
		{
			get
			{
				return projectNames;
			}
			set
			{
				projectNames = value;
			}
		}

		public string TemplateId
		{
			get
			{
				return templateId;
			}
			set
			{
				templateId = value;
			}
		}

		public bool UseLongCommonNamingConvention
		{
			get
			{
				return useLongCommonNamingConvention;
			}
			set
			{
				useLongCommonNamingConvention = value;
			}
		}
	}

	/// <summary>
	/// The lists start empty rather than null, so a result with no projects serializes as
	/// empty arrays.
	/// </summary>
	public class CreateMultipleProjectsResult
    {
		private List<string> succeeded = new List<string>();
		private List<FailedProjectInfo> failed = new List<FailedProjectInfo>();
		private List<object> projects = new List<object>();

		public CreateMultipleProjectsResult()
		{
		}

		public List<string> Succeeded
		{
			get
			{
				return succeeded;
			}
			set
			{
				succeeded = value;
			}
		}

		public List<FailedProjectInfo> Failed
		{
			get
			{
				return failed;
			}
			set
			{
				failed = value;
			}
		}

		public List<object> Projects
		{
			get
			{
				return projects;
			}
			set
			{
				projects = value;
			}
		}
	}

	/// <summary>
	/// Pairs a project name with its error text, and fills the Failed list of
	/// CreateMultipleProjectsResult.
	/// </summary>
	public class FailedProjectInfo
    {
		private string name;
		private string error;

		public FailedProjectInfo()
		{
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public string Error
		{
			get
			{
				return error;
			}
			set
			{
				error = value;
			}
		}
	}

	/// <summary>
	/// Carries connection settings with a team switch and a hub id.
	/// </summary>
	public class GetAccProjectTemplatesInput
    {
		private Bim360ConnectionSettings settings;
		private bool isTeam;
		private string hubId;

		public GetAccProjectTemplatesInput()
		{
		}

		public Bim360ConnectionSettings Settings
		{
			get
			{
				return settings;
			}
			set
			{
				settings = value;
			}
		}

		public bool IsTeam
		{
			get
			{
				return isTeam;
			}
			set
			{
				isTeam = value;
			}
		}

		public string HubId
		{
			get
			{
				return hubId;
			}
			set
			{
				hubId = value;
			}
		}
	}

	/// <summary>
	/// Carries Procore connection settings and the company id whose templates are wanted.
	/// </summary>
	public class GetProcoreProjectTemplatesInput
    {
		private ProcoreConnectionSettings settings;
		private string companyId;

		public GetProcoreProjectTemplatesInput()
		{
		}

		public ProcoreConnectionSettings Settings
		{
			get
			{
				return settings;
			}
			set
			{
				settings = value;
			}
		}

		public string CompanyId
		{
			get
			{
				return companyId;
			}
			set
			{
				companyId = value;
			}
		}
	}

	/// <summary>
	/// Reports the outcome of upserting a connection. The With methods return the same instance, so
	/// calls chain, for example Failed().WithError(code).WithExtraInformation(key, value).
	/// </summary>
	public class UpsertConnectionResult
    {
		private bool success;
		private string doNotAttemptReason;
		private bool isContactSupportTeam;

		public UpsertConnectionResult()
		{
		}

		public bool Success
		{
			get
			{
				return success;
			}
			set
			{
				success = value;
			}
		}

		public string DoNotAttemptReason
		{
			get
			{
				return doNotAttemptReason;
			}
			set
			{
				doNotAttemptReason = value;
			}
		}

		public bool IsContactSupportTeam
		{
			get
			{
				return isContactSupportTeam;
			}
			set
			{
				isContactSupportTeam = value;
			}
		}

		/// <summary>
		/// Details the UI reads beside the outcome, such as whether the user's credentials were
		/// refused.
		/// </summary>
		public Dictionary<string, object> ExtraInformation { get; } = new Dictionary<string, object>();

		/// <summary>
		/// Set when the service refused the user's token (HTTP 401), so the user signs in again.
		/// </summary>
		public bool Reauthenticate { get; set; }

		/// <summary>
		/// Returns a fresh instance with default fields: Success false, no reason, not a support
		/// case, and an empty ExtraInformation.
		/// </summary>
		public static UpsertConnectionResult Failed() => new UpsertConnectionResult();

		public UpsertConnectionResult WithExtraInformation(string key, object value)
		{
			// Uses indexer assignment, so writing an existing key again overwrites its value
			// instead of throwing.
			ExtraInformation[key] = value;
			return this;
		}

		public UpsertConnectionResult WithError(ConnectionResult.Enums.ErrorCodes error)
		{
			// Stores the enum member's name as text, for example a member named Timeout becomes
			// "Timeout". A value with no defined member is stored as its number in text.
			DoNotAttemptReason = error.ToString();
			return this;
		}

		/// <summary>
		/// A result counts as true when the connection succeeded.
		/// </summary>
		public static implicit operator bool(UpsertConnectionResult result) => result.Success;
	}
}
