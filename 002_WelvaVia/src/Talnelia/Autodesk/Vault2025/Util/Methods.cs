using System;
using System.Linq;
using System.Web;
using WelvaVia;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using File = Autodesk.Connectivity.WebServices.File;

namespace Talnelia.Autodesk.Vault2025.Util
{
    /// <summary>
    /// Common helper methods for Vault
    /// </summary>
    public static class Methods
    {
        /// <summary>
        /// Gets an initialized Vault connection
        /// </summary>
        /// <param name="server">Vault server</param>
        /// <param name="vaultName">Vault database</param>
        /// <param name="useWindowsAuth">True to use Windows Authentication</param>
        /// <param name="username">Username, if not using Windows Authentication</param>
        /// <param name="password">Password, if not using Windows Authentication</param>
        public static Connection GetVaultConnection(string server, string vaultName, bool useWindowsAuth, string username = null, string password = null)
        {
            // Null credentials become empty strings. Without Windows authentication the login is
            // requested with the Standard flag, using the given username and password.
            LogInResult logInResult = ConnectionManager.LogIn(
                server,
                vaultName,
                username ?? "",
                password ?? "",
                useWindowsAuth ? AuthenticationFlags.WindowsAuthentication : AuthenticationFlags.Standard);

            if (!logInResult.Success)
            {
                // Each failure becomes a "key: message" line under a header line, all joined into
                // one exception message.
                var errorMessage = logInResult.ErrorMessages
                    .Select(x => $"{x.Key.ToString()}: {x.Value}")
                    .ToList();
                errorMessage.Insert(0, $"Vault Login Error(s) --");
                throw new Exception(string.Join(Environment.NewLine, errorMessage));
            }

            return logInResult.Connection;
        }

        /// <summary>
        /// Attempts to connect to Vault using the given credentials
        /// </summary>
        /// <param name="server">Vault server</param>
        /// <param name="vaultName">Vault database</param>
        /// <param name="useWindowsAuth">True to use Windows Authentication</param>
        /// <param name="username">Username, if not using Windows Authentication</param>
        /// <param name="password">Password, if not using Windows Authentication</param>
        /// <param name="showResultDialog">True to show a Notice/Error dialog y/n</param>
        public static bool TestVaultConnection(string server, string vaultName, bool useWindowsAuth, string username = null, string password = null, bool showResultDialog = true)
        {
            // Any login failure is reported as false, never thrown. The dialog is shown only on
            // request.
            try
            {
                var connection = GetVaultConnection(server, vaultName, useWindowsAuth, username, password);
                if (showResultDialog)
                {
                    Dialogs.Notice($"Successfully connected to {connection.Vault}", "Notice");
                }
                return true;
            }
            catch (Exception ex)
            {
                if (showResultDialog)
                {
                    Dialogs.Error(ex.Message, "Error");
                }
                return false;
            }
        }

        /// <summary>
        /// Get a WebServiceManager object from the event sender object.
        /// </summary>
        public static WebServiceManager GetWebServiceManagerFromEventSender(object sender)
        {
            try
            {
                // Any sender type exposing a WebServiceManager property works. A missing property
                // fails at run time and is rethrown as a TypeLoadException.
                return ((dynamic)sender).WebServiceManager;
            }
            catch
            {
                throw new TypeLoadException("Unknown 'sender' type for WebServiceManager.");
            }
        }

        /// <summary>
        /// Return .NET type for PropDef instance's DataType
        /// </summary>
        public static Type GetPropertyType(PropDef property)
        {
            // Data types not listed here fall back to string.
            switch (property.Typ)
            {
                case DataType.Bool:
                    return typeof(bool);
                case DataType.DateTime:
                    return typeof(DateTime);
                case DataType.Numeric:
                    return typeof(decimal);
                case DataType.String:
                default:
                    return typeof(string);
            }
        }

        /// <summary>
        /// Get the typed value of a PropInst object
        /// </summary>
        /// <typeparam name="T">string, bool, DateTime, decimal, etc.</typeparam>
        /// <param name="propertyInstance">PropInst object</param>
        public static T GetPropertyValue<T>(PropInst propertyInstance)
        {
            // Null yields "" for string, so callers can skip null checks. Other types get their
            // default, such as false, DateTime.MinValue or 0.
            if (propertyInstance == null || propertyInstance.Val == null)
            {
                if (typeof(T) == typeof(string)) return (T)Convert.ChangeType("", typeof(T));
                return default;
            }

            // This is an unboxing cast, so T must match the stored runtime type exactly. Otherwise
            // it throws InvalidCastException.
            return (T)propertyInstance.Val;
        }

        public static bool IsReleasedVersion(File file)
        {
            // A null file or a null lifecycle falls back to a new FileLfCyc, whose Consume
            // defaults to false, so the file counts as not released.
            return (file?.FileLfCyc ?? new FileLfCyc()).Consume;
        }

        public static DateTime NormalizeDate(DateTime dateValue)
        {
            // The value is converted to Eastern time. An Unspecified Kind is treated as local
            // time.
            var date = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(dateValue, "Eastern Standard Time");
            date = date.Date;
            // Pinning the value to noon keeps the calendar day intact when it is later shifted by
            // a few hours across time zones. For example, 2:00 Eastern becomes 12:00 on the same
            // day.
            return date.AddHours(12);
        }
    }
}
