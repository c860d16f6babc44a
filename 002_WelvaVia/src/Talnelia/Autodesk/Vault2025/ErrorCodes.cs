using Talnelia;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Jobs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services.Protocols;
using System.Xml;

namespace Talnelia.Autodesk.Vault2025
{
    public static partial class ErrorCodes
    {
        /// <summary>
        /// Display an Error dialog box containing messages from the thrown Exception
        /// </summary>
        /// <param name="exceptionFromVault">The Exception caught while performing the current task</param>
        /// <param name="message">If different from the actual Error Message, you can use this to override the thrown message and provide a friendlier message</param>
        /// <param name="title">If different from "Error", you can use this to override the default title of the dialog box</param>
        /// <param name="showErrorDialog">Whether to open the Error dialog box</param>
        /// <returns>The text being used in the Error dialog box</returns>
        public static string DisplayErrorMessage(System.Exception exceptionFromVault, string message = null, string title = null, bool showErrorDialog = true)
        {
            WriteExceptionInfo(exceptionFromVault);

            string[] restrictions = new string[] { };
            try
            {
                SoapException exceptionFromVaultSoap = exceptionFromVault as SoapException;
                // Restriction details are read only for these three error codes, and only when the
                // exception is a SoapException; any other exception leaves restrictions empty.
                if ((exceptionFromVaultSoap != null) && ((new List<string> { "1092", "1387", "1633" }).Contains(exceptionFromVault.Message)))
                {
                    // Each restriction becomes "code name" on one line and its description on the
                    // next. If the expected fault detail nodes are missing, the indexers return
                    // null, the resulting exception is swallowed below, and the report is built
                    // without restrictions.
                    restrictions = exceptionFromVaultSoap.Detail["sl:sldetail"]["sl:restrictions"].ChildNodes
                        .Cast<XmlNode>()
                        .Where(x => x.Name == "sl:restriction")
                        .Select(x => x as XmlElement)
                        .Where(x => x != null)
                        .Select(x => x.GetAttribute("sl:code"))
                        .Select(x => string.Format("{1} {2}{0}{3}", Environment.NewLine, x, GetRestrictionName(x), GetRestrictionDescription(x)))
                        .ToArray();
                }
            }
            catch { }

            // Trim drops the blank lines left when the description or restriction list is empty.
            string vaultErrorMessage = string.Format("{1}{0}{2}{0}{3}", Environment.NewLine, GetErrorName(exceptionFromVault.Message), GetErrorDescription(exceptionFromVault.Message), string.Join(Environment.NewLine, restrictions)).Trim();
            // The decoded section is appended only when it differs from the raw message after line
            // endings are normalized to "\n", so an unknown code is not shown twice.
            string messageText = string.Format("{1}{0}{0}{2}{0}{0}{3}", Environment.NewLine, message ?? "", exceptionFromVault.Message, (exceptionFromVault.Message.Replace(Environment.NewLine, "\n") != vaultErrorMessage.Replace(Environment.NewLine, "\n")) ? vaultErrorMessage : "").Trim();
            if (showErrorDialog) WelvaVia.Dialogs.Error(messageText, title ?? "Error");
            return messageText;
        }
    }
}
