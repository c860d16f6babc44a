/*
 * Holds settings and helper types for a sync service. A path helper turns a mapped network drive
 * path into its UNC form using DriveInfo and a WMI Win32_LogicalDisk lookup. Email settings start
 * from stored user defaults and send templated mail by posting a JSON request to an HTTP API. A
 * schedule data holder and log-deletion settings carry values with no behaviour of their own.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Policies;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.IO;
using System.Net.Mail;
using HtmlAgilityPack;
using System.Net.Http;
using System.Text;
using Microsoft.Win32.TaskScheduler;
using App;
using WelvaVia.Json;

namespace Talnelia._360Sync.Platform
{
    /// <summary>
    /// Plain data holder for a scheduled task's settings and status; times are kept as strings, not
    /// parsed.
    /// </summary>
    public class SyncTaskScheduleInfo
    {
        public string StartTime { get; set; }
        public int? RepeatMinutes { get; set; }
        public int? RepeatDurationMinutes { get; set; }
        public bool RunAsUser { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string NextRunTime { get; set; }
        public string LastRunStatus { get; set; }
        public string ExpiryTime { get; set; }
        public bool IsTaskExpiringSoon { get; set; }
        public bool IsExpired { get; set; }
        public bool Enabled { get; set; }
    }

    public class UNCPaths
    {

        /// <summary>
        /// Checks to see if a network drive path is pointing to a local directory, returns unmapped path if so.
        /// <para>returns normal path if not</para>
        /// </summary>
        /// <param name="path">Path to check (i.e Z:\Directory\File.txt)</param>
        /// <returns></returns> 
        public static object TryForceUNCPathIfNetworkDrive(string path)
        {
            // A path that already starts with two backslashes is taken to be UNC and returned
            // unchanged.
            if (path.StartsWith(@"\\"))
            {
                return path;
            }

            // GetFullPath resolves a relative path first, so the root found is that of the
            // absolute path, for example "Z:\".
            DriveInfo driveInfo = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(path)));
            if (driveInfo.DriveType == DriveType.Network)
            {
                // Trimming the trailing backslash turns "Z:\" into "Z:", the form the WMI key
                // expects, and gets past the backslash check in GetUNCPath.
                string pathRoot = driveInfo.RootDirectory.FullName.TrimEnd(new[] { '\\' });
                string fixedPathRoot = GetUNCPath(pathRoot);
                // Every occurrence of the drive root in the string is replaced; for example
                // "Z:\Dir\File.txt" with "Z:" mapped to "\\server\share" becomes
                // "\\server\share\Dir\File.txt".
                path = path.Replace(pathRoot, fixedPathRoot);
            }
            return path;
        }

        private static string GetUNCPath(string path)
        {
            // Input containing a backslash is returned as is, so only a bare drive name such as
            // "Z:" reaches the WMI lookup.
            if (path.Contains(@"\"))
            {
                return path;
            }

            ManagementObject mo = new ManagementObject();
            // Binds to the Win32_LogicalDisk instance whose key is the drive name, for example
            // Win32_LogicalDisk='Z:'.
            mo.Path = new ManagementPath(@"Win32_LogicalDisk='" + path + "'");

            // DriveType 4 = Network Drive
            if (Convert.ToUInt32(mo["DriveType"]) == 4)
            {
                // For a network drive, WMI's ProviderName holds the share's UNC path.
                return Convert.ToString(mo["ProviderName"]);
            }

            return path;
        }
    }

    public class EmailSettings : IEmailSettings
    {

        /// <summary>
        /// Copies the stored user defaults into the flags; MessageFromEmail is not set here.
        /// </summary>
        internal EmailSettings()
        {
            SendOnSuccess = EmailUserSettings.Default.SendEmailOnSuccess;
            SendOnError = EmailUserSettings.Default.SendEmailOnError;
            SendDailySummary = EmailUserSettings.Default.SendDailySummaryEmail;
            IncludeLogs = EmailUserSettings.Default.IncludeLogsInEmail;
        }

        public bool SendOnSuccess { get; set; }
        public bool SendOnError { get; set; }
        public bool SendDailySummary { get; set; }
        public bool IncludeLogs { get; set; }
        public MailAddress MessageFromEmail { get; set; }

        /// <summary>
        /// Builds one TO recipient plus any CC recipients, wraps them with the template code and
        /// parameters, and posts the request synchronously.
        /// </summary>
        public bool SendEmail(string toEmail, string subject, string templateCode, List<SendEmailByAPIRequest.Parameter> parameters, string ccEmails = null)
        {

            List<SendEmailByAPIRequest.Recipient> recipients = new List<SendEmailByAPIRequest.Recipient>();
            recipients.Add(new SendEmailByAPIRequest.Recipient()
            {
                TypeCode = "TO",
                RecipientIdentifier = toEmail
            });

            if (!string.IsNullOrWhiteSpace(ccEmails))
            {
                // Split the temp list to a list of emails
                recipients.AddRange(ccEmails.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(c => c.Trim()).Select(ccEmail => new SendEmailByAPIRequest.Recipient()
                {
                    TypeCode = "CC",
                    RecipientIdentifier = ccEmail
                }));
            }

            SendEmailByAPIRequest sendMailData = new SendEmailByAPIRequest
            {
                UserId = LicenseManager.UserId,
                Subject = subject,
                TemplateCode = templateCode,
                Recipients = recipients,
                Parameters = parameters
            };

            StringContent postData = new StringContent(sendMailData.ToJson(), Encoding.UTF8, "application/json");
            using (HttpClient client = new HttpClient
            {
                BaseAddress = new Uri(EmailUserSettings.Default.EmailAPIBaseUrl) // Base URL for API
            })
            {
                // Blocks the calling thread until the POST completes.
                var result = client.PostAsync("email/send-email", postData).GetAwaiter().GetResult();
                // A non-success status throws HttpRequestException, so the method returns true
                // whenever it returns normally.
                result.EnsureSuccessStatusCode();
                return result.IsSuccessStatusCode;
            }
        }


        /// <summary>
        /// Shape of the JSON body sent to the email API, serialized by ToJson.
        /// </summary>
        public class SendEmailByAPIRequest
        {
            public string UserId { get; set; }
            public string Subject { get; set; }
            public string TemplateCode { get; set; }
            public ICollection<Recipient> Recipients { get; set; }
            public ICollection<Parameter> Parameters { get; set; }

            public class Recipient
            {
                public string TypeCode { get; set; }
                public string RecipientName { get; set; }
                public string RecipientIdentifier { get; set; }
            }

            public class Parameter
            {
                public string ParameterCode { get; set; }
                public string ParameterValue { get; set; }
            }

        }




    }

    // Settings related to when logs are being saved to a file.
    public class LogFileDeletionSettings
    {
        /// <summary>
        /// DaysToKeep and Enabled come from stored user defaults, while DeleteLogsOnArchive starts
        /// as null until a caller sets it.
        /// </summary>
        public LogFileDeletionSettings()
        {
            DaysToKeep = LogFileDeletionUserSettings.Default.DaysToKeep;
            Enabled = LogFileDeletionUserSettings.Default.Enabled;
            DeleteLogsOnArchive = null;
        }

        public int DaysToKeep { get; set; }
        public bool Enabled { get; set; }
        public bool? DeleteLogsOnArchive { get; set; }

    }

}
