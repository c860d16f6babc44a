/*
 * Maps a vault server error code, given as its decimal text, to a fixed English description of
 * what went wrong. The one static method, GetErrorDescription, holds no state and reads no shared
 * data, so calls can come in any order and from any thread; each call is one exact string match in
 * a switch that returns a literal. The codes run in numeric ranges by area: database and vault
 * administration, login, routings, files and folders, items and bills of materials, change orders,
 * libraries and search, lifecycles, revision schemes, properties, categories and numbering
 * schemes. Many codes return the same empty text as an unknown code, and a few texts hold {0}/{1}
 * placeholders or embedded newlines that callers must handle.
 */
using System;

namespace Talnelia.Autodesk.Vault2025
{
    public static partial class ErrorCodes
    {
        /// <summary>
        /// Looks up the description for one error code by exact text match and returns it
        /// unchanged. Every branch, default included, returns a string literal, so the result is
        /// never null and no exception is thrown for any input. Callers that hold the code as an
        /// integer should turn it into plain digits first, for example
        /// 1008.ToString(CultureInfo.InvariantCulture) gives "1008", which returns "Cannot add file
        /// because file exists." Texts that contain {0} or {1} still need string.Format with the
        /// right arguments before they are shown.
        /// </summary>
        public static string GetErrorDescription(string errorNumber)
        {
            // The match is plain string equality on the whole argument, with no parsing. So "1008"
            // finds its text, but "01008", " 1008", "1008 " and "+1008" all fall to the default
            // branch. A null argument matches no case label and also reaches default, so it
            // returns the same result as an unknown code. Case labels are compile-time constants
            // and C# rejects a label that appears twice, so a new code that is already listed
            // fails to build instead of silently shadowing the existing entry.
            switch (errorNumber) 
            {
                // Code "0" has its own text and is not the same as the default branch. A caller
                // that passes "0" gets a sentence back, while an unlisted code such as "99" or
                // "105" gets the default result. Code that uses an empty description as a sign
                // that a code is unknown will therefore treat "0" as a known code.
                case "0":
                    return "Used when the error code is invalid.";
                // Codes from 100 to about 180 cover creating, attaching and restoring vault
                // databases and the master database, file store access, folder and path checks,
                // and admin logins. The numbers skip freely, for example 101, 104, 105 and 107 are
                // not listed, and each of those returns the default result just like any other
                // unknown code.
                case "100":
                    return "Error creating the knowledge vault.";
                case "102":
                    return "Database already exists.";
                case "103":
                    return "Database is full";
                // The text for 106 is worded as an example case (a call made without a vault
                // login) rather than as a general definition. Callers that show it as an error
                // message will show it in that example wording, since the method returns it
                // unchanged.
                case "106":
                    return "An example would be making a call without being logged into a vault for methods that require a vault";
                case "108":
                    return "Cannot create database connection and/or transaction";
                case "109":
                    return "Generic error for unexpected database issues.";
                case "111":
                    return "General error for failures to store or access a resource in the file store";
                case "114":
                    return "could not create KnowledgeVaultMaster Database";
                case "130":
                    return "Unable to determine the version of a KnowledgeVault or Master";
                case "131":
                    return "The database admin login is invalid";
                case "132":
                    return "The directory is not empty";
                // Codes 132 to 140 cover checks made before a database or folder is created or
                // reused: a non-empty target directory, a vault that does not exist, vaults still
                // attached, wrong service inputs, illegal database names and folders that are
                // illegal or already in use.
                case "133":
                    return "The Knowledge Vault referenced doesn\'t exist";
                case "134":
                    return "There are Knowledge Vaults still attached.";
                // Some meanings appear under more than one code in different ranges: 137 here is a
                // general wrong-input error, 155 and 1080 both describe a null value passed where
                // it is not allowed, 234 and 1082 both describe input arrays of different lengths,
                // and 1087 covers an empty string. Mapping a description back to one code is
                // therefore not reliable; keep the numeric code wherever an exact error must be
                // identified.
                case "137":
                    return "One of the inputs to the service call is incorrect.";
                case "138":
                    return "Database name is not allowed. Most likely due to illegal characters.";
                case "139":
                    return "Specified folder is illegal.";
                case "140":
                    return "Specified folder is already in use.";
                case "143":
                    return "Duplicate User Name";
                // Code 144 is the database-file name clash (an MDF or LDF file with the same name
                // already exists), which is a different case from 102, where the database itself
                // already exists. Restore and create paths can return either code, so a caller
                // checking for a name clash may need to test both.
                case "144":
                    return "Database error because an MDF or LDF file with that name already exists.";
                case "146":
                    return "Cannot determine the migration steps.";
                case "147":
                    return "The specified path is too long.";
                // Codes 148 and 223 both describe a product mismatch between a vault or backup and
                // the server. 148 covers a vault that has a product the server lacks, and 223
                // covers a restore that fails because the backup and server products differ.
                case "148":
                    return "The vault has a product installed that is not installed on the server";
                case "150":
                    return "The KnowledgeVaultMaster referenced doesn\'t exist";
                case "152":
                    return "Cannot restore db files to a remote location";
                case "153":
                    return "Selected directory does not contain a valid backup structure.";
                case "154":
                    return "The user ID is not valid";
                case "155":
                    return "A null value was passed in where a null value is not allowed.";
                // From here on, many cases return an empty string. That is the same value the
                // default branch gives, so a caller can't tell a listed code without text from a
                // code that is not listed at all. Any display logic that needs a message should
                // supply its own fallback, for example showing the number itself, when the
                // returned text has length zero.
                case "157":
                    return "";
                case "158":
                    return "";
                case "160":
                    return "";
                // The text for 164 explains a migration description file rather than naming a
                // failure. It says the file lists the SQL scripts and code steps for each upgrade
                // path. The method returns it word for word, so a user-facing screen would show
                // this explanation as the error message.
                case "164":
                    return "migrations.xml identifies the .sql scripts and C# code that need to be executed for the different migration paths (e.g., R2 to R3, etc.)";
                // The text for 165 refers to code 133 by name and number inside the string. If
                // codes are ever renumbered, this cross-reference is plain text and will not
                // follow the change, so both entries must be edited together.
                case "165":
                    return "Occurs during restore - also see KnowledgeVaultDoesNotExist:133)";
                case "167":
                    return "";
                case "171":
                    return "There is already a KnowledgeLibrary with the same GUID";
                case "173":
                    return "Trying to perform a write operation on a read-only file";
                case "174":
                    return "Trying to create a KVM with an invalid database collation (eg case sensitive)";
                // The 175 text has two positional placeholders, with the user in {1} and the path
                // in {0}, so the arguments go path first. For example,
                // string.Format(GetErrorDescription("175"), "C:\\Store", "alice") gives "The user
                // alice does not have permission to the path C:\\Store". Passing the arguments in
                // the other order puts the user name where the path belongs without any error.
                case "175":
                    return "The user {1} does not have permission to the path {0}";
                case "176":
                    return "";
                // The 179 text takes one argument, the message of the caught IOException, in {0}.
                // For example, formatting it with "Disk full" gives "IOException has been thrown.
                // IOException.Message=Disk full". Without string.Format the braces stay in the
                // text as shown.
                case "179":
                    return "IOException has been thrown. IOException.Message={0}";
                case "180":
                    return "";
                case "185":
                    return "";
                case "186":
                    return "";
                case "187":
                    return "";
                case "188":
                    return "";
                case "189":
                    return "";
                case "190":
                    return "";
                case "191":
                    return "";
                case "192":
                    return "";
                case "193":
                    return "";
                case "194":
                    return "";
                case "196":
                    return "";
                case "197":
                    return "";
                case "198":
                    return "";
                case "199":
                    return "";
                case "200":
                    return "";
                // The 201 text describes its own two placeholders: {0} is the name of the locking
                // operation and {1} is the name of the database, which the text itself marks as
                // currently unused. Formatting still needs at least one argument, because
                // string.Format throws FormatException when {0} has no matching argument.
                case "201":
                    return "{0} is the name of the locking operation. {1} [currently unused] is the name of the database";
                // Code 202 is a site-licensing error. Its text also tells the user what to do when
                // the computer was recently renamed, so it reads as instructions as well as a
                // cause.
                case "202":
                    return "Additional sites cannot be enabled in this product edition. If this computer has been recently renamed, please update the site via the server console command line options.";
                case "204":
                    return "";
                case "205":
                    return "";
                case "207":
                    return "";
                case "208":
                    return "";
                case "211":
                    return "";
                // Code 212 refers to a marker file in the root of the file store that holds a
                // vault GUID, which must equal the vault's own GUID. A mismatch between the file
                // store and the database it is paired with produces this code.
                case "212":
                    return "There is a sentinal file with a vaultguid in the root of the filestore. This value needs to match the guid identity of the vault";
                case "213":
                    return "";
                case "214":
                    return "";
                // Code 215 checks the built-in system user against the password in the web
                // configuration. The text covers two failures, a missing user and a password
                // mismatch, under one code.
                case "215":
                    return "The system user [vaultsys] either doesn\'t exist or doesn\'t match the web.config password";
                case "216":
                    return "Duplicate Group Name";
                case "217":
                    return "";
                case "221":
                    return "";
                case "222":
                    return "";
                case "223":
                    return "Restore failed due to product difference between the server and the backup. ";
                // Codes 224 to 228 wrap failures from outside the core data layer: service
                // extension types or methods that can't be resolved from their configuration file,
                // errors from the search index library during searching (226) and indexing (227),
                // and errors raised inside a service extension method. The original exception is
                // not part of this text, so callers need the fault details to find the cause.
                case "224":
                    return "At least one type or method referenced in the ServiceExtenstions.xml file could not be resolved.";
                case "226":
                    return "Wrap any errors thrown by Lucene when searching.";
                case "227":
                    return "Wrap any errors thrown by Lucene when indexing.";
                case "228":
                    return "Wrap any errors thrown when invoking a service extension method.";
                case "230":
                    return "Search failed to parse a property value.";
                // The text for 231 is word for word the same as 109. Two codes therefore share one
                // description, and a reverse lookup from this text would give two answers.
                case "231":
                    return "Generic error for unexpected database issues.";
                case "232":
                    return "Error occurred calling a config section handler";
                case "233":
                    return "";
                case "234":
                    return "Input arrays were of different lengths.";
                case "236":
                    return "";
                case "237":
                    return "";
                case "238":
                    return "";
                case "239":
                    return "";
                case "240":
                    return "";
                case "241":
                    return "";
                case "242":
                    return "";
                // The codes from 236 to 293 return empty text except 282, which says only that
                // restrictions occurred. Other, more specific restriction codes come later (1092,
                // 1093 and 1633), so 282 is the general form.
                case "243":
                    return "";
                case "244":
                    return "";
                case "245":
                    return "";
                case "246":
                    return "";
                case "247":
                    return "";
                case "248":
                    return "";
                case "249":
                    return "";
                case "250":
                    return "";
                case "251":
                    return "";
                case "252":
                    return "";
                case "253":
                    return "";
                case "255":
                    return "";
                case "256":
                    return "";
                case "257":
                    return "";
                case "258":
                    return "";
                case "259":
                    return "";
                case "260":
                    return "";
                case "261":
                    return "";
                case "262":
                    return "";
                case "263":
                    return "";
                case "264":
                    return "";
                case "265":
                    return "";
                case "266":
                    return "";
                case "267":
                    return "";
                case "268":
                    return "";
                case "269":
                    return "";
                case "270":
                    return "";
                case "271":
                    return "";
                case "272":
                    return "";
                case "273":
                    return "";
                case "274":
                    return "";
                case "275":
                    return "";
                case "276":
                    return "";
                case "277":
                    return "";
                case "278":
                    return "";
                case "279":
                    return "";
                case "280":
                    return "";
                case "281":
                    return "";
                case "282":
                    return "Restrictions occurred";
                case "283":
                    return "";
                case "284":
                    return "";
                case "285":
                    return "";
                case "286":
                    return "";
                case "287":
                    return "";
                case "288":
                    return "";
                case "289":
                    return "";
                case "290":
                    return "";
                case "291":
                    return "";
                case "292":
                    return "";
                case "293":
                    return "";
                // Code 294 marks a version mismatch in which an older client calls an operation
                // that a newer server no longer supports. The fix is on the client side, so
                // showing this text tells the user to upgrade rather than to retry.
                case "294":
                    return "This error means that an older client is communicating with a new server and the newer server no longer supports the legacy operation.";
                case "296":
                    return "";
                case "297":
                    return "";
                case "299":
                    return "";
                // Codes 300 to 323 cover login and session state. 300 notes that the session can
                // be lost when the web services restart. 301 to 304 are a bad user name or
                // password, a user who is not a vault member, missing transaction permissions and
                // a disabled user. 306 and 307 are compatibility mismatches between the server
                // version and a vault or the master database.
                case "300":
                    return "This can happen when the web services are restarted.";
                case "301":
                    return "Username and/or Password is invalid, so user cannot be authenticated.";
                case "302":
                    return "User is not a member of the vault";
                case "303":
                    return "Invalid permissions for transaction";
                case "304":
                    return "User is disabled";
                case "306":
                    return "The compatibility of the Vault doesn\'t match the server version";
                case "307":
                    return "The compatibility of the Knowledge Master doesn\'t match the server version";
                case "308":
                    return "";
                case "309":
                    return "";
                case "310":
                    return "";
                // Codes 311 to 318 belong to Windows authentication login. 311 is a user set up
                // for vault authentication who tries the Windows path, 312 covers auto-creation
                // being off or no matching directory group, 313 an anonymous identity, and 318 any
                // other error in that path.
                case "311":
                    return "Attempted to login through WinAuth login user, but user is of Auth Type Vault. ";
                case "312":
                    return "could be auto create is disabled or could not find a valid AD group";
                case "313":
                    return "Identity was unauthenticated or anonymous";
                case "318":
                    return "Unknown WinAuth error occurred.";
                case "319":
                    return "";
                case "320":
                    return "";
                case "321":
                    return "";
                case "322":
                    return "";
                case "323":
                    return "";
                case "370":
                    return "";
                // Codes 400 to 407 are routing rules. A routing name must be unique (400) and free
                // of illegal characters (407), each role needs at least one user (401), and the
                // default or last active routing can't be deactivated (402) or deleted (403). An
                // inactive routing can't become the default (404), and an activity needs the right
                // routing role (405) and may run only once per state entry (406).
                case "400":
                    return "The routing name already exists.";
                case "401":
                    return "Must be at least one user assigned to each role.";
                case "402":
                    return "Can\'t deactivate the last active routing, or the default routing.";
                case "403":
                    return "Can\'t delete a routing in use, the last active routing, or the default routing.";
                case "404":
                    return "Cannot set a deactive routing to the default.";
                case "405":
                    return "The user does not have the appropriate routing role to perform the activity.";
                case "406":
                    return "The user has already performed the activity since the change order last entered the current state.";
                case "407":
                    return "Routing name contains illegal characters";
                case "408":
                    return "";
                case "409":
                    return "";
                case "501":
                    return "";
                case "502":
                    return "";
                case "503":
                    return "";
                case "504":
                    return "";
                case "505":
                    return "";
                case "506":
                    return "";
                case "600":
                    return "";
                case "601":
                    return "";
                case "602":
                    return "";
                case "603":
                    return "";
                case "700":
                    return "";
                case "701":
                    return "";
                case "702":
                    return "";
                case "703":
                    return "";
                case "704":
                    return "";
                case "705":
                    return "";
                case "706":
                    return "";
                case "707":
                    return "";
                case "708":
                    return "";
                case "709":
                    return "";
                // The 1000 range covers files and folders. The 1000 text lists five lookup
                // failures separated by \n, so it spans several lines when shown. A single-line
                // log or message box will either wrap it or show the breaks, depending on the
                // control.
                case "1000":
                    return "Cannot get files by folder id\nCannot get root folder\nCannot get folder by path\nCannot get folder by folder id\nCannot get children for folder id";
                case "1001":
                    return "Cannot get latest file version based on folder id and file id\nCannot get latest file version based on owner id.";
                case "1002":
                    return "Cannot get file version based on version id\nCannot get file version based on file id and version number";
                // The 1003 text holds several lines separated by \n, and each line after the first
                // is a remark that names a method and a code that may fit it better. Because the
                // method returns it unchanged, all those remarks reach whatever shows the text.
                case "1003":
                    return "This error code should still exist, but none of these items appear to belong here:\nError getting all file versions by owner id (I think this should be throw BadVersionId)\nError downloading file version based on version id and file name (I think this should throw BadVersionId)\nError in GetAllPropertyDefinitions  (I think this should throw BadPropertyDefinitions)\nError in GetAllPropertyDefinitionsExtended (I think this should throw BadPropertyDefinitions)";
                case "1004":
                    return "Checkout latest file version failed.";
                case "1005":
                    return "Error checking in file version into database.";
                case "1006":
                    return "Error undoing check out of file version.";
                case "1007":
                    return "Bad version id when getting file version dependents or dependencies by version id.";
                // Codes 1004 to 1021 are check-out and check-in rules. Undoing a check-out needs
                // the same user (1016) and the same folder (1017). Check-in needs the file to be
                // checked out (1018), by the same user (1019), from the same folder (1020).
                // Check-out fails when the file is already checked out (1021). Code 1084 is the
                // undo form of 1018, when the file is not checked out at all.
                case "1008":
                    return "Cannot add file because file exists.";
                case "1009":
                    return "Cannot add file (unspecified failure)";
                case "1010":
                    return "NOT USED ANYMORE.";
                case "1011":
                    return "Cannot add folder because folder exists.";
                case "1012":
                    return "Cannot add folder (unable to create/make new folder).";
                case "1013":
                    return "Cannot get file (file id is invalid).";
                case "1014":
                    return "Cannot create/make version in database.";
                // The texts for 1015, 1029 and 1030 are the same, and 1022 is close to them. These
                // texts say only which identifier is known rather than what failed, so the code
                // number is the only way to tell these errors apart.
                case "1015":
                    return "Only have file id, not name";
                case "1016":
                    return "Cannot undo checkout because user is not the same as user who checked out file.";
                case "1017":
                    return "Cannot undo checkout because passed in folder id is not the same folder that the file was checked out from.";
                case "1018":
                    return "Cannot check in file because the file is not currently checked out";
                case "1019":
                    return "Cannot check in file because the file is not currently checked out by the same user.";
                case "1020":
                    return "Cannot check in file because passed in folder id is not the same folder that the file was checked out from.";
                case "1021":
                    return "Cannot check out the file because it is already checked out.";
                case "1022":
                    return "Only have file version id, not name";
                case "1023":
                    return "Cannot create folder in database.";
                case "1024":
                    return "Occurs in these cases:\nCannot get folder based on path.\nCannot get folder based on folder id.";
                case "1025":
                    return "Cannot get root folder from the database.";
                case "1026":
                    return "File belongs to a library folder.";
                case "1027":
                    return "Folder is a library folder.";
                case "1028":
                    return "Cannot move file.";
                case "1029":
                    return "Only have file id, not name";
                case "1030":
                    return "Only have file id, not name";
                case "1031":
                    return "";
                case "1034":
                    return "Cannot rename the file because there was some other unexpected error.";
                case "1035":
                    return "Could not create property definition in database.";
                case "1036":
                    return "";
                case "1037":
                    return "";
                case "1038":
                    return "";
                case "1041":
                    return "";
                // Codes 1042 and 1043 are the folder-creation rules, and 1076 and 1077 repeat the
                // same two rules for moving a folder. Every folder except the root needs an
                // existing parent. A library folder may have a non-library parent only when that
                // parent is the root, and a library folder can't have non-library children.
                case "1042":
                    return "Create folder rule-check failed:  parent must exist, for all but root";
                case "1043":
                    return "Create folder rule-check failed:  libs can only have non lib parent if that parent is root.  libs cannot have non lib children.";
                case "1044":
                    return "Request to share a file to a folder fails because of a concurrent request to share the file to the same folder.";
                case "1045":
                    return "Request to move a file to a folder fails because of a concurrent request to move the file to the same folder or because of a concurrent request to move the file to another folder";
                // The 1046 text gives a maximum length for folder names in characters. This method
                // only reports the limit as text and checks nothing, so any length check lives
                // with whatever code raises 1046.
                case "1046":
                    return "Request to create a folder fails because the folder name is longer than 255 characters.";
                case "1047":
                    return "Unused";
                case "1048":
                    return "Unused";
                case "1049":
                    return "Unused";
                // Codes 1050 to 1055 come in pairs for files and folders. A conditional delete
                // fails on any restriction (dependent parent files, checked-out files, links or
                // attachments to items). An unconditional delete fails only on restrictions that
                // can't be overridden (links or attachments to items). The third code in each
                // group covers any other failure.
                case "1050":
                    return "Request to conditionally delete a file fails because there are delete restrictions (file has dependent parents files, file is checked out, or file is linked or attached to an item)";
                case "1051":
                    return "Request to unconditionally delete a file fails because the are delete restrictions that cannot be overridden (file is linked or attached to an item)";
                case "1052":
                    return "Request to delete a file failed for an unspecified reason.";
                case "1053":
                    return "Request to conditionally delete a folder fails because there are delete restrictions on one or more child files (file has dependent parents files, file is checked out, or file is linked or attached to an item)";
                case "1054":
                    return "Request to unconditionally delete a folder fails because the are delete restrictions that cannot be overridden on one or more child files (file is linked or attached to an item)";
                case "1055":
                    return "Request to delete a folder fails due to an unspecified reason";
                // The 1056 text states the purge limits: the keep count must be at least one and
                // the minimum age at least zero. For example, a keep count of 0 or a minimum age
                // of -1 breaks the rule. 1057 covers failures during the purge itself, in the
                // database or the file store, and 1141 covers purge being turned off on the vault.
                case "1056":
                    return "The keep count must be >= 1, and the minimum age must be >= 0";
                case "1057":
                    return "Occurs when something goes wrong while purging file iterations from the database, or while deleting files from the file store";
                // Code 1058 depends on a vault option that requires unique file names. The same
                // add or check-in can succeed on one vault and fail with this code on another,
                // depending only on that option.
                case "1058":
                    return "If the Unique File Name Required Vault option is ON, a request to Add or Checkin a file with the same name as a file already existing in the Vault will fail with this error.";
                case "1059":
                    return "Occurs when an attempt to update a Folder fails for an unspecified reason.";
                case "1060":
                    return "Occurs when an attempt to update a Folder Name fails because another Folder with that name exists in the parent.";
                // Codes 1061 to 1064 cover labels: a bad label ID, invalid characters in the name,
                // a name that already exists in the vault, and a failure to create the label in
                // the database.
                case "1061":
                    return "Label ID is invalid";
                case "1062":
                    return "Label Name contains invalid characters";
                case "1063":
                    return "Label Name already exists in vault";
                case "1064":
                    return "Cannot create label in database.";
                case "1065":
                    return "";
                case "1066":
                    return "";
                case "1067":
                    return "";
                case "1069":
                    return "";
                case "1072":
                    return "";
                // The 1073 text names three restriction identifiers in another part of the system
                // rather than describing an error. A caller that shows it will show those
                // identifier names.
                case "1073":
                    return "Now used as: documentRestriction_11; documentRestriction_12; documentRestriction_13 in document world.";
                case "1074":
                    return "Folder with the same name already exists in the destination folder";
                case "1075":
                    return "Folder begin moved has descendent files that are checked out.";
                case "1076":
                    return "Move folder rule-check failed:  parent must exist, for all but root";
                case "1077":
                    return "Move folder rule-check failed:  libs can only have non lib parent if that parent is root.  libs cannot have non lib children.";
                case "1078":
                    return "A null path or path will illegal characters has been passed in.";
                case "1079":
                    return "";
                case "1080":
                    return "A null value has been passed in where null values are not allowed.";
                // The 1081 text gives the range of dates the database column accepts. Values
                // outside that range are rejected with this code, and the bounds appear only in
                // the text, not in any check here.
                case "1081":
                    return "The date is out of range for the DB.  The date should be between 1-1-1753 and 12-31-9999";
                case "1082":
                    return "The input arrays were not of the same size";
                case "1083":
                    return "";
                case "1084":
                    return "Cannot undo check out of the file because the file is not currently checked out.";
                case "1085":
                    return "The search operator is not valid.";
                case "1086":
                    return "The folder being operated on is empty.";
                case "1087":
                    return "A empty string has been passed in where its is not allowed.";
                // Codes 1088 and 1089 cover bill-of-materials data stored with each file iteration
                // as XML. 1088 is returned when the stored string has no namespace the server
                // recognises, so the server can't tell which release format it is. 1089 is
                // returned when data sent during an add or check-in fails schema validation.
                case "1088":
                    return "BOM information is stored with each file iteration as an xml string.  The xml format differs between Vault releases.  In order to identity the different formats, each string is marked with an namespace.  The server uses the namespace to determine how the xml string should be converted into a BOM object.  If the server encounters a string without a recognized namespace, it will return this code.";
                case "1089":
                    return "During AddFile and CheckinFile calls, the client can supply BOM information for the file in the form of a OBM object.  The server then sotres this information with the file iteration and it is used during the promot process.  The server validates the BOM information against the defined schema, if validation fails, this code is returned.";
                case "1090":
                    return "Property Def Id is invalid.";
                case "1091":
                    return "The file being checked out does not live in the specified folder, therefore it cannot be used as the checkout folder.";
                // The 1092 text is identical to 1633. Both say that more detail is in the SOAP
                // fault detail, so callers that need the specific restrictions must read that
                // fault detail; this method gives only the general sentence.
                case "1092":
                    return "Restrictions have occurred. More information available in SoapException detail.";
                case "1093":
                    return "Failed trying to determine restrictions.";
                case "1094":
                    return "Property groups must include a minimum of 2 property definitions.";
                case "1098":
                    return "The file cannot be moved because it is locked";
                case "1100":
                    return "";
                case "1101":
                    return "";
                case "1102":
                    return "";
                case "1103":
                    return "";
                case "1104":
                    return "";
                case "1106":
                    return "The client has submitted a search against file content but the Vault Content Indexing is disabled.";
                // Codes 1107 and 1108 are upload checks. 1107 is a file add or part upload sent
                // without its DIME attachment. 1108 covers a file name that is null, empty or has
                // invalid characters on add, or a new file name with invalid characters on
                // check-in.
                case "1107":
                    return "This error will be raised if AddFile or UploadFilePart is called without including a DIME attachment.";
                case "1108":
                    return "This error will be raised by AddFile and AddUploadedFile is the filename supplied for the new file is null, empty or contains invalid characters.  CheckinFile and CheckinUploadedFile will raise this error if the newFilename propvided contains invalid characters.";
                case "1109":
                    return "";
                case "1110":
                    return "";
                case "1111":
                    return "";
                case "1112":
                    return "";
                case "1113":
                    return "";
                case "1114":
                    return "";
                case "1115":
                    return "";
                case "1116":
                    return "Raised when the Filter Config information cannot be saved to disk.";
                case "1117":
                    return "";
                case "1118":
                    return "";
                case "1119":
                    return "";
                // The 1120 text is only a list of operation names (add, check in, move, share and
                // add folder) and does not describe a failure. It probably names the operations
                // that can raise the code, so it does not work well as a message to the user.
                case "1120":
                    return "AddFile, CheckinFile, MoveFile, ShareFile, AddFolder";
                case "1121":
                    return "";
                case "1122":
                    return "";
                case "1123":
                    return "";
                case "1124":
                    return "";
                case "1125":
                    return "";
                case "1126":
                    return "";
                case "1127":
                    return "";
                case "1128":
                    return "";
                case "1129":
                    return "";
                case "1130":
                    return "";
                case "1131":
                    return "";
                case "1132":
                    return "";
                case "1133":
                    return "";
                case "1134":
                    return "";
                case "1135":
                    return "";
                case "1136":
                    return "";
                case "1137":
                    return "";
                // Codes 1138 to 1140 belong to the ticket-based upload path: a check-in that
                // requires an uploaded file, a ticket that has already been used, and an uploaded
                // file whose extension does not match its name. Because a ticket is used once,
                // retrying with the same ticket after a failure gives 1139.
                case "1138":
                    return "This checkin operation requires an uploaded file.";
                case "1139":
                    return "This upload ticket has already been used.";
                case "1140":
                    return "The uploaded file extension doesn\'t match the file name";
                case "1141":
                    return "File purge must be enabled on this vault to proceed. Please contact your administrator";
                case "1200":
                    return "";
                // The 1300 range covers items and their revisions. 1304 and 1305 are
                // revision-scheme rules: a new revision must be higher than the current one and
                // must belong to the current scheme. 1306 to 1327 cover update, delete, history,
                // bill-of-materials, promote and lifecycle operations that failed.
                case "1300":
                    return "Occurs when item revision ID is bad, user ID is bad";
                case "1301":
                    return "The user ID couldn\'t be used to create an item revision";
                case "1302":
                    return "The item revision couldn\'t be used to create the new item revision";
                case "1303":
                    return "The master item ID didn\'t return the tip item revision";
                case "1304":
                    return "Item revision is less than or equal to current revision";
                case "1305":
                    return "Item revision isn\'t in current revision scheme";
                case "1306":
                    return "The item or unpinned item iteration associations could not be updated";
                case "1307":
                    return "The item, its attachments, or unpinned item iteration associations could not be updated";
                case "1308":
                    return "Item could not be deleted";
                case "1309":
                    return "Tip item revisions could not be retrieved ";
                case "1310":
                    return "Item revision history could not be retrieved";
                case "1311":
                    return "Item revision could not be retrieved. Please refresh and try again";
                case "1312":
                    return "Rolled up BOM could not be retrieved";
                case "1313":
                    return "BOM links and revisions could not be retrieved";
                case "1314":
                    return "The selected BOMs could not be compared";
                case "1315":
                    return "Next revision options could not be retrieved";
                case "1316":
                    return "File iterations could not be promoted";
                case "1317":
                    return "Could not update items from files";
                case "1318":
                    return "Could not get restrictions for promote and udpate";
                case "1319":
                    return "";
                case "1320":
                    return "Could not create an item revision";
                case "1321":
                    return "Could not get item revision to edit";
                case "1322":
                    return "Could not delete item iterations";
                case "1323":
                    return "Could not get lifecycle definitions";
                case "1324":
                    return "Could not get item iteration attachments";
                case "1325":
                    return "Could not get file links for item";
                case "1326":
                    return "Could not get restrictions for lifecycle state changes";
                case "1327":
                    return "Could not perform bulk lifecycle change";
                case "1328":
                    return "";
                case "1329":
                    return "";
                case "1330":
                    return "";
                case "1333":
                    return "";
                case "1334":
                    return "";
                case "1335":
                    return "";
                case "1336":
                    return "";
                case "1337":
                    return "";
                case "1338":
                    return "";
                case "1339":
                    return "";
                case "1341":
                    return "";
                case "1344":
                    return "";
                case "1349":
                    return "";
                case "1350":
                    return "";
                case "1351":
                    return "";
                case "1352":
                    return "";
                case "1358":
                    return "";
                case "1361":
                    return "";
                // Codes 1362 and 1364 are concurrency failures. 1362 is a promote that clashes
                // with another operation, and 1364 is a lock that could not be obtained or has
                // expired. Both texts point to conflicts with other requests, so the caller may
                // retry after a refresh rather than change the input.
                case "1362":
                    return "Could not promote files due to concurrency issues.";
                case "1364":
                    return "An Invalid Lock has occurred.  You were not able to obtain a lock for this operation or your lock expired.";
                case "1365":
                    return "";
                case "1366":
                    return "";
                case "1367":
                    return "";
                case "1368":
                    return "";
                case "1369":
                    return "";
                case "1370":
                    return "";
                case "1371":
                    return "";
                case "1372":
                    return "";
                case "1373":
                    return "";
                case "1374":
                    return "";
                case "1375":
                    return "";
                case "1376":
                    return "";
                case "1377":
                    return "";
                case "1378":
                    return "";
                case "1379":
                    return "";
                case "1381":
                    return "Update BOM failed.";
                case "1384":
                    return "";
                case "1385":
                    return "";
                case "1386":
                    return "";
                case "1387":
                    return "";
                case "1388":
                    return "";
                case "1389":
                    return "";
                case "1390":
                    return "";
                case "1391":
                    return "";
                case "1392":
                    return "";
                case "1393":
                    return "";
                case "1394":
                    return "";
                case "1395":
                    return "";
                case "1396":
                    return "";
                case "1398":
                    return "";
                case "1399":
                    return "";
                case "1400":
                    return "";
                case "1401":
                    return "";
                case "1402":
                    return "";
                case "1403":
                    return "";
                case "1404":
                    return "";
                // Codes 1405 and 1425 have the same wording, one for item versions and one for
                // file versions. The code, not the text, tells which kind of object was wrongly
                // identified.
                case "1405":
                    return "Item version identified incorrectly.";
                case "1406":
                    return "";
                case "1407":
                    return "";
                // The 1408 text is identical to 1641 in the change-order range, so both codes
                // share one description.
                case "1408":
                    return "Could not retreive rollback information.";
                case "1409":
                    return "";
                case "1410":
                    return "";
                case "1411":
                    return "";
                case "1412":
                    return "";
                case "1413":
                    return "";
                case "1414":
                    return "";
                case "1415":
                    return "";
                case "1416":
                    return "";
                case "1417":
                    return "";
                case "1418":
                    return "";
                case "1419":
                    return "";
                case "1420":
                    return "";
                case "1421":
                    return "";
                case "1422":
                    return "";
                case "1423":
                    return "";
                case "1424":
                    return "";
                case "1425":
                    return "File version identified incorrectly.";
                case "1426":
                    return "";
                // Code 1427 rejects a second property constraint of the same type on one property.
                // Each constraint type may appear only once per property.
                case "1427":
                    return "Could not create a property constraint for the property because one of the some type already exists.";
                case "1428":
                    return "";
                case "1429":
                    return "";
                case "1430":
                    return "";
                case "1431":
                    return "";
                case "1432":
                    return "";
                case "1433":
                    return "";
                case "1434":
                    return "";
                case "1435":
                    return "";
                case "1436":
                    return "";
                case "1437":
                    return "";
                case "1440":
                    return "Item History purge failed";
                case "1441":
                    return "Unable to purge item history by item master ID";
                case "1442":
                    return "";
                case "1443":
                    return "";
                case "1445":
                    return "";
                case "1446":
                    return "";
                case "1447":
                    return "";
                case "1448":
                    return "";
                // Codes 1450 to 1459 cover XML import and export of items, bills of materials,
                // their other data, property definitions, component reference designators and
                // units of measure. Export and import of the same data have separate codes, for
                // example 1451 for export and 1452 for import of bill-of-materials data.
                case "1450":
                    return "Unable to import item data from XML";
                case "1451":
                    return "Unable to export BOM data to XML";
                case "1452":
                    return "Unable to import BOM data from XML";
                case "1453":
                    return "Unable to export BOM other data to XML";
                case "1454":
                    return "Unable to import BOM other data from XML";
                case "1455":
                    return "";
                case "1456":
                    return "Property definition data export failed";
                case "1457":
                    return "Property definition data import failed";
                case "1458":
                    return "BOM component reference designator data export failed";
                case "1459":
                    return "Import unit of measure data failed";
                // The \" escapes in the 1460 and 1461 texts become literal double quotes, so the
                // returned text shows the setting name in quotes. The \' escapes used in other
                // texts are just plain apostrophes in C#.
                case "1460":
                    return "Could not retrieve the \"Item Assignment Behavior\" setting";
                case "1461":
                    return "Could not set the \"Item Assignment Behavior\" setting";
                // Codes 1464 to 1469 cover component links. A wrongly identified component asks
                // for a refresh, 1465 means the component is already linked to an item, 1468 asks
                // the user to check the files out and back in with the right add-in, and 1469
                // comes from a server setting that blocks links to subcomponents.
                case "1464":
                    return "BOM component identified incorrectly. Please refresh and try again";
                case "1465":
                    return "BOM component is already linked to an item";
                case "1468":
                    return "A child component is unassignable. Please check-out and check-in the target and parent files using the appropriate add-in";
                case "1469":
                    return "The current server configuration does not allow subcomponent links";
                case "1500":
                    return "";
                case "1501":
                    return "";
                case "1502":
                    return "";
                case "1503":
                    return "";
                case "1504":
                    return "";
                case "1505":
                    return "";
                case "1506":
                    return "";
                case "1507":
                    return "";
                case "1508":
                    return "";
                case "1509":
                    return "";
                case "1510":
                    return "";
                case "1511":
                    return "";
                case "1512":
                    return "";
                case "1513":
                    return "";
                case "1514":
                    return "";
                case "1515":
                    return "";
                case "1520":
                    return "";
                case "1521":
                    return "";
                case "1522":
                    return "";
                case "1523":
                    return "";
                case "1524":
                    return "";
                case "1525":
                    return "";
                case "1526":
                    return "";
                case "1527":
                    return "";
                case "1528":
                    return "";
                case "1529":
                    return "";
                case "1530":
                    return "";
                case "1531":
                    return "";
                case "1532":
                    return "";
                case "1533":
                    return "";
                case "1534":
                    return "";
                case "1535":
                    return "";
                case "1536":
                    return "";
                case "1537":
                    return "";
                case "1538":
                    return "";
                case "1539":
                    return "";
                case "1540":
                    return "";
                case "1541":
                    return "";
                case "1542":
                    return "";
                case "1543":
                    return "";
                case "1544":
                    return "";
                case "1545":
                    return "";
                case "1546":
                    return "";
                case "1547":
                    return "";
                case "1548":
                    return "";
                case "1549":
                    return "";
                case "1550":
                    return "";
                case "1551":
                    return "";
                case "1552":
                    return "";
                case "1553":
                    return "";
                case "1554":
                    return "";
                case "1555":
                    return "";
                // The 1600 range covers change orders. 1600 means the state changed since the last
                // refresh, and 1603 to 1609 cover a past approval deadline, unknown IDs for the
                // order, numbering scheme or routing, a duplicate order number, and failures to
                // find or add an order. 1611 and 1612 are conflicts with another user or another
                // change order.
                case "1600":
                    return "The state has changed since the last refresh so the action is not valid.";
                case "1601":
                    return "OBSOLETE";
                case "1602":
                    return "";
                case "1603":
                    return "The approval deadline is in the past";
                case "1604":
                    return "No such change order exists with the specified ID";
                case "1605":
                    return "No such numbering scheme exists for change orders with the specified ID";
                case "1606":
                    return "No routing exists for the change order process with the specified ID";
                case "1607":
                    return "Cannot add a change order since the change order number already exists.";
                case "1608":
                    return "Could not find the specified change order";
                case "1609":
                    return "Unable to add change order";
                case "1610":
                    return "";
                case "1611":
                    return "The change order is locked by another user";
                case "1612":
                    return "The item is being managed by another change order";
                case "1613":
                    return "A change order type defines a set of properties that should be attached to a change order.";
                case "1614":
                    return "";
                case "1615":
                    return "";
                case "1616":
                    return "Could not get change order types";
                case "1617":
                    return "";
                case "1618":
                    return "Could not get a number for a change order";
                case "1619":
                    return "Could not get change order numbering schemes";
                case "1620":
                    return "";
                case "1621":
                    return "";
                case "1622":
                    return "";
                case "1623":
                    return "";
                case "1624":
                    return "";
                case "1625":
                    return "";
                case "1626":
                    return "";
                case "1627":
                    return "";
                case "1628":
                    return "Cannot make item on change order editable";
                case "1629":
                    return "";
                case "1630":
                    return "The change order creator cannot have change requestor role revoked.";
                case "1631":
                    return "You must have the Change Requestor role on this change order\'s routing to perform the operation.";
                case "1632":
                    return "";
                case "1633":
                    return "Restrictions have occurred. More information available in SoapException detail.";
                case "1634":
                    return "You cannot add obsolete items to a change order";
                // The texts for 1635 to 1640 each name a resource identifier for a
                // numbering-scheme start-number or create failure rather than giving a sentence. A
                // caller that shows them will show those upper-case identifiers as they are.
                case "1635":
                    return "used as IDS_NUMBERINGSCHEME_GET_STARTNUMBER_FAILED in Change Order world.";
                case "1636":
                    return "used as IDS_NUMBERINGSCHEME_GET_STARTNUMBER_PROVIDER_ERROR in Change Order world.";
                case "1637":
                    return "used as IDS_NUMBERINGSCHEME_SET_STARTNUMBER_FAILED in Change Order world.";
                case "1638":
                    return "used as IDS_NUMBERINGSCHEME_SET_STARTNUMBER_PROVIDER_ERROR in Change Order world.";
                case "1639":
                    return "used as IDS_NUMBERINGSCHEME_SET_STARTNUMBER_LESS_ERROR in Change Order world.";
                case "1640":
                    return "used as IDS_CHANGEORDER_CREATE_FAILED in Change Order world.";
                case "1641":
                    return "Could not retreive rollback information.";
                case "1642":
                    return "";
                case "1643":
                    return "";
                case "1644":
                    return "";
                case "1645":
                    return "";
                case "1646":
                    return "Could not get item related user defined property definitions for change order type.";
                case "1647":
                    return "";
                case "1648":
                    return "";
                case "1649":
                    return "";
                case "1650":
                    return "Could not get item property definitions";
                case "1651":
                    return "Could not get user defined property definitions";
                case "1652":
                    return "";
                case "1653":
                    return "Unable to add user defined property definition to item";
                case "1654":
                    return "Unable to get properties by change order ID";
                case "1655":
                    return "Unable to get properties by change order ID and item ID";
                case "1656":
                    return "";
                // The markup folder codes come in identical pairs: 1658 and 1659 share one text,
                // and so do 1660 and 1661. The same is true of 1680 and 1681 for comments and 1684
                // and 1685 for markups, so the code number is the only way to tell each pair
                // apart.
                case "1657":
                    return "";
                case "1658":
                    return "Unable to get markup folder";
                case "1659":
                    return "Unable to get markup folder";
                case "1660":
                    return "Invalid markup folder";
                case "1661":
                    return "Invalid markup folder";
                case "1664":
                    return "";
                case "1665":
                    return "";
                // Codes 1666 to 1678 cover change-order workflows: getting and setting the
                // default, listing active workflows, reading workflow information, markup folder
                // IDs, a missing default (1674), and invalid workflow IDs, role IDs or active IDs.
                case "1666":
                    return "Unable to get default workflow";
                case "1667":
                    return "Unable to set default workflow";
                case "1668":
                    return "Unable to get all active workflows";
                case "1669":
                    return "Unable to get workflow info";
                case "1670":
                    return "Unable to get change order Markup folder ID";
                case "1671":
                    return "Unable to set change order Markup folder ID";
                case "1674":
                    return "No default workflow available";
                case "1675":
                    return "Invalid workflow ID pattern/format";
                case "1676":
                    return "Unable to get initial workflow";
                case "1677":
                    return "Invalid workflow role ID";
                case "1678":
                    return "Invalid workflow active ID";
                case "1679":
                    return "";
                case "1680":
                    return "Unable to add comment";
                case "1681":
                    return "Unable to add comment";
                case "1682":
                    return "Unable to get the change order markup folder configuration";
                case "1683":
                    return "Unable to set the change order markup folder configuration";
                case "1684":
                    return "Unable to add a markup";
                case "1685":
                    return "Unable to add a markup";
                // Code 1686 covers null message parts and 1687 a bad date format. Both are input
                // checks on the data a client sends.
                case "1686":
                    return "Message components are null";
                case "1687":
                    return "Bad date format";
                case "1688":
                    return "";
                case "1689":
                    return "";
                case "1690":
                    return "";
                case "1691":
                    return "";
                case "1809":
                    return "";
                case "1810":
                    return "";
                case "1811":
                    return "";
                case "1812":
                    return "";
                case "1813":
                    return "";
                case "1814":
                    return "";
                case "1815":
                    return "";
                case "1816":
                    return "";
                case "1817":
                    return "";
                case "1818":
                    return "";
                case "1819":
                    return "";
                case "1820":
                    return "";
                case "1821":
                    return "";
                case "1822":
                    return "";
                case "1823":
                    return "";
                case "1824":
                    return "";
                case "1825":
                    return "";
                case "1826":
                    return "";
                case "1827":
                    return "";
                case "1828":
                    return "";
                case "1829":
                    return "";
                case "1830":
                    return "";
                case "1831":
                    return "";
                case "1832":
                    return "";
                case "1833":
                    return "";
                case "1834":
                    return "";
                case "1835":
                    return "";
                case "1836":
                    return "";
                // The 2000 range covers libraries and published data. 2001 blocks a publish that
                // would overwrite existing data, and 2002 blocks a re-publish of out-of-date data.
                // 2010 to 2012 cover reading and writing library information and unknown library
                // IDs, and 2019 to 2021 cover bad aspect names, missing objects and a category
                // whose parent does not exist.
                case "2000":
                    return "";
                case "2001":
                    return "An attempt to publish new data failed because it would overwrite existing data";
                case "2002":
                    return "An attempt to re-publish data failed because it has become out of date.";
                case "2003":
                    return "";
                case "2010":
                    return "An error occurred while trying to write LibraryInfo object to library.";
                case "2011":
                    return "An error occurred while trying to read LibraryInfo object from library.";
                case "2012":
                    return "The specified library ID was not found.";
                case "2019":
                    return "The specified aspect name is either not supported or is being used improperly.";
                case "2020":
                    return "An attempt to get or delete the specified object data, or to get its version failed because no such object exists.";
                case "2021":
                    return "An attempt to add a child category failed because its parent does not exist.";
                case "2022":
                    return "";
                case "2023":
                    return "Unused";
                case "2024":
                    return "";
                case "2025":
                    return "Unused";
                case "2026":
                    return "Unused";
                case "2027":
                    return "";
                case "2028":
                    return "Unused";
                case "2029":
                    return "Unused";
                case "2030":
                    return "Unused";
                case "2031":
                    return "";
                case "2032":
                    return "Unused";
                case "2033":
                    return "Unused";
                case "2034":
                    return "Unused";
                case "2035":
                    return "Unused";
                case "2036":
                    return "Unused";
                case "2037":
                    return "";
                case "2038":
                    return "";
                case "2039":
                    return "";
                case "2040":
                    return "Unused";
                case "2041":
                    return "Unused";
                case "2042":
                    return "Unused";
                case "2043":
                    return "Unused";
                // Code 2044 is an argument check on the table-of-contents call. A null or empty
                // language string gives this code.
                case "2044":
                    return "A null or empty lang string was passed to GetTableOfContents";
                case "2045":
                    return "Unused";
                case "2050":
                    return "";
                case "2051":
                    return "";
                case "2052":
                    return "";
                case "2053":
                    return "";
                case "2054":
                    return "";
                case "2055":
                    return "";
                // Codes 2056 to 2078 are search query checks on the query XML: a bad query,
                // nothing to return, a return value that is incomplete, duplicated or missing, a
                // constraint without an operator or value, an unknown property, an unknown
                // category parameter, and a SQL error while the search runs (2076).
                case "2056":
                    return "Search was not called with proper query xml";
                case "2057":
                    return "Search did not specify anything to return";
                case "2058":
                    return "";
                case "2059":
                    return "";
                case "2060":
                    return "Search did not fully specify a return value";
                case "2061":
                    return "Search specified a duplicate reference in a return value";
                case "2062":
                    return "Search referenced a return value that does not exist";
                case "2063":
                    return "Search constraint did not specifiy an operator";
                case "2064":
                    return "Search constraint did not specify a value";
                case "2065":
                    return "";
                case "2066":
                    return "Search returns or is constrained by a a property that does not exist";
                case "2067":
                    return "";
                case "2068":
                    return "";
                case "2069":
                    return "";
                case "2070":
                    return "";
                case "2071":
                    return "";
                case "2072":
                    return "";
                case "2073":
                    return "";
                case "2074":
                    return "";
                case "2075":
                    return "";
                case "2076":
                    return "Search resulted in a SQL error";
                case "2077":
                    return "";
                case "2078":
                    return "Search contained an unknown category parameter";
                case "2079":
                    return "";
                // Codes 3000 and 3001 are schema and XML namespace errors for uploaded
                // definitions.
                case "3000":
                    return "Invalid schema";
                case "3001":
                    return "XML error - namespace is incorrect";
                case "3002":
                    return "";
                case "3003":
                    return "";
                case "3004":
                    return "";
                case "3005":
                    return "";
                case "3006":
                    return "";
                case "3007":
                    return "";
                case "3008":
                    return "";
                case "3009":
                    return "";
                // Code 3011 is an administrator setting that blocks manual lifecycle state
                // changes. State changes made by the system are not covered by this text.
                case "3011":
                    return "Manual lifecycle state changes are prohibited. Please contact your administrator.";
                case "3100":
                    return "";
                case "3101":
                    return "";
                case "3102":
                    return "";
                case "3104":
                    return "";
                case "3105":
                    return "";
                case "3106":
                    return "";
                case "3107":
                    return "";
                case "3108":
                    return "";
                case "3109":
                    return "";
                case "3110":
                    return "";
                case "3111":
                    return "";
                case "3115":
                    return "";
                case "3116":
                    return "";
                case "3120":
                    return "";
                case "3121":
                    return "";
                case "3122":
                    return "";
                case "3123":
                    return "";
                case "3124":
                    return "";
                case "3125":
                    return "";
                case "3126":
                    return "";
                case "3127":
                    return "";
                // Codes 3200 to 3217 check a lifecycle definition. State names must be unique, the
                // initial, from and to states must exist, a transition's from and to states must
                // differ, and each from-to pair must be unique. Display-name and description
                // resources must exist and some must not be empty, each state needs exactly one
                // default comment, rule properties must be valid, and the revision scheme format
                // has a maximum length.
                case "3200":
                    return "Lifecycle state name is not unique";
                case "3201":
                    return "Initial state does not exist in lifecycle states";
                case "3202":
                    return "From state does not exist in lifecycle states";
                case "3203":
                    return "To state does not exist in lifecycle states";
                case "3204":
                    return "From state and to state cannot be the same";
                case "3205":
                    return "Composite of StateTransition/FromState and StateTransition/ToState must be unique";
                case "3206":
                    return "Definition\'s display name resource doesn\'t exist";
                case "3207":
                    return "Definition\'s display name resource is empty";
                case "3208":
                    return "Definition\'s description resource doesn\'t exist";
                case "3209":
                    return "State\'s display name resource doesn\'t exist";
                case "3210":
                    return "State\'s display name resource is empty";
                case "3211":
                    return "State\'s description resource doesn\'t exist";
                case "3212":
                    return "Comment\'s value resource doesn\'t exist";
                case "3213":
                    return "One state has no default comment or has more than 1 default comment";
                case "3214":
                    return "Rule\'s property name is invalid";
                case "3215":
                    return "Rule\'s property definition cannot be found";
                case "3217":
                    return "The revision scheme format exceeded the max allowed length";
                case "3300":
                    return "";
                case "3304":
                    return "";
                case "3306":
                    return "";
                case "3307":
                    return "";
                case "3308":
                    return "";
                case "3309":
                    return "";
                case "3310":
                    return "";
                case "3311":
                    return "";
                case "3312":
                    return "";
                case "3313":
                    return "";
                case "3314":
                    return "";
                case "3315":
                    return "";
                case "3316":
                    return "";
                case "3321":
                    return "";
                case "3322":
                    return "";
                case "3330":
                    return "";
                case "3331":
                    return "";
                case "3333":
                    return "";
                case "3334":
                    return "";
                case "3335":
                    return "";
                case "3336":
                    return "";
                case "3337":
                    return "";
                case "3338":
                    return "";
                case "3339":
                    return "";
                case "3340":
                    return "";
                case "3341":
                    return "";
                case "3342":
                    return "";
                case "3343":
                    return "";
                case "3344":
                    return "";
                case "3345":
                    return "";
                case "3346":
                    return "";
                case "3400":
                    return "";
                case "3401":
                    return "";
                case "3402":
                    return "";
                case "3403":
                    return "";
                case "3404":
                    return "";
                case "3405":
                    return "";
                case "3406":
                    return "";
                case "3407":
                    return "";
                case "3408":
                    return "";
                // Codes 3409 to 3431 check revision schemes. The referenced sequence must exist,
                // there must be more than one label, exactly one default label and exactly one
                // default comment, labels must fit the pattern, and no label may contain the
                // separator. For example, a scheme whose labels include the separator character is
                // rejected with 3431.
                case "3409":
                    return "The sequence the definition refers to does not exist";
                case "3410":
                    return "";
                case "3411":
                    return "";
                case "3412":
                    return "";
                case "3413":
                    return "";
                case "3414":
                    return "";
                case "3415":
                    return "";
                case "3416":
                    return "";
                case "3417":
                    return "";
                case "3418":
                    return "";
                case "3419":
                    return "The number of labels should be more than 1";
                case "3420":
                    return "no or more than one default label";
                case "3421":
                    return "";
                case "3422":
                    return "Label does not meet the pattern";
                case "3423":
                    return "";
                case "3424":
                    return "";
                case "3425":
                    return "";
                case "3426":
                    return "";
                case "3427":
                    return "";
                case "3428":
                    return "";
                case "3429":
                    return "no or more than 1 default comment";
                case "3430":
                    return "";
                case "3431":
                    return "separator exists in revision labels";
                case "3432":
                    return "";
                case "3433":
                    return "";
                case "3434":
                    return "";
                case "3500":
                    return "";
                case "3501":
                    return "";
                case "3502":
                    return "";
                case "3503":
                    return "";
                case "3504":
                    return "";
                case "3505":
                    return "";
                case "3506":
                    return "";
                case "3507":
                    return "";
                case "3508":
                    return "";
                case "3509":
                    return "";
                case "3510":
                    return "";
                case "3511":
                    return "";
                case "3512":
                    return "";
                case "3513":
                    return "";
                case "3514":
                    return "";
                case "3515":
                    return "";
                case "3516":
                    return "";
                case "3517":
                    return "";
                case "3518":
                    return "";
                case "3519":
                    return "";
                // Codes 3600 to 3605 cover property sets and behaviors: an invalid property set
                // ID, a missing behavior class name, property definitions that can't be assigned,
                // a missing display name, and more than one default behavior.
                case "3600":
                    return "Invalid property set ID";
                case "3601":
                    return "Beahvior class name is not available";
                case "3603":
                    return "Can not assign property definitions";
                case "3604":
                    return "Property definition display name is not provided";
                case "3605":
                    return "More than one default behavior found";
                case "3700":
                    return "";
                case "3701":
                    return "";
                case "3702":
                    return "";
                case "3703":
                    return "";
                case "3704":
                    return "";
                case "3705":
                    return "";
                case "3706":
                    return "";
                case "3707":
                    return "";
                case "3708":
                    return "";
                case "3709":
                    return "";
                case "3710":
                    return "";
                // Codes 3711 and 3800 to 3803 check category definitions: a valid name, a display
                // name, a valid color, a known behavior class and every required behavior.
                case "3711":
                    return "Category name is invalid";
                case "3800":
                    return "Category display name is not provided";
                case "3801":
                    return "Category color is invalid";
                case "3802":
                    return "Supported behavior class is unknown";
                case "3803":
                    return "Required behavior is missing";
                case "3804":
                    return "";
                case "3805":
                    return "";
                case "3806":
                    return "";
                case "3900":
                    return "";
                case "3901":
                    return "";
                case "3902":
                    return "";
                case "3903":
                    return "";
                case "3904":
                    return "";
                case "3905":
                    return "";
                case "3906":
                    return "";
                case "3907":
                    return "";
                case "3908":
                    return "";
                case "3909":
                    return "";
                case "3910":
                    return "";
                case "3911":
                    return "";
                case "3912":
                    return "";
                case "3913":
                    return "";
                case "3914":
                    return "";
                case "3915":
                    return "";
                case "3916":
                    return "";
                case "3917":
                    return "";
                case "3918":
                    return "";
                case "3919":
                    return "";
                case "3920":
                    return "";
                case "3921":
                    return "";
                case "3922":
                    return "";
                case "3923":
                    return "";
                // The 3924 text is three lines separated by \n. It explains that some file
                // properties of an outside CAD application are read-only and can't be mapping
                // targets, and adds remarks about clients and later releases. All of it is
                // returned as one string, so a display shows the remarks as well.
                case "3924":
                    return "Certain Inventor file properties are read-only. Trying to write to them will throw exceptions (from Inventor APIs), so we should not allow mappings TO them.\nThis message will probably never get used, since the client should not allow users to create such a mapping.\nThis is a temporary solution for the May 2008 release.  The property subsystem should account for read-only properties in the Sydney release, thus removing the need for this Inventor-specific logic";
                case "3925":
                    return "";
                case "3926":
                    return "";
                // Codes 3927 to 3932 are property value rules. A value list must have no
                // duplicates and must include the default, only some definitions can be mapping
                // sources (3929) or targets (3930), a new constraint or default value must fit the
                // existing ones, and a list-type property accepts only values from its list.
                case "3927":
                    return "Property list values contains duplicates";
                case "3928":
                    return "Property list does not include a default value";
                case "3929":
                    return "Not all property definitions can be used as from mapping targets.";
                case "3930":
                    return "Not all property definitions can be used as to mapping targets.";
                case "3931":
                    return "New constraint can\'t be added or new default value can\'t be updated if the default value is not compliant with it.";
                case "3932":
                    return "The updated property value must be one of the value list for property definition of list type.";
                case "3933":
                    return "";
                case "4000":
                    return "";
                case "4001":
                    return "";
                case "4002":
                    return "";
                case "4003":
                    return "";
                case "4004":
                    return "";
                // Codes 4100 to 4108 check numbering-scheme XML. Names must be non-empty and
                // unique, there must be exactly one default scheme (4102 for none, 4103 for more
                // than one), namespaces must be non-empty, field indexes valid, at least one field
                // present, and resources must exist with unique keys.
                case "4100":
                    return "XML error - numbering scheme name is empty";
                case "4101":
                    return "XML error - numbering scheme name is not unique";
                case "4102":
                    return "XML error - default numbering scheme is not found";
                case "4103":
                    return "XML error - more than one default numbering scheme is found";
                case "4104":
                    return "XML error - numbering scheme namespace is empty";
                case "4105":
                    return "XML error - numbering scheme field index is invalid";
                case "4106":
                    return "XML error - numbering scheme must contain at least one field";
                case "4107":
                    return "XML error - numbering scheme resource couldn\'t be found";
                case "4108":
                    return "XML error - numbering scheme has duplicate resource key";
                // Codes 4200 and 4201 are the general forms, an invalid XML namespace and a
                // validation error, used alongside the more specific checks above.
                case "4200":
                    return "Invalid xml namespace";
                case "4201":
                    return "Validation error";
                case "4400":
                    return "";
                case "4401":
                    return "";
                case "4402":
                    return "";
                case "4403":
                    return "";
                case "4405":
                    return "";
                case "4407":
                    return "";
                case "4408":
                    return "";
                case "4410":
                    return "";
                case "4411":
                    return "";
                case "4412":
                    return "";
                case "4413":
                    return "";
                case "4414":
                    return "";
                case "4415":
                    return "";
                case "4416":
                    return "";
                case "4417":
                    return "";
                case "4418":
                    return "";
                case "4419":
                    return "";
                case "4420":
                    return "";
                case "4421":
                    return "";
                case "4423":
                    return "";
                case "4424":
                    return "";
                case "4425":
                    return "";
                // Codes 4500 and 4501 cover lookups of an unknown property definition and an
                // unknown content source.
                case "4500":
                    return "Unknown property definition";
                case "4501":
                    return "Unknown content source";
                // Code 4600 requires system names set through the API to be GUIDs in the "D"
                // format, the 32 hex digits in hyphen-separated groups that Guid.ToString("D")
                // produces, such as 00000000-0000-0000-0000-000000000000 without braces. A braced
                // or unhyphenated GUID string breaks this rule.
                case "4600":
                    return "Systems names set through the API must be a GUID, \"D\" format.";
                case "4601":
                    return "";
                case "4602":
                    return "";
                case "8000":
                    return "";
                case "8001":
                    return "";
                case "8002":
                    return "";
                case "8003":
                    return "";
                case "8004":
                    return "";
                case "8005":
                    return "";
                case "8006":
                    return "";
                case "8007":
                    return "";
                case "8008":
                    return "";
                // Reached for every code not listed above, for null, and for any text that differs
                // from a label at all, such as leading zeros or spaces. For example, "105", "0300"
                // and "abc" all end here. The result equals the text of the many listed codes that
                // have no description, so it does not show whether the code is known.
                default:
                    return "";
            }
        }
    }
}
