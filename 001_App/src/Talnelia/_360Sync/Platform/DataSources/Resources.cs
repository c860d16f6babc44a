using System.Collections.Generic;

namespace i18n
{
    /// <summary>
    /// Texts and names used by the vault runner, by key; an unknown key gives null.
    /// </summary>
    internal static class Resources
    {
        private static readonly Dictionary<string, string> texts = new Dictionary<string, string>
        {
            { "StrVaulInstallDesignFolders", "Talnelia.Autodesk.Vault" },
            { "StrDllExtension", ".dll" },
            { "StrVaultClass", "Talnelia.Autodesk.Vault2025." },
            { "StrConnectionNotFound", "No vault connection is open under the id '" },
            { "StrConnectionNotFoundEnd", "'." },
            { "StrFailedToUpdatePropertyLifecycleState", "The lifecycle state of the files could not be updated." },
            { "StrFailedToUpdatePropertyLifecycleStateConnectionNotFound", "No files were given for the lifecycle state change." },
            { "StrFileNotFoundInVault", "The file was not found in the vault." },
        };

        internal static string GetString(string name) => texts.TryGetValue(name, out string text) ? text : null;
    }
}
