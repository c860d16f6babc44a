using Talnelia._360Sync.Controls;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Xml.Serialization;

namespace Talnelia._360Sync.Platform
{
	/// <summary>
	/// Account details read from JSON; each JsonProperty name must match the incoming key exactly,
	/// so renaming a property needs no change here but changing the attribute does.
	/// </summary>
	public class UserDetails
	{
		[JsonProperty("username")]
		public string Username { get; set; }
		[JsonProperty("password")]
		public string Password { get; set;}
        [JsonProperty("licenseState")]
        public string LicenseState { get; set; }
        [JsonProperty("isValid")]
        public bool IsValid { get; set; }
        [JsonProperty("errorType")]
        public string ErrorType { get; set; }
        [JsonProperty("keychainVersion")]
        public string KeychainVersion { get; set; }
        [JsonProperty("serverAddress")]
        public string ServerAddress { get; set; }

        /// <summary>
        /// Parameterless constructor so Json.NET can create the object before filling its
        /// properties; all strings stay null when a key is absent.
        /// </summary>
        public UserDetails()
        {
        }
    }

	/// <summary>
	/// This class holds the configuration settings a connection BIM 360
	/// </summary>
	public class Bim360ConnectionSettings : IConnectionSettings
	{
		#region Fields and Properties

		public string ConnectionId { get; set; }

		[JsonIgnore]
		public string PackageName => ConnectionId;

		//Whether the hub account may be left unset for this connection
		public bool AccountIsOptional { get; set; }

		//Folder chosen as the connection's root ("Select Folder" until one is chosen)
		public string RootFolder { get; set; }

		public string DisplayName { get; set; }

		public string UserName { get; set; }

		public string Password { get; set; }

        public int Timeout { get; set; }

		//Glue team id needed for the glue API connection
		public string GlueCompanyId { get; set; }

		//Glue server location, initially taken from the web.lookup.xml file, but then 
		// changed according to the version of Glue being used in our setting dialog
		public string GlueServer { get; set; }

		//Field server location, initially taken from the web.lookup.xml file.
		public string FieldServer { get; set; }

		//Forge servers location
		public string ForgeServer { get; set; } 

		//HQ connection credentials
		public string ForgeHQClientId { get; set; }
		public string ForgeHQClientSecret { get; set; }

        //Whether to upload log to our S3 server or not
        public bool ShouldUploadFileInfoLog { get; set; }

		//Additional scpoes in case in the future we want to add more scpoes and not only the ones that the team has been added to
		public string AdditionalScopes { get; set; }

        //Data connectors that should not run with the current connection
        public System.Nullable<bool> DisableField { get; set; }
        public System.Nullable<bool> DisableGlue { get; set; }
        public System.Nullable<bool> DisableHQ { get; set; }
        public System.Nullable<bool> DisableTeamDocs { get; set; }

        /// <summary>
        /// Null means the connection has not been checked yet, which is distinct from false
        /// (checked and failed).
        /// </summary>
        public System.Nullable<bool> IsConnectionValid { get; set; }

        public bool IsProduction { get; set; }

        public Bim360ConnectionSettings()
		{
			ConnectionId = "";
			DisplayName = "";
			Timeout = BimConstants.DefaultWSTimeout;
			// The stored value is the enum member's name, not its number, so renaming an
			// ApiServerLocation member breaks settings saved with the old name.
			GlueServer = ((Talnelia.Bim360.Glue.Enumerations.ApiServerLocation)BimConstants.DefaultBimGlueLocation).ToString();
			FieldServer = ((App.BimFieldClient.ApiServerLocation)BimConstants.DefaultBimFieldLocation).ToString();
			ForgeServer = ((Talnelia.Bim360.Forge.ServerLocation)BimConstants.DefaultForgeLocation).ToString();
			ForgeHQClientId = "";
			ForgeHQClientSecret = "";
			// BimConstants.DefaultUploadLogsValue is numeric; any non-zero value turns log upload
			// on by default, zero leaves it off.
			ShouldUploadFileInfoLog = BimConstants.DefaultUploadLogsValue != 0;
		}
	}//We keep this class name to retain backward-compatibility with past versions
    #endregion

    public class SharePointConnectionSettings : IConnectionSettings
    {
        #region Fields and Properties

        public string ConnectionId { get; set; }

        [JsonIgnore]
        public string PackageName => ConnectionId;

        public string DisplayName { get; set; }

        public string ServerUrl { get; set; }


        #region SPO Authentication Credentials

        public string UserName { get; set; }

        public string Password { get; set; } //Encrypted while not authenticating 

        public string WebLookupQuery { get; set; } //Last web.lookup query that was used for this connection
        #endregion

        #region SPO Authentication Credentials

        public string ClientId { get; set; }

        public string TenantId { get; set; }

        #endregion

        public string EnvironmentId { get; set; }

        public System.Nullable<bool> IsConnectionValid { get; set; } //If the Connection is valid

        public System.Nullable<bool> IgnoreCustomAssemblies { get; set; } //Whether the connection skips the site's custom assemblies

        public System.Nullable<bool> EnableConnectionTests { get; set; } //Whether a new connection is tested

        public string testVersionLanguages { get; set; } //Language of sites created through this connection

        public string SiteRegions { get; set; } //Cloud of the tenant sites are created in

        public SharePointConnectionSettings()
        {
            ConnectionId = "";
            DisplayName = "";
            ClientId = "";
            // New connections start from the standard lookup query; the value is overwritten with
            // whichever query was used last.
            WebLookupQuery = BimConstants.ProSeriesSPLookupQuery;
        }
    }//We keep this class name to retain backward-compatibility with past versions
    #endregion


    /// <summary>
    /// Marked serializable, unlike the other settings classes, so changing member names or types
    /// can affect stored data.
    /// </summary>
    [System.Serializable]
    public class VaultConnectionSettings : IConnectionSettings
    {

        public enum VaultVersion
        {
            Vault2023 = 2023,
            Vault2024 = 2024,
            Vault2025 = 2025
        }
        /// <summary>
        /// Defaults to Vault2023 when no version is set; the enum values equal the release years,
        /// so casting to int yields the year.
        /// </summary>
        public VaultVersion Version { get; set; } = VaultVersion.Vault2023;
        #region Fields and Properties

        public string ConnectionId { get; set; }

        [JsonIgnore]
        public string PackageName => ConnectionId;

        public string DisplayName { get; set; }

        public string Server { get; set; }

        public string VaultName { get; set; }

        /// <summary>The key a runner keeps this vault's connection under: the vault name.</summary>
        [JsonIgnore]
        public string DomainRunnerKey => VaultName;

        #region Autodesk Vault Credentials
        public string UserName { get; set; }

        public string Password { get; set; }
        #endregion

        public bool UseWindowsAuthentication { get; set; }

        public System.Nullable<bool> IsConnectionValid { get; set; }

        /// <summary>
        /// Credentials start as empty strings rather than null, so an unsaved connection never
        /// carries null user details.
        /// </summary>
        public VaultConnectionSettings()
        {
            ConnectionId = "";
            DisplayName = "";
            UserName = "";
            Password = "";
        }
    }
    #endregion

    public class ViewpointConnectionSettings : IConnectionSettings
    {
        #region Fields and Properties

        public string ConnectionId { get; set; }

        [JsonIgnore]
        public string PackageName => ConnectionId;

        public string DisplayName { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public Guid EnterpriseId { get; set; }

        public string AppId { get; set; }

        public string ServerLocation { get; set; }

        public System.Nullable<bool> IsConnectionValid { get; set; }

        // Sent by the settings page: whether the password was refused as expired, and whether the
        // page lists projects only (1) rather than sites.
        public bool IsPasswordExpired { get; set; }

        public int ProjectsOnly { get; set; }

        public ViewpointConnectionSettings()
        {
            ConnectionId = "";
            DisplayName = "";
            // Guid.Empty marks that no enterprise has been chosen yet for this connection.
            EnterpriseId = Guid.Empty;
            AppId = "";
            // Stored as the enum member's name, so the saved text must still match a
            // ServerLocation member when it is read back.
            ServerLocation = ((App.ViewpointClient.ServerLocation)BimConstants.DefaultViewpointLocation).ToString();
        }
    }
    #endregion

    public class ProcoreConnectionSettings : IConnectionSettings
    {
        #region Fields and Properties

        public string ConnectionId { get; set; }

        [JsonIgnore]
        public string PackageName => ConnectionId;

        public string DisplayName { get; set; }

        public string ClientId { get; set; }

        public string ClientSecret { get; set; }

        public string CallbackUrl { get; set; }

        public string Email { get; set; }

        public bool UseCustomApplicationCredentials { get; set; }

        public enum ProcoreEnvironment
        {
            Production,
            Sandbox,
        }

        /// <summary>
        /// Left unset, this is Production, the first enum member, so reordering the members changes
        /// the default for new and saved connections.
        /// </summary>
        public ProcoreEnvironment Environment { get; set; }

        public System.Nullable<bool> IsConnectionValid { get; set; }
        #endregion

        public ProcoreConnectionSettings()
        {
            ConnectionId = "";
            DisplayName = "";
            ClientId = "";
            ClientSecret = "";
            CallbackUrl = "";
            Email = "";
            UseCustomApplicationCredentials = false;
        }
    }
}
