/*
 * Three read-write send flags plus SendEmail, which takes recipient, subject, template code and
 * parameters; ccEmails defaults to null.
 */
using System.Collections.Generic;

namespace Talnelia._360Sync.Platform {
    public interface IEmailSettings {
        bool SendOnSuccess { get; set; }
        bool SendOnError { get; set; }
        bool IncludeLogs { get; set; }

        bool SendEmail(string toEmail, string subject, string templateCode, List<EmailSettings.SendEmailByAPIRequest.Parameter> parameters, string ccEmails = null);
    }
}
