using Talnelia.Seldedex.Dto.Document;
using Talnelia.Seldedex.Dto.Folder;

namespace App
{
    /// <summary>Sets the account a Seldedex connection signs in with.</summary>
    internal sealed class SeldedexConnectionLoginSetter
    {
        internal static void Invoke(SeldedexConnection connection, SeldedexConnection.LoginInfo info) => connection.Login = info;
    }

    /// <summary>Sets the password of a Seldedex login.</summary>
    internal sealed class LoginInfoPasswordSetter
    {
        internal static void Invoke(SeldedexConnection.LoginInfo info, string value) => info.Password = value;
    }

    /// <summary>Login of a Seldedex connection.</summary>
    internal sealed class SeldedexConnectionLoginReader
    {
        internal static SeldedexConnection.LoginInfo Invoke(SeldedexConnection connection) => connection.Login;
    }

    /// <summary>User name of a Seldedex login.</summary>
    internal sealed class LoginInfoUserNameReader
    {
        internal static string Invoke(SeldedexConnection.LoginInfo info) => info.UserName;
    }

    /// <summary>Id of a Seldedex folder, the filter of its item search.</summary>
    internal sealed class SeldedexFolderFolderIDReader
    {
        internal static string Invoke(SeldedexFolder folder) => folder.FolderID;
    }

    /// <summary>Whether a download ended in an exception.</summary>
    internal sealed class DownloadResultsIsExceptionReader
    {
        internal static bool GetFlag(DownloadResults results) => results.IsException;
    }

    /// <summary>Whether a download ended in an error reply.</summary>
    internal sealed class FlagValueReader2
    {
        internal static bool GetValue(DownloadResults results) => results.IsError;
    }

    /// <summary>Revision notes of an upload.</summary>
    internal sealed class DocumentUploadPropertiesDtoRevisionNotesReader
    {
        internal static string Get(DocumentUploadPropertiesDto properties) => properties.RevisionNotes;
    }
}
