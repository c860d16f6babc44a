
/*
 * Defines a flag set of platforms and connection kinds, two option enums, and extension methods
 * for integrations and their connections. The two name methods turn a Requirements value into text
 * and fall back to the enum name. GetConnection and GetIntegrationConnection pick one connection
 * from a list by runtime type, id and an optional predicate. SetForge2LegImpersonation points a
 * two-legged document client at a user, either by id or by looking up an email address in one hub
 * or in each listed hub in turn.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace Talnelia._360Sync.Platform.Extension
{
    public static class IntegrationExtensions
    {
        /// <summary>
        /// Each platform or mark owns one bit of a ulong, so values combine with |; for example,
        /// Bim360Field | Vault is 1 | 32 = 33. Windows is 0, the empty set, and has no bit of its
        /// own.
        /// </summary>
        [Flags]
        public enum Requirements : ulong
        {
            Windows = 0L,
            Bim360Field = 1L << 0,
            Bim360Glue = 1L << 1,
            Bim360HQ = 1L << 2,
            Bim360TeamDocs = 1L << 3,
            SharePoint = 1L << 4,
            Vault = 1L << 5,
            Procore = 1L << 6,
            Viewpoint = 1L << 7,
            Seldedex = 1L << 8,
            Bluebeam = 1L << 9,
            CitrixSharefile = 1L << 10,
            NewForma = 1L << 11,
            Plangrid = 1L << 12,
            Egnyte = 1L << 13,
            Trimble = 1L << 14,
            AzureBlob = 1L << 15,
			AmazonS3Bucket = 1L << 16,
			// Not platforms: marks of connections whose sign-in runs in a web page.
			Requires360WebUI = 1L << 17,
			RequiresWebUI = 1L << 18,
			// Kinds of connection an issue-management mapping joins: an issue tracker and a file
			// store.
			ISSUE_MANAGEMENT = 1L << 19,
			FILE_STORAGE = 1L << 20
		}

		/// <summary>
		/// Windows, Vault, Viewpoint, Seldedex and combined values fall back to the enum name. For
		/// example, Bim360Field | Vault gives "Bim360Field, Vault". Bim360TeamDocs shows a label
		/// unlike its member name.
		/// </summary>
		public static string RequirementDisplayString(this Requirements requirement) => requirement switch
		{
			Requirements.Bim360Field => "BIM 360 Field",
			Requirements.Bim360Glue => "BIM 360 Glue",
			Requirements.Bim360HQ => "BIM 360 HQ",
			Requirements.Bim360TeamDocs => "Autodesk Forma",
			Requirements.Bluebeam => "Bluebeam Studio Projects",
			Requirements.CitrixSharefile => "Citrix Sharefile",
			Requirements.Procore => "Procore",
			Requirements.SharePoint => "SharePoint",
			Requirements.NewForma => "Newforma",
			Requirements.Plangrid => "Plangrid",
			Requirements.Egnyte => "Egnyte",
            Requirements.Trimble => "Trimble",
            Requirements.AzureBlob => "AzureBlob",
            Requirements.AmazonS3Bucket => "AmazonS3Bucket",
            _ => requirement.ToString()
		};

		/// <summary>
		/// Every listed case returns the member's own name, which is the same text that ToString in
		/// the default arm gives. AzureBlob, AmazonS3Bucket and the marks reach the default arm,
		/// and Bim360Field | Vault comes out as "Bim360Field, Vault".
		/// </summary>
		public static string GetSourceNameForMapping(this Requirements requirement) => requirement switch
		{
			Requirements.Windows => "Windows",
			Requirements.Bim360Field => "Bim360Field",
			Requirements.Bim360Glue => "Bim360Glue",
			Requirements.Bim360HQ => "Bim360HQ",
			Requirements.Bim360TeamDocs => "Bim360TeamDocs",
			Requirements.Bluebeam => "Bluebeam",
			Requirements.CitrixSharefile => "CitrixSharefile",
			Requirements.Procore => "Procore",
			Requirements.SharePoint => "SharePoint",
			Requirements.Vault => "Vault",
			Requirements.Viewpoint => "Viewpoint",
			Requirements.Seldedex => "Seldedex",
			Requirements.NewForma => "NewForma",
			Requirements.Plangrid => "Plangrid",
			Requirements.Egnyte => "Egnyte",
			Requirements.Trimble => "Trimble",
			_ => requirement.ToString()
		};


		public enum SecondaryFilesSettings
        {
            DoNotOrganize = 0,
            GroupTogether = 1,
            UploadToSecondaryFilesFolder = 2

        }

        /// <summary>
        /// Members have no explicit values, so Seldedex is 0 and each later member is one more.
        /// Inserting or reordering members renumbers those after it. These numbers are unrelated to
        /// the Requirements bits.
        /// </summary>
        public enum Connections
        {
            Seldedex,
            Bim360,
            Bluebeam,
            CitrixSharefile,
            Procore,
            SharePoint,
            Vault,
            Viewpoint,
            NewForma,
            Plangrid,
            Egnyte,
            Trimble

        }

        /// <summary>
        /// Each case returns the member's name. The default arm covers any other value, such as an
        /// out-of-range number cast to Connections, which prints as its digits.
        /// </summary>
        public static string DisplayConnectionName(this Connections connection)
        {
            switch (connection)
            {
                case Connections.Seldedex:
                    return "Seldedex";
                case Connections.Bim360:
                    return "Bim360";
                case Connections.Bluebeam:
                    return "Bluebeam";
                case Connections.CitrixSharefile:
                    return "CitrixSharefile";
                case Connections.Procore:
                    return "Procore";
                case Connections.SharePoint:
                    return "SharePoint";
                case Connections.Vault:
                    return "Vault";
                case Connections.Viewpoint:
                    return "Viewpoint";
                case Connections.NewForma:
                    return "NewForma";
                case Connections.Plangrid:
                    return "Plangrid";
                case Connections.Egnyte:
                    return "Egnyte";
                case Connections.Trimble:
                    return "Trimble";
                default:
                    return connection.ToString();
            }
        }

        public static string GetFileName(this IIntegration integration)
        {
            // Path.GetFileName keeps the text after the last directory separator, so a path ending
            // in a separator gives an empty string.
            return Path.GetFileName(integration.FullPath);
        }
        internal static byte[] IconBytes(this IIntegration integration)
        {
            // An integration with no icon yields null rather than an empty array.
            if (integration.Icon == null) return null;

            using (var map = new MemoryStream())
            {
                // The icon is converted to a bitmap and written as BMP into the stream, and its
                // bytes are copied out before the using block disposes it.
                integration.Icon.ToBitmap().Save(map, ImageFormat.Bmp);
                return map.ToArray();
            }
        }

        /// <summary>Returns a dynamic connection provider object cast to a type [T].</summary>
        public static T GetConnection<T>(this IEnumerable<IIntegrationConnection> connections, string connectionId, System.Predicate<T> connectionConditions = null)
        {
            // The cast is to the exact type that the lookup already matched on.
            return (T)GetIntegrationConnection<T>(connections, connectionId, connectionConditions)?.Connection;
        }

        /// <summary>Returns an integration connection container.</summary>
        public static IIntegrationConnection GetIntegrationConnection<T>(this IEnumerable<IIntegrationConnection> connections, string connectionId, System.Predicate<T> connectionConditions = null)
        {
            // The placeholder from DefaultIfEmpty has a null Connection, so the next filter drops
            // it, and an empty list ends in null just as a list with no match does. The type test
            // is exact, so an object of a subclass of T is not matched. The predicate runs only on
            // items that passed the type and id tests. The first match in list order is returned.
            return connections
                // Prevent connections enumerable from returning a null reference
                .DefaultIfEmpty(new IntegrationConnection(null, string.Empty, null))
                // Filter out null result (caused by DefaultIfEmpty operator)
                .Where(x => x?.Connection != null)
                // Filter by providerType
                .Where(x => x.Connection.GetType() == typeof(T))
                // Filter by connectionId
                .Where(x => x.ConnectionId == connectionId)
                // Filter by connectionConditions
                .Where(x => connectionConditions == null || connectionConditions((T)x.Connection))
                // Next item wins
                .FirstOrDefault();
        }

        public static bool SetForge2LegImpersonation(this App.DocumentClient3 connection, string userId, string hubId)
        {
            // Comparing with default is a null check here. Each of these cases returns false
            // without touching ProjectRootPath.
            if (connection == default || connection.AuthType != Talnelia.Bim360.Forge.Dto.Credentials.AuthenticationType.TwoLegged || string.IsNullOrEmpty(userId))
                return false;

            // No email syntax, assume we can set impersonation 
            if (!userId.Contains("@"))
            {
                connection.ProjectRootPath = userId;
                return true;
            }

            // Find user profile by email
            bool findEmailInHub(string searchHubId)
            {
                // Any exception from the lookup leaves user null, so a hub that fails counts as
                // not finding the address.
                App.HubUserInfo user = default;
                try { user = connection.GetFolder(searchHubId, userId); }
                catch (Exception) { }
                if (user != null)
                {
                    connection.ProjectRootPath = user.Uid;
                    return true;
                }
                return false;
            };

            // If hubId is specified, use it instead of looping through unwanted hubs
            if (!string.IsNullOrEmpty(hubId))
                return findEmailInHub(hubId);

            // Otherwise loop through hubs
            foreach (var hub in connection.ListProjects())
            {
                // Hubs are tried in the order ListProjects returns them, stopping at the first
                // that finds the address.
                if (findEmailInHub(hub.Id))
                    return true;
            }

            // False when no hub finds the address, including when the hub list is empty;
            // ProjectRootPath is then left unchanged.
            return false;
        }
    }
}
