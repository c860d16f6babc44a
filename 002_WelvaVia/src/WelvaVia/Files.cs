/*
 * Cleans file and path strings of characters the platform rejects, checks paths against the
 * Windows length limits, and deletes files. A failed delete is reported as text or through a
 * dialog. The prompting delete overload asks Dialogs.Confirm first, then reuses the out-parameter
 * overload and shows any error with Dialogs.Error.
 */
using System;
using System.IO;
using System.Linq;

namespace WelvaVia
{
    static class Files
    {
        public static string GetSafeFileName(string fileName, string replaceWith = "")
        {
            // Each invalid character becomes replaceWith, so the default empty string drops it:
            // "a:b" becomes "ab", or "a_b" when "_" is passed.
            return string.Concat(fileName.ToCharArray().Select(x => Path.GetInvalidFileNameChars().Contains(x) ? replaceWith : x.ToString()));
        }

        public static string GetSafePathName(string path)
        {
            var validChars = path.ToCharArray().Where(x => !Path.GetInvalidPathChars().Contains(x));
            return string.Join("", validChars);
        }
        /// <summary>
        /// A path counts as too long when the whole string has 260 or more characters or its last
        /// separator sits at index 247 or later, matching the two limits in PathTooLongMessageText.
        /// </summary>
        public static bool IsPathNameTooLong(string path) { return path.Length >= 260 || path.LastIndexOf(Path.DirectorySeparatorChar) >= 247; }

        // Can be used like this: throw new Exception(Files.PathTooLongMessageText("Could not rename files"));
        // Or like: messageList.Add(Files.PathTooLongMessageText("Could not create any new folders"));
        public static string PathTooLongMessageText(string beginningText = "One or more files")
        {
            return beginningText + " exceeded the Windows path limitation of either:" + Environment.NewLine +
                                   "- Total file path length >= 260"                  + Environment.NewLine +
                                   "- Folder path length >= 247";
        }

        public static bool TryDeleteFile(string filename, out string errorMessage)
        {
            errorMessage = null;

            try
            {
                // A file that does not exist is not an error, so the method returns true without
                // deleting anything.
                if (File.Exists(filename)) { File.Delete(filename); }
            }
            catch (Exception ex)
            {
                errorMessage = "Could not delete: " + filename + Environment.NewLine
                                                              + ex.Message;
            }

            return errorMessage.IsNullOrEmpty();
        }

        public static bool TryDeleteFile(string filename, bool promptForConfirmation, bool isOverwrite = false)
        {
            if(promptForConfirmation && File.Exists(filename))
            {
                if(!Dialogs.Confirm("Would you like to " + (isOverwrite? "overwrite" : "delete") +" the file:\n" + filename))
                {
                    // Declining the prompt returns false with no delete attempted; a missing file
                    // skips the prompt.
                    return false;
                }
            }

            if(!TryDeleteFile(filename, out string errorMessage))
            {
                Dialogs.Error(errorMessage);
            }

            return errorMessage.IsNullOrEmpty();
        }
    }
}
