/*
 * Shows Windows Forms message boxes for confirmations, errors, notices and warnings, and routes
 * each one first through a settable static delegate. When a method's override is non-null, it
 * receives the same message and title and takes the place of the message box, so no window
 * appears. When the override is null, the standard MessageBox is shown with the matching buttons
 * and icon.
 */
using System;
using System.Windows.Forms;

namespace WelvaVia
{
    static class Dialogs
    {
        #region -= AbandonChanges =-
        /// <summary>
        /// The override receives the message and then the title, and its bool result is returned as
        /// the caller's answer.
        /// </summary>
        public static Func<string, string, bool> AbandonChangesOverride { get; set; }
        public static bool AbandonChanges(string message = "This action will abandon your unsaved changes.\n\nWould you like to continue?",
                                          string title = "Abandon Changes?")
        {
            // With no AbandonChangesOverride this falls through to Confirm, so a ConfirmOverride
            // still applies when only that one is set.
            return AbandonChangesOverride?.Invoke(message, title) ?? Confirm(message, title);
        }
        #endregion -= AbandonChanges =-

        #region -= Confirm =-
        public static Func<string, string, bool> ConfirmOverride { get; set; }
        public static bool Confirm(string message, string title = "Please Confirm")
        {
            if(ConfirmOverride != null) { return ConfirmOverride(message, title); }

            // Only the Yes button gives true; No gives false.
            return (MessageBox.Show(message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
        }
        #endregion -= Confirm =-

        #region -= Error =-
        public static Action<string, string> ErrorOverride { get; set; }
        public static void Error(string message, string title = "Error")
        {
            if (ErrorOverride != null) { ErrorOverride(message, title); }
            else { MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }
        #endregion -= Error =-

        #region -= Notice =-
        public static Action<string, string> NoticeOverride { get; set; }
        public static void Notice(string message, string title = "Notice")
        {
            if(NoticeOverride != null) { NoticeOverride(message, title); }
            else { MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Information); }
        }
        #endregion -= Notice =-

        #region -= Warning =-
        public static Action<string, string> WarningOverride { get; set; }
        public static void Warning(string message, string title = "Warning")
        {
            if (WarningOverride != null) { WarningOverride(message, title); }
            else { MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Warning); }
        }
        #endregion -= Warning =-
    }
}
