/*
 * Filters file-name strings against the platform's invalid file-name characters, checks path
 * length against a 260-character limit, builds a long-path warning text and deletes files.
 * DeleteFile can first ask a yes/no question through MessageHelper, then delegates to
 * TryDeleteFile and shows any error text it returns.
 */
using System;
using System.Linq;

namespace App
{
    internal static class PathSanitizer
    {
        public static string ReplaceInvalidChars(string inputFileName, string replacement = "")
        {
            return string.Concat(inputFileName
                .ToCharArray()
                .Select(chr =>
                {
                    // The invalid set is fetched again for every character. Valid characters pass
                    // through and invalid ones become the replacement, so "a/b" with "_" gives
                    // "a_b", and the default empty replacement drops them.
                    if (!System.IO.Path.GetInvalidFileNameChars().Contains(chr)) return chr.ToString();
                    return replacement;
                }));
        }

        public static string RemoveInvalidChars(string inputString)
        {
            // Gives the same result as ReplaceInvalidChars with its default empty replacement.
            return string.Join("", inputString.ToCharArray().Where(c1 => !System.IO.Path.GetInvalidFileNameChars().Contains(c1)));
        }

        public static bool IsSafePath(string folderPath)
        {
            // The whole path must be shorter than 260 characters, so 259 passes and 260 fails.
            return folderPath.Length < 260 && folderPath.IndexOf(System.IO.Path.DirectorySeparatorChar) < 260;
        }

        public static string BuildErrorMessage(string pathName = "One or more files")
        {
            string[] source = new string[6];
            source[0] = pathName;
            source[1] = " might have too many characters in the path.  Please verify that the names are not too long.  Network paths especially";
            source[2] = System.Environment.NewLine;
            source[3] = "          can add extra to the root path.  If they are too long, please move the folder structure up closer to the root of the drive.";
            source[4] = System.Environment.NewLine;
            source[5] = "       Local drive root folders and network paths must be shorter than the maximum path length.  The lower limit is always used in the check or when the drive type cannot be determined.";
            return System.String.Concat(source);
        }

        public static bool TryDeleteFile(string targetLocation, out string result)
        {
            result = null;
            try
            {
                // A file that does not exist is not an error and counts as success.
                if (System.IO.File.Exists(targetLocation)) System.IO.File.Delete(targetLocation);
            }
            catch (System.Exception ex) { result = $"Problem with deleting {targetLocation}: {System.Environment.NewLine}{ex.Message}"; }
            // Success means no exception message was recorded.
            return string.IsNullOrEmpty(result);
        }

        public static bool DeleteFile(string targetLocation, bool showMsg, bool convertReadOnly = false)
        {
            if (showMsg && System.IO.File.Exists(targetLocation))
            {
                string question = string.Format("Do you want to delete the {0}file{1}{2}?", convertReadOnly ? "read-only " : "", ": ", targetLocation);
                // Declining returns false without attempting the delete.
                if (!MessageHelper.AskYesNo(question, "Delete File")) return false;
            }
            string result;
            if (!TryDeleteFile(targetLocation, out result))
            {
                MessageHelper.ShowMessage(result, "Error");
            }
            // True when the file was deleted or was already absent.
            return string.IsNullOrEmpty(result);
        }
    }
}
