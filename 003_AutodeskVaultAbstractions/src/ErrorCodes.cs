/*
 * Turns a numeric error code carried in an exception's message into readable text for display.
 * DisplayErrorMessage first passes the exception to the replaceable WriteExceptionInfo hook. For
 * three restriction codes on a SOAP exception, it then reads restriction codes out of the
 * exception's Detail XML and looks each one up with GetRestrictionName and
 * GetRestrictionDescription. Next it looks up the main code with GetErrorName and
 * GetErrorDescription, and joins the caller's text, the raw message and the looked-up text into
 * one trimmed string. The four lookup methods are pure switch tables over code strings. Error
 * codes and restriction codes are separate numbering spaces, so the same digits can mean different
 * things in each pair of tables.
 */
using System;
using System.Linq;
using System.Web.Services.Protocols;
using System.Xml;

namespace Autodesk.Vault.Abstractions
{
    /// <summary>
    /// Every member is static, so the lookup tables and the WriteExceptionInfo hook are shared by
    /// all callers in the process. Replacing the hook changes what happens on every later
    /// DisplayErrorMessage call, from any thread, not just for the code that assigned it.
    /// </summary>
    public static class ErrorCodes
    {
        /// <summary>
        /// Builds and returns the display string; nothing is shown here. exceptionFromVault must
        /// not be null: the default hook and the type test tolerate null, but reading its Message
        /// does not. The Message is expected to be exactly a code string such as "1008"; any other
        /// text falls through every lookup table unchanged. When message is given it leads the
        /// result. A null message only leaves leading line breaks, which the final Trim removes.
        /// </summary>
        public static string DisplayErrorMessage(Exception exceptionFromVault, string message = null, string title = null
            , bool showErrorDialog = true)
        {
            // Runs before any parsing, so the hook sees every exception, including ones whose
            // detail XML later fails to parse. The field must stay non-null, because it is invoked
            // without a check; a null hook throws here before any text is built.
            WriteExceptionInfo(exceptionFromVault);

            // Starts empty, so a non-SOAP exception, a code outside the restriction list, or a
            // parse failure all leave no restriction lines. string.Join over an empty array yields
            // an empty string, which the later Trim removes along with the line break before it.
            var restrictions = new string[] { };
            // The whole detail walk sits in a try. A missing Detail or a missing node along the
            // path makes an indexer return null, and the next member access then throws. The empty
            // catch keeps the empty array, because ToArray never completed and the assignment to
            // restrictions never ran, so a partial list can never be shown.
            try
            {
                // Only a SoapException carries the Detail XML that holds restriction entries.
                // Other exception types skip straight to the code lookup, and their display never
                // contains restriction lines.
                if (exceptionFromVault is SoapException soapExceptionFromVault)
                {
                    // An exact, case-sensitive match on the whole message: "1092", "1387" and
                    // "1633" are the only codes whose detail is read. Codes "282" and "308" also
                    // map to the name RestrictionsOccurred in GetErrorName but are not in this
                    // list, so their detail is never parsed. A message with extra text or
                    // whitespace, such as " 1092", does not match either.
                    if (new[] { "1092", "1387", "1633" }.Contains(exceptionFromVault.Message))
                    {
                        // XmlNode's string indexer returns the first child element with that
                        // qualified name, prefix included, so the detail must use the sl prefix
                        // literally. Each sl:restriction child contributes its sl:code attribute,
                        // and GetAttribute returns an empty string when the attribute is absent.
                        // Non-element children are dropped by the as-cast and the null filter.
                        // Example: code "1001" becomes "1001 FileCheckedOut", a line break, then
                        // "Operation cannot be performed because the file is checked out."; an
                        // unknown code "9999" becomes "9999 9999" followed by a line break and
                        // nothing else.
                        restrictions = soapExceptionFromVault.Detail["sl:sldetail"]["sl:restrictions"].ChildNodes.Cast<XmlNode>()
                            .Where(x => x.Name == "sl:restriction")
                            .Select(x => x as XmlElement)
                            .Where(x => x != null)
                            .Select(x => x.GetAttribute("sl:code"))
                            .Select(x => $"{x} {GetRestrictionName(x)}{Environment.NewLine}{GetRestrictionDescription(x)}")
                            .ToArray();
                    }
                }
            }
            catch
            {
            }

            // Joins name, description and restriction lines with Environment.NewLine, and Trim
            // drops the breaks that empty parts leave at the end. Example: message "1008" gives
            // "AddFileExists", a break, "Cannot add file because file exists.", a break and an
            // empty join; after Trim only the two text lines remain. For a message that is not a
            // code, such as "Timeout", the lookups yield "Timeout" and "", so the trimmed value is
            // just "Timeout".
            var errorNameAndDescription = $"{GetErrorName(exceptionFromVault.Message)}{Environment.NewLine}{GetErrorDescription(exceptionFromVault.Message)}{Environment.NewLine}{string.Join(Environment.NewLine, restrictions)}".Trim();
            // Joins the caller text, two breaks, the raw message, two breaks and the looked-up
            // text, then trims the whole string. The looked-up text is left out when it equals the
            // raw message after Environment.NewLine is turned into "\n" on both sides, so a
            // message that is not a known code appears once rather than twice. Example: message
            // null and exception message "157" give "157", a blank line, then
            // "AdministratorCannotBeRemoved". With exception message "Timeout", the result is just
            // "Timeout".
            return $"{message ?? ""}{Environment.NewLine}{Environment.NewLine}{exceptionFromVault.Message}{Environment.NewLine}{Environment.NewLine}{(exceptionFromVault.Message.Replace(Environment.NewLine, "\n") != errorNameAndDescription.Replace(Environment.NewLine, "\n") ? errorNameAndDescription : "")}".Trim();
        }

        /// <summary>
        /// Maps an error code string to its symbolic name with a string switch, which matches
        /// exact, case-sensitive text only. Any code not listed, including gaps such as "101" or
        /// "104", is returned unchanged. A null code returns null, because a switch on a null
        /// string matches no case and falls to the final return. Several names repeat under
        /// different codes, so a name cannot be turned back into a unique code; callers that branch
        /// on the outcome should compare codes, not names.
        /// </summary>
        public static string GetErrorName(string errorNumber)
        {
            // C# rejects duplicate case labels, so each code string appears at most once in this
            // switch. Adding a code that is already present fails to compile rather than silently
            // shadowing the first entry. The order of cases has no effect on matching.
            switch (errorNumber)
            {
                // Code "0" is matched as text like any other. Numeric variants such as "00" are
                // not normalised and fall through to the raw return, so they display as the bare
                // string.
                case "0": // UnspecifiedSystemException
                    return $"UnspecifiedSystemException";
                // Codes 100 to 234 return mostly database, vault and server-setup names. Example:
                // "100" yields "CreateKnowledgeVaultDatabase". DisplayErrorMessage with no caller
                // text then returns "100", a blank line, that name, and "Error creating the
                // knowledge vault." from GetErrorDescription. An unlisted number in this range,
                // such as "101", gets itself back as its name and no description, so its display
                // is only "101".
                case "100":
                    return $"CreateKnowledgeVaultDatabase";
                case "102":
                    return $"DatabaseExists";
                case "103":
                    return $"DatabaseFull";
                case "106":
                    return $"TransactionInvalidPrincipal";
                case "108":
                    return $"TransactionManagementError";
                case "109":
                    return $"DatabaseError";
                case "111":
                    return $"BadResourceRelativePath";
                case "114":
                    return $"CreateSystemMasterDatabase";
                case "130":
                    return $"UnknownVersion";
                case "131":
                    return $"InvalidAdminDbLogin";
                case "132":
                    return $"DirectoryNotEmpty";
                case "133":
                    return $"KnowledgeVaultDoesNotExist";
                case "134":
                    return $"KnowledgeVaultsAttached";
                case "137":
                    return $"IllegalInputParam";
                case "138":
                    return $"IllegalDatabaseName";
                case "139":
                    return $"IllegalPath";
                case "140":
                    return $"DuplicatePath";
                case "143":
                    return $"UserAlreadyExists";
                case "144":
                    return $"DbFileAlreadyExists";
                case "146":
                    return $"MigrationPathNotFound";
                case "147":
                    return $"PathTooLong";
                case "148":
                    return $"UnsupportedProduct";
                case "150":
                    return $"KnowledgeVaultMasterDoesNotExist";
                case "152":
                    return $"IllegalRestoreDBLocation";
                case "153":
                    return $"InvalidBackupDirectory";
                case "154":
                    return $"InvalidUserId";
                // IllegalNullParam is also returned for "1080" and "1657". The three codes share
                // the name, but GetErrorDescription gives "155" and "1080" differently worded
                // sentences and gives "1657" an empty one, so the display for "1657" ends at the
                // name.
                case "155":
                    return $"IllegalNullParam";
                case "157":
                    return $"AdministratorCannotBeRemoved";
                // CircularReference is also the name for "1391" and "1835". All three have empty
                // descriptions, so their displays consist of only the code, a blank line and this
                // name, and they differ only in the code line.
                case "158":
                    return $"CircularReference";
                // BadId is returned here and again for "1300". A caller that branches on the
                // returned name cannot tell the two apart. The descriptions also differ: "160" has
                // none, while "1300" has a sentence about a bad item revision or user ID.
                case "160":
                    return $"BadId";
                case "164":
                    return $"MigrationXmlError";
                case "165":
                    return $"KnowledgeLibraryDoesNotExist";

                case "167":
                    return $"AttachWrongDatabaseType";
                case "171":
                    return $"DuplicateLibraryGuid";
                case "173":
                    return $"ReadOnlyFile";
                case "174":
                    return $"InvalidDatabaseCollation";
                case "175":
                    return $"InsufficientFilePermissions";
                case "176":
                    return $"GroupDoesNotExist";
                case "179":
                    return $"IOError";
                case "180":
                    return $"FileDoesNotExist";
                // Codes 185 to 194 name backup and restore increment conditions, and all their
                // descriptions are empty. DisplayErrorMessage therefore shows only the code and
                // the name; for example "186" displays as "186", a blank line and
                // "IncRestoreInEligibleForAdminDataDirty". Code 195 is not listed and displays as
                // the bare number.
                case "185":
                    return $"IncrementTurnedOff";
                case "186":
                    return $"IncRestoreInEligibleForAdminDataDirty";
                case "187":
                    return $"IncRestoreInEligibleForUserDataDirty";
                case "188":
                    return $"IncRestoreInEligibleForBadStateId";
                case "189":
                    return $"IncBackupInEligibleForAdminDataDirty";
                case "190":
                    return $"IncBackupInEligibleForUserDataNotdirty";
                case "191":
                    return $"IncBackupInEligibleForFullBackupUndone";
                case "192":
                    return $"MissingBackupPackages";
                case "193":
                    return $"ContentfileWrongFormatted";
                case "194":
                    return $"IncRestoreInEligibleForWrongIncrement";
                case "196":
                    return $"LibraryPartitionDoesNotExist";
                case "197":
                    return $"LibraryPartitionUpdateDoesNotExist";
                case "198":
                    return $"DatabaseServerNotCompatible";
                case "199":
                    return $"SystemTypeNotEditable";
                // Codes 200 to 217 cover site, replication and vault configuration names. "202" is
                // one of the few here with a long description, which DisplayErrorMessage appends
                // whole on the line after the name. Missing numbers such as 203, 206, 209 and 210
                // return unchanged.
                case "200":
                    return $"NonmemberSite";
                case "201":
                    return $"DatabaseLocked";
                case "202":
                    return $"MultisiteNotEnabled";
                case "204":
                    return $"InvalidSiteName";
                case "205":
                    return $"CouldNotReplicate";
                case "207":
                    return $"NoFilestore";
                case "208":
                    return $"InvalidVaultSite";
                case "211":
                    return $"VaultDisabled";
                case "212":
                    return $"FileStoreMismatch";
                case "213":
                    return $"OrphanedMetaData";
                case "214":
                    return $"RoleDoesNotExist";
                case "215":
                    return $"InvalidSystemDbLogin";
                case "216":
                    return $"GroupAlreadyExists";
                case "217":
                    return $"DuplicateVaultGuid";
                case "221":
                    return $"AddRelationshipClassFailure";
                case "222":
                    return $"ChecksumValidationFailure";
                case "223":
                    return $"RestoringUnsupportedProducts";
                case "224":
                    return $"InvalidServiceExtensionConfig";
                case "226":
                    return $"LuceneSearchError";
                case "227":
                    return $"LuceneIndexingError";
                case "228":
                    return $"InvalidServiceExtensionMethod";
                case "230":
                    return $"PropertyParsingFailed";
                // DatabaseDeadlock has the same description text as "109", "Generic error for
                // unexpected database issues.". When displayed, the two codes therefore differ
                // only in their code line and name.
                case "231":
                    return $"DatabaseDeadlock";
                case "232":
                    return $"ConfigurationError";
                case "233":
                    return $"DatabaseLogFull";
                // ArraysOfDifferentSizes is also returned for "1082". The descriptions are worded
                // differently ("Input arrays were of different lengths." versus "The input arrays
                // were not of the same size"), so output for the two codes is not identical even
                // though the names match.
                case "234":
                    return $"ArraysOfDifferentSizes";
                case "236":
                    return $"UnsupportedParameterType";
                case "237":
                    return $"DuplicateQueuedEvent";
                case "238":
                    return $"InvalidEventClass";
                case "239":
                    return $"UnreserveEventFailed";
                case "240":
                    return $"JobQueueDisabled";
                case "241":
                    return $"UnsupportedOperation";
                // Codes 242 to 262 return property-definition and mapping names, and every one of
                // them has an empty description. For each, the display text is the code, a blank
                // line and the name alone. Code 254 is not listed and returns unchanged.
                case "242":
                    return $"DuplicatePropertiesCannotBeToSamePropertyDef";
                case "243":
                    return $"PropertiesCannotHaveTheSamePriority";
                case "244":
                    return $"FailedToLoadPropertyProviderForProp";
                case "245":
                    return $"InvalidPropertyForPropertyProvider";
                case "246":
                    return $"IncompatiblePropertyDataTypes";
                case "247":
                    return $"CannotCreateNewForProperty";
                case "248":
                    return $"PropertyDoesNotSupportMappingDir";
                case "249":
                    return $"InvalidEntityClassId";
                case "250":
                    return $"CannotFindPropertyDefBySystemName";
                case "251":
                    return $"CannotCreatePropertyDef";
                case "252":
                    return $"CannotCreatePropertyDef_DisplayNameExists";
                case "253":
                    return $"PropertyDefIdDoesNotExist";
                case "255":
                    return $"PropertyDefIsNotMappedToEntityClass";
                case "256":
                    return $"SystemPropertyDefsCannotChangeThierEnitityClassMappings";
                case "257":
                    return $"CannotDeleteMappingsWhichAreInUseByEnts";
                case "258":
                    return $"PropertyDefDisplayNameExist";
                case "259":
                    return $"ContentSourcePropertyDefIdDoesNotExist";
                case "260":
                    return $"SystemPropertyDefsCannotBeDeleted";
                case "261":
                    return $"PropertyDefsCannotBeDeletedWithEntityRefs";
                case "262":
                    return $"CtntSrcPropProviderNotFound";
                // Codes 263 to 275 name numbering-scheme failures. The same names recur under
                // "1605" and "1614" to "1625" for change orders; for example "269" and "1621" both
                // yield "ActivateNumberingSchemeFailed". Only the code line tells the two groups
                // apart in a display.
                case "263":
                    return $"BadNumberingSchemeId";
                case "264":
                    return $"NumberingSchemeIsDefault";
                case "265":
                    return $"DuplicateNumberSchemeName";
                case "266":
                    return $"NumberingSchemeInUse";
                case "267":
                    return $"LastNumberingSchemeCannotBeRemoved";
                case "268":
                    return $"GetNumberingSchemesBySchemeStatusFailed";
                case "269":
                    return $"ActivateNumberingSchemeFailed";
                case "270":
                    return $"DeactivateNumberingSchemeFailed";
                case "271":
                    return $"SetDefaultNumberingSchemeFailed";
                case "272":
                    return $"AddNumberingSchemeFailed";
                case "273":
                    return $"UpdateNumberingSchemeFailed";
                case "274":
                    return $"DeleteNumberingSchemeFailed";
                case "275":
                    return $"DeleteNumberingSchemeUnconditionalFailed";
                case "276":
                    return $"MethodNotSupportedWithBaseVaultServer";
                case "277":
                    return $"PropertyDefRequiresEntityClassMapping";
                case "278":
                    return $"PropertyDefDefaultValuesNotSupported";
                case "279":
                    return $"InvalidEntityClassName";
                case "280":
                    return $"OnlyReadMappingsSupported";
                case "281":
                    return $"CreateNewPropertyMappingsNotSupported";
                // One of five codes that yield "RestrictionsOccurred", the others being "308",
                // "1092", "1387" and "1633". Only the last three trigger restriction parsing in
                // DisplayErrorMessage. A SOAP exception with code "282" therefore shows this name
                // and "Restrictions occurred" but no restriction list, even if its detail holds
                // entries.
                case "282":
                    return $"RestrictionsOccurred";
                case "283":
                    return $"BadEntityId";
                case "284":
                    return $"EntityClassDoesNotSupportMapping";
                case "285":
                    return $"EntityClassDoesNotSupportMappingToCSType";
                case "286":
                    return $"MigrationInProgress";
                case "287":
                    return $"EntityClassDoesNotSupportLinks";
                case "288":
                    return $"AddLinkFailed";
                case "289":
                    return $"CreateNewAndDefaultMappingTypeNotSupported";
                case "290":
                    return $"UserDefinedPropertyListValuesNotSupported";
                case "291":
                    return $"UserDefinedPropertyConstraintsNotSupported";
                case "292":
                    return $"UserDefinedPropertyWithoutCSMappingsNotSupported";
                case "293":
                    return $"UserDefinedPropertyInitialValuesNotSupported";
                case "294":
                    return $"LegacyOperationBlocked";
                case "296":
                    return $"DatabaseCopyFileFailed";
                case "297":
                    return $"DatabaseOffline";
                case "299":
                    return $"CannotUnzip";
                // Codes 300 to 323 return sign-in, permission and licensing names. Example: "301"
                // displays as "301", a blank line, "InvalidUserPassword", then "Username and/or
                // Password is invalid, so user cannot be authenticated.".
                case "300":
                    return $"BadAuthenticationToken";
                case "301":
                    return $"InvalidUserPassword";
                case "302":
                    return $"UserNotVaultMember";
                case "303":
                    return $"PermissionDenied";
                case "304":
                    return $"UserIsDisabled";
                case "306":
                    return $"IncompatibleKnowledgeVault";
                case "307":
                    return $"IncompatibleKnowledgeMaster";
                // Same name as "282" but with an empty description and no restriction parsing, so
                // "308" displays as the code followed by "RestrictionsOccurred" and nothing more.
                case "308":
                    return $"RestrictionsOccurred";
                case "309":
                    return $"FeatureNotAvailable";
                case "310":
                    return $"IncompatibleKnowledgeLibrary";
                case "311":
                    return $"InvalidAuthType";
                case "312":
                    return $"WinAuthUserNotFound";
                case "313":
                    return $"WinAuthAnonymousIdentity";
                // Codes 314 to 317 are not listed between "313" and "318". They fall through to
                // the raw return and display as the bare number with no name line.
                case "318":
                    return $"WinAuthFailed";
                case "319":
                    return $"LicensingError";
                case "320":
                    return $"PermissionTamperingDetected";
                case "321":
                    return $"WorkgroupDoesNotHaveAdminOwnership";
                case "322":
                    return $"WorkgroupDoesNotHaveObjectOwnership";
                case "323":
                    return $"WorkgroupIsSubscriber";
                case "370":
                    return $"OwnedButNotSynced";
                // Codes 400 to 409 name routing errors. Codes "400" to "407" have descriptions.
                // "408" and "409" have empty ones and display as code plus name only.
                case "400":
                    return $"DuplicateRoutingName";
                case "401":
                    return $"IncompleteRouting";
                case "402":
                    return $"DeactivateRoutingFailed";
                case "403":
                    return $"DeleteRoutingFailed";
                case "404":
                    return $"SetDefaultRoutingFailed";
                // ActionDenied is also returned for "1601". That code's description is the single
                // word "OBSOLETE", so the same name can be followed by quite different text
                // depending on the code.
                case "405":
                    return $"ActionDenied";
                case "406":
                    return $"ActionAlreadyPerformed";
                case "407":
                    return $"BadRoutingName";
                case "408":
                    return $"BadRoutingNameLength";
                case "409":
                    return $"InvalidWorkFlow";
                // Codes 501 to 506 cover e-mail sending and 600 to 603 cover job handling. Every
                // one of them has an empty description, so each display ends at the name, and
                // numbers 507 to 599 return unchanged.
                case "501":
                    return $"FailureToLoadEmailHandler";
                case "502":
                    return $"ErrorSendingEmail";
                case "503":
                    return $"ErrorInitializeEmailhandler";
                case "504":
                    return $"EmailIsConfiguredAsDisabled";
                case "505":
                    return $"InvalidAttachmentStream";
                case "506":
                    return $"InvalidAttachmentName";
                case "600":
                    return $"JobConfigurationError";
                case "601":
                    return $"FailureToLoadJobHandler";
                case "602":
                    return $"DuplicateJobHandlerIdFound";
                case "603":
                    return $"JobIdNotFound";

                // Codes 700 to 709 name custom entity operations, all with empty descriptions.
                // This class has no reverse lookup, so code that must react to one of these cases
                // has to compare the code string, not the returned name.
                case "700":
                    return $"AddCustomEntityDefFailed";
                case "701":
                    return $"AddCustomEntityFailed";
                case "702":
                    return $"DeleteCustomEntityRestrictionsOccurred";
                case "703":
                    return $"DeleteCustomEntityDefFailed";
                case "704":
                    return $"UpdateCustomEntityFailed";
                case "705":
                    return $"UpdateCustomEntityDefFailed";
                case "706":
                    return $"DuplicateCustomEntityDefName";
                case "707":
                    return $"CustomEntityDefDisplayNameExceedsMaxLength";
                case "708":
                    return $"InvalidCustomEntityDefDisplayName";
                case "709":
                    return $"CustomEntityNameExceedsMaxLength";

                // Codes 1000 to 1141 return file, folder, label and property names. These numbers
                // are error codes. GetRestrictionName uses the same digits for unrelated meanings,
                // so "1000" is BadFolderId here but FileDependantParents as a restriction code.
                case "1000":
                    return $"BadFolderId";
                case "1001":
                    return $"GetLatestVersionFailed";
                case "1002":
                    return $"GetVersionsFailed";
                case "1003":
                    return $"BadFileId";
                case "1004":
                    return $"CheckoutFailed";
                case "1005":
                    return $"CheckinFailed";
                case "1006":
                    return $"UndoCheckoutFailed";
                case "1007":
                    return $"BadVersionId";
                case "1008":
                    return $"AddFileExists";
                case "1009":
                    return $"AddFileFailed";
                case "1010":
                    return $"NOT USED ANYMORE.";
                case "1011":
                    return $"AddFolderExists";
                case "1012":
                    return $"AddFailedCreateFolder";
                case "1013":
                    return $"GetFileFailed";
                case "1014":
                    return $"MakeVersionFailed";
                case "1015":
                    return $"DeleteFileWithDependencies";
                case "1016":
                    return $"UndoCheckoutWrongUser";
                case "1017":
                    return $"UndoCheckoutWrongFolder";
                case "1018":
                    return $"CheckinNotCheckedOut";
                case "1019":
                    return $"CheckinWrongUser";
                case "1020":
                    return $"CheckinWrongFolder";
                case "1021":
                    return $"CheckoutAlreadyCheckedOut";
                case "1022":
                    return $"SelfDependency";
                case "1023":
                    return $"MakeFolderFailed";
                case "1024":
                    return $"GetFolderFailed";
                case "1025":
                    return $"GetRootFailed";
                case "1026":
                    return $"LibraryProjectExistsForFileId";
                case "1027":
                    return $"LibraryProjectExistsForId";
                case "1028":
                    return $"MoveFileFailed";
                case "1029":
                    return $"MoveFileExists";
                case "1030":
                    return $"ShareFileExists";
                case "1031":
                    return $"DuplicatePropertyDefName";
                case "1034":
                    return $"RenameFailed";
                // The returned name ends in a space. The space stays in the display text, because
                // the Trim in DisplayErrorMessage only strips the ends of the whole string and the
                // name sits in the middle. A caller comparing names must include that space for
                // the comparison to match.
                case "1035":
                    return $"MakeDefinitionFailed ";
                case "1036":
                    return $"GetAllPropertyDefinitionsFailed";
                case "1037":
                    return $"GetAllPropertyDefinitinsExtendedFailed";
                // The two asterisks are part of the returned name. No code strips them, so they
                // appear in the display output exactly as written.
                case "1038":
                    return $"**GetFileVersionsByPropertySearchConditionsFailed";
                case "1041":
                    return $"GetPropertiesFailed";
                case "1042":
                    return $"AddFolderChildRootInvalid";
                case "1043":
                    return $"AddFolderLibraryRelationshipInvalid";
                case "1044":
                    return $"ConcurrentShareFailed";
                case "1045":
                    return $"ConcurrentMoveFailed";
                case "1046":
                    return $"FolderCharacterLengthInvalid";
                case "1047":
                    return $"DependentExistsAttachmentFailed";
                case "1048":
                    return $"RenameFailedDependentParentItemsLinked";
                case "1049":
                    return $"RenameFailedDependentParentItemsAttached";
                case "1050":
                    return $"DeleteFileFailedRestrictions";
                case "1051":
                    return $"DeleteFileFailedUnconditionalRestrictions";
                case "1052":
                    return $"DeleteFileFailed";
                case "1053":
                    return $"DeleteFolderFailedRestrictions";
                case "1054":
                    return $"DeleteFolderFailedUnconditionalRestrictions";
                case "1055":
                    return $"DeleteFolderFailed";
                // Like "1035", this name carries a trailing space into the display text. The
                // description for this code gives the rule the caller broke: the keep count must
                // be at least 1 and the minimum age at least 0.
                case "1056":
                    return $"PurgeBadParam ";
                case "1057":
                    return $"PurgeFailed";
                case "1058":
                    return $"UniqueFileNameRequiredViolated";
                case "1059":
                    return $"UpdateFolderFailed";
                case "1060":
                    return $"UpdateFolderExists";
                case "1061":
                    return $"BadLabelId";
                case "1062":
                    return $"BadLabelName";
                case "1063":
                    return $"DuplicateLabel";
                case "1064":
                    return $"MakeLabelFailed";
                case "1065":
                    return $"GetAllFilesFailed";
                case "1066":
                    return $"BadPropertyGroupId";
                case "1067":
                    return $"PropertyGroupExists";
                case "1069":
                    return $"PropertyGroupEmpty";
                case "1072":
                    return $"DeletePropertyGroupFailed";
                case "1073":
                    return $"MoveFolderFailed";
                case "1074":
                    return $"MoveFolderExists";
                case "1075":
                    return $"MoveFolderDescendentCheckedOut";
                case "1076":
                    return $"MoveFolderChildRootInvalid";
                case "1077":
                    return $"MoveFolderLibraryRelationshipInvalid";
                case "1078":
                    return $"FolderNameInvalid";
                case "1079":
                    return $"FolderFullNameTooLong";
                case "1080":
                    return $"IllegalNullParam";
                case "1081":
                    return $"BadDate";
                case "1082":
                    return $"ArraysOfDifferentSizes";
                case "1083":
                    return $"LabelNameLengthInvalid";
                case "1084":
                    return $"UndoCheckoutNotCheckedOut";
                case "1085":
                    return $"BadSearchOperator";
                case "1086":
                    return $"EmptyFolder";
                case "1087":
                    return $"IllegalEmptyString";
                case "1088":
                    return $"UnknownBOMVersion";
                case "1089":
                    return $"InvalidBOMXml";
                case "1090":
                    return $"BadPropertyDefId";
                case "1091":
                    return $"CheckoutFolderInvalid";
                // One of the three codes that make DisplayErrorMessage read restriction entries
                // from the SOAP exception detail. Its description says so, and the parsed
                // restriction lines are appended directly after that description.
                case "1092":
                    return $"RestrictionsOccurred";
                case "1093":
                    return $"GetRestrictionsFailed";
                case "1094":
                    return $"PropertyGroupPropertyDefMinCount";
                // Numbers 1095 to 1097 and 1099 are not listed, so they return unchanged and
                // display as the bare code.
                case "1098":
                    return $"MoveFileLocked";
                case "1100":
                    return $"UploadFileDoesNotExist";
                case "1101":
                    return $"DownloadFileSizeExceedsServerLimit";
                case "1102":
                    return $"UpdatePropertyDefinitionFailed";
                case "1103":
                    return $"CheckinFailedAssociatedFileCheckedout";
                case "1104":
                    return $"SetFileStatusFailed";
                // Code 1105 is absent from both error tables, so it displays as the bare number.
                // As a restriction code, "1105" does have a name, because restriction codes are
                // looked up separately.
                case "1106":
                    return $"FullContentSearchContentIndexingDisabled";
                case "1107":
                    return $"DimeAttachmentExpected";
                case "1108":
                    return $"BadFileName";
                case "1109":
                    return $"ComponentCustomPropertyDefExists";
                case "1110":
                    return $"ParamNameInvalid";
                case "1111":
                    return $"DuplicateFileNamingSchemeExists";
                case "1112":
                    return $"AddFileNamingSchemeFailed";
                case "1113":
                    return $"UpdateFileNamingSchemeFailed";
                case "1114":
                    return $"FileExistsRemotely";
                case "1115":
                    return $"FileDoesNotExists";
                case "1116":
                    return $"SaveFilterConfigFailed";
                case "1117":
                    return $"BadFileNamingScheme";
                case "1118":
                    return $"RollbackFileNamingDescriptionsFailed";
                case "1119":
                    return $"ReserveFileNamingDescriptionsFailed";
                case "1120":
                    return $"FolderFileNameCollision";
                case "1121":
                    return $"CreateUserDefinedPropertyDefinitionsFailed";
                case "1122":
                    return $"BadPropertyReindexError";
                case "1123":
                    return $"IdentifyFilesForPropertyReindexFailed";
                case "1124":
                    return $"AddDesignVisualizationAttachmentBadFileClassification";
                case "1125":
                    return $"AddDesignVisualizationAttachmentBadAttachmentOrder";
                case "1126":
                    return $"AddDesignVisualizationAttachmentExists";
                case "1127":
                    return $"SetDesignVisualizationStatusFileCheckedOut";
                case "1128":
                    return $"SetDesignVisualizationStatusInvalidStatus";
                case "1129":
                    return $"GenerateFileNumberFailed";
                case "1130":
                    return $"GenerateFileNumberFailedAutoFieldNumberUsedUp";
                case "1131":
                    return $"FileRenameReleasedParent";
                case "1132":
                    return $"WarningThresholdGreaterThanMaximumThreshold";
                case "1133":
                    return $"ThresholdOutOfRange";
                case "1134":
                    return $"ExceedBulkFileMaximumThreshold";
                case "1135":
                    return $"FailureToSaveFileForProviderUse";
                case "1136":
                    return $"UpdateFilePropertiesNotCheckedOut";
                case "1137":
                    return $"CannotCheckoutNontipFileVersion";
                case "1138":
                    return $"FileUploadRequired";
                case "1139":
                    return $"FileUploadInuse";
                case "1140":
                    return $"FileUploadWrongExtension";
                case "1141":
                    return $"FilePurgeIsDisabled";

                // Code 1200 is alone in its hundred. Its description is empty, so the display for
                // "1200" ends at "SerializeNullObject".
                case "1200":
                    return $"SerializeNullObject";

                // Codes 1300 to 1469 return item, BOM and revision names. "1300" reuses BadId from
                // "160", but here the description is filled: the display shows "Occurs when item
                // revision ID is bad, user ID is bad", where "160" shows nothing after the name.
                case "1300":
                    return $"BadId";
                case "1301":
                    return $"BadUserId";
                case "1302":
                    return $"BadItemRevision";
                case "1303":
                    return $"BadMasterItemId";
                case "1304":
                    return $"BadRevisionNumber";
                case "1305":
                    return $"BadRevisionNumberFormat";
                case "1306":
                    return $"UpdateItemsFailed";
                case "1307":
                    return $"UpdateItemFailed";
                case "1308":
                    return $"DeleteItemsFailed";
                case "1309":
                    return $"GetTipItemRevisionsFailed";
                case "1310":
                    return $"GetItemRevisionHistoryFailed";
                case "1311":
                    return $"GetTipItemRevisionFailed";
                case "1312":
                    return $"GetRolledUpBOMFailed";
                case "1313":
                    return $"GetAllBOMLinksAndRevisionsFailed";
                case "1314":
                    return $"BOMCompareFailed";
                case "1315":
                    return $"GetNextRevisionOptionsFailed";
                case "1316":
                    return $"PromoteFileIterationsFailed";
                case "1317":
                    return $"UpdateItemsFromFilesFailed";
                case "1318":
                    return $"GetPromoteUpdateRestrictionsFailed";
                case "1319":
                    return $"GetItemUpdateRestrictionsFailed";
                case "1320":
                    return $"CreateItemRevisionFailed";
                case "1321":
                    return $"EditItemRevisionFailed";
                case "1322":
                    return $"DeleteItemIterationsFailed";
                case "1323":
                    return $"GetLifeCycleDefsFailed";
                case "1324":
                    return $"GetItemIterationAttachmentsFailed";
                case "1325":
                    return $"GetItemFileLinksFailed";
                case "1326":
                    return $"GetLifeCycleStateChangeRestrictionsFailed";
                case "1327":
                    return $"BulkChangeLifeCycleFailed";
                case "1328":
                    return $"GetItemRevisionsForFileFailed";
                case "1329":
                    return $"GetUserDefinedPropertyDefinitionsFailed";
                case "1330":
                    return $"CreateUserDefinedPropertyDefinitionsFailed";
                // Codes 1331, 1332, 1340, 1342, 1343 and 1345 to 1348 are not listed in this run,
                // so they come back unchanged and display as the bare number.
                case "1333":
                    return $"DeleteUnitOfMeasureFailed";
                case "1334":
                    return $"CreateUnitOfMeasureFailed";
                case "1335":
                    return $"EditUnitOfMeasureFailed";
                case "1336":
                    return $"GetUnitOfMeasureFailed";
                case "1337":
                    return $"GetAllUnitsOfMeasureFailed";
                case "1338":
                    return $"GetBaseUnitsOfMeasureFailed";
                case "1339":
                    return $"GetUnitOfMeasureFamilyFailed";
                case "1341":
                    return $"CreateItemNumberFailed";
                case "1344":
                    return $"DeleteUnusedItemNumbersFailed";
                case "1349":
                    return $"GetEditItemRevisionRestrictionsFailed";
                case "1350":
                    return $"GetLatestItemRevisionByItemNumberFailed";
                case "1351":
                    return $"GetChangeItemNumberRestrictionsFailed";
                case "1352":
                    return $"GetChangeItemRevisionNumberRestrictionsFailed";
                case "1358":
                    return $"BadUnitOfMeasure";
                case "1361":
                    return $"ZeroDefaultRevisionSchemeAssignedToCategory";
                case "1362":
                    return $"PromoteFileIterationsConcurrencyFailed";
                case "1364":
                    return $"InvalidLock";
                case "1365":
                    return $"GetDeleteItemRestrictionsFailed";
                case "1366":
                    return $"GetAllBOMStructureTypesFailed";
                case "1367":
                    return $"DuplicateName";
                case "1368":
                    return $"DuplicateId";
                case "1369":
                    return $"EntityInUse";
                case "1370":
                    return $"InvalidArrayLength";
                case "1371":
                    return $"GetItemTypeByIdFailed";
                case "1372":
                    return $"GetAllItemTypesFailed";
                case "1373":
                    return $"AddItemTypeFailed";
                case "1374":
                    return $"UpdateItemTypeFailed";
                case "1375":
                    return $"DeleteItemTypeFailed";
                case "1376":
                    return $"AddRevisionSequenceSchemeFailed";
                case "1377":
                    return $"AddRevisionFormatFailed";
                case "1378":
                    return $"GetAllRevisionFormatsFailed";
                case "1379":
                    return $"GetAllRevisionSequenceSchemesFailed";
                case "1381":
                    return $"UpdateItemIterationBOMLinksFailed";
                case "1384":
                    return $"NotEditable";
                case "1385":
                    return $"SetItemLifeCycleStateFailed";
                case "1386":
                    return $"GetItemIterationsByIterationIdsFailed";
                // Third of the codes that trigger restriction parsing. Unlike "1092" and "1633",
                // its description is empty, so the display has "RestrictionsOccurred", then a
                // blank line left by the empty description, then the restriction lines.
                case "1387":
                    return $"RestrictionsOccurred";
                case "1388":
                    return $"GetRestrictionsFailed";
                case "1389":
                    return $"IncompatibleDataType";
                case "1390":
                    return $"EntityDeleted";
                case "1391":
                    return $"CircularReference";
                case "1392":
                    return $"DuplicatePriority";
                case "1393":
                    return $"DuplicateMapping";
                case "1394":
                    return $"GetMappablePropertyDefsFailed";
                case "1395":
                    return $"InvalidString";
                case "1396":
                    return $"UpdateItemEffectivityFailed";
                case "1398":
                    return $"GetRestorableItemRevisionsFailed";
                case "1399":
                    return $"RestoreItemFailed";
                case "1400":
                    return $"GetItemPropertiesFailed";
                case "1401":
                    return $"GetAllItemPropertyDefinitionsFailed";
                // DuplicateLabel is also the name for "1063". Only "1063" has description text
                // ("Label Name already exists in vault"), so "1402" displays just the code and the
                // name.
                case "1402":
                    return $"DuplicateLabel";
                case "1403":
                    return $"IntrinsicPropertyNameCollision";
                case "1404":
                    return $"GetItemRevisionByItemIterationIDFailed";
                case "1405":
                    return $"BadItemIterationId";
                case "1406":
                    return $"ItemNumberInUse";
                case "1407":
                    return $"RevisionSequenceSchemeLengthGreaterThan16";
                case "1408":
                    return $"GetRollbackItemLifeCycleStatesInfoFailed";
                case "1409":
                    return $"RollbackItemLifeCycleStatesFailed";
                case "1410":
                    return $"RollbackItemLifeCycleStatesCancelFailed";
                case "1411":
                    return $"GetItemRefDesPropertiesFailed";
                case "1412":
                    return $"GetAllItemRefDesPropertyDefinitionsFailed";
                case "1413":
                    return $"DuplicateBomSchemeName";
                case "1414":
                    return $"GetItemDuplicateCandidatesFailed";
                case "1415":
                    return $"ReassignComponentsToDifferentItemsFailed";
                case "1416":
                    return $"GetReleasedRevisionsFailed";
                case "1417":
                    return $"GetBOMFailedNothingEffective";
                case "1418":
                    return $"GetDWFWatermarksByItemIdFailed";
                case "1419":
                    return $"CreateDWFWatermarkDefinitionFailed";
                case "1420":
                    return $"GetAllDWFWatermarkDefinitionsFailed";
                case "1421":
                    return $"GetDWFWatermarkByFileIterationId";
                case "1422":
                    return $"GetEnableDWFWatermarkingFailed";
                case "1423":
                    return $"SetEnableDWFWatermarkingFailed";
                case "1424":
                    return $"UpdateDWFWatermarkDefinitionsFailed";
                case "1425":
                    return $"BadFileIterationId";
                case "1426":
                    return $"WatermarkRetrievalFailed";
                case "1427":
                    return $"DuplicateConstraintDefForProperty";

                // Codes 1428 to 1437 all have empty descriptions. Each displays as the code and
                // the name only; for example "1429" shows "1429", a blank line and
                // "IllegalUseOfNull".
                case "1428":
                    return $"InvalidStringLength";
                case "1429":
                    return $"IllegalUseOfNull";
                case "1430":
                    return $"PropertyDefinitionDoesNotExist";
                case "1431":
                    return $"ItemTypeDoesNotExist";
                case "1432":
                    return $"InvalidConstraintExpression";
                case "1433":
                    return $"GetItemPackAndGoInfoFailed";
                case "1434":
                    return $"InvalidPropertyConstraintEntityTypeId";
                case "1435":
                    return $"GetRestrictLifeCycleStateChangeToChangeOrderFailed";
                case "1436":
                    return $"SetRestrictLifeCycleStateChangeToChangeOrderFailed";
                case "1437":
                    return $"BadUnitOfMeasureId";

                // Numbers 1438, 1439, 1444 and 1449 are gaps in this run. They pass through
                // unchanged, like any other unlisted code.
                case "1440":
                    return $"GetItemMasterIdsForItemHistoryPurgeFailed";
                case "1441":
                    return $"PurgeItemHistoryByItemMasterIdFailed";
                case "1442":
                    return $"GetEnablementConfigurationFailed";
                case "1443":
                    return $"SetEnablementConfigurationFailed";
                case "1445":
                    return $"GetItemRevisionByItemNumberAndRevisionNumberFailed";
                case "1446":
                    return $"GetRestrictAssignDesignFilesFailed";
                case "1447":
                    return $"SetRestrictAssignDesignFilesFailed";
                case "1448":
                    return $"GetItemBOMLinksFailed";

                case "1450":
                    return $"ImportItemDataFromXMLFailed";
                case "1451":
                    return $"ExportBOMDataToXMLFailed";
                case "1452":
                    return $"ImportBOMDataFromXMLFailed";
                case "1453":
                    return $"ExportBOMOtherDataToXMLFailed";
                case "1454":
                    return $"ImportBOMOtherDataFromXMLFailed";
                case "1455":
                    return $"ItemProvisionalComponentDataInvalid";
                case "1456":
                    return $"ExportPropDefDataToXMLFailed";
                case "1457":
                    return $"ImportPropDefDataFromXMLFailed";
                case "1458":
                    return $"ExportBOMCompRefDesDataToXMLFailed";
                case "1459":
                    return $"ImportUOfMDataFromXMLFailed";
                case "1460":
                    return $"GetItemAssignmentBehavior";
                case "1461":
                    return $"SetItemAssignmentBehavior";
                // Numbers 1462, 1463, 1466 and 1467 are not listed and return unchanged. The
                // listed codes here, 1464 to 1469, all have descriptions, so their displays end
                // with a sentence.
                case "1464":
                    return $"BadBOMComponentId";
                case "1465":
                    return $"BOMComponentAlreadyLinkedToItem";
                case "1468":
                    return $"ExternalComponentUnassignable";
                case "1469":
                    return $"SubcomponentLinksNotAllowed";

                // Codes 1500 to 1515 return export and packaging names, all with empty
                // descriptions, so each displays as code and name only. Numbers 1516 to 1519 are
                // not listed and return unchanged.
                case "1500":
                    return $"System_Error";
                case "1501":
                    return $"MSMQSendError";
                case "1502":
                    return $"Export_Get_Configuration_File_Error";
                case "1503":
                    return $"GetERPPackageError";
                case "1504":
                    return $"GetDWFPackageError";
                case "1505":
                    return $"ExportERPPackageError";
                case "1506":
                    return $"ExportDWFError";
                case "1507":
                    return $"CreateDWFPackageError";
                case "1508":
                    return $"ItemServiceError";
                case "1509":
                    return $"CopyFileError";
                case "1510":
                    return $"GetRevisionFromIterationIDError";
                case "1511":
                    return $"GetChildRevisionsError";
                case "1512":
                    return $"DeleteObsoletFilesError";
                case "1513":
                    return $"NoValidItemSelected";
                case "1514":
                    return $"Export_Save_Configuration_File_Error";
                case "1515":
                    return $"CheckStateError";

                // Codes 1520 to 1555 continue the import and export names, again with empty
                // descriptions throughout. For example "1522" displays as "1522", a blank line and
                // "ImportFileNotFound".
                case "1520":
                    return $"GetImportSystemFailed";
                case "1521":
                    return $"GetExportSystemFailed";
                case "1522":
                    return $"ImportFileNotFound";
                case "1523":
                    return $"ImportFileNotIntegrated";
                case "1524":
                    return $"InvalidImportFileFormat";
                case "1525":
                    return $"NoItemExists";
                case "1526":
                    return $"InvalidItemExists";
                case "1527":
                    return $"InvalidBOMStructure";
                case "1528":
                    return $"ReadCSVFileFailed";
                case "1529":
                    return $"ReadTDLFileFailed";
                case "1530":
                    return $"ReadXmlFileFailed";
                case "1531":
                    return $"ReadDwfFileFailed";
                case "1532":
                    return $"WriteCSVFileFailed";
                case "1533":
                    return $"WriteTDLFileFailed";
                case "1534":
                    return $"WriteXmlFileFailed";
                case "1535":
                    return $"WriteDwfFileFailed";
                case "1536":
                    return $"AttachmentNotFound";
                case "1537":
                    return $"AddERPFileToStoreFailed";
                case "1538":
                    return $"GetERPFileFromStoreFailed";
                case "1539":
                    return $"InvalidMappingInfo";
                case "1540":
                    return $"CreateTempItemsAndBOMFailed";
                case "1541":
                    return $"UpdateTempItemsAndBOMFailed";
                case "1542":
                    return $"CommitItemsAndBOMFailed";
                // GetItemPropertiesFailed is also the name for "1400". Both have empty
                // descriptions, so their display texts differ only in the code line.
                case "1543":
                    return $"GetItemPropertiesFailed";
                case "1544":
                    return $"GetExportItemInfoFailed";
                case "1545":
                    return $"GetERPPackageFailed";
                case "1546":
                    return $"ExportToERPFailed";
                case "1547":
                    return $"GetImportJobsFailed";
                case "1548":
                    return $"GetFileFromJobFailed";
                case "1549":
                    return $"InvalidFileType";
                case "1550":
                    return $"DirectoryNotExist";
                case "1551":
                    return $"BomStructureEmpty";
                case "1552":
                    return $"ItemStructureEmpty";
                case "1553":
                    return $"DataMapEmpty";
                case "1554":
                    return $"SendResultsEmailFailed";
                case "1555":
                    return $"SendResultsEmailAttachmentsError";

                // Codes 1600 to 1691 return change-order names. Several repeat names from other
                // bands: numbering-scheme names from 263 to 275, rollback names from 1408 to 1410,
                // IllegalNullParam from 155 and BadDate from 1081. Compare codes rather than names
                // when telling these apart.
                case "1600":
                    return $"StateHasChanged";
                case "1601":
                    return $"ActionDenied";
                case "1602":
                    return $"UpdateDenied";
                case "1603":
                    return $"BadApproveDeadline";
                case "1604":
                    return $"BadChangeOrderId";
                // Same name as "263", but only this code has a description. A display of "1605"
                // therefore adds "No such numbering scheme exists for change orders with the
                // specified ID", while "263" stops at the name.
                case "1605":
                    return $"BadNumberingSchemeId";
                case "1606":
                    return $"BadRoutingId";
                case "1607":
                    return $"ChangeOrderNumberExists";
                case "1608":
                    return $"GetChangeOrderFailed";
                case "1609":
                    return $"AddChangeOrderFailed";
                case "1610":
                    return $"MissingMasterItemId";
                case "1611":
                    return $"ChangeOrderLocked";
                case "1612":
                    return $"ItemOnAnotherChangeOrder";
                case "1613":
                    return $"AddChangeOrderTypeFailed";
                case "1614":
                    return $"DuplicateNumberSchemeName";
                case "1615":
                    return $"NumberingSchemeInUse";
                case "1616":
                    return $"GetAllChangeOrderTypesFailed";
                case "1617":
                    return $"UpdateChangeOrderTypeFailed";
                case "1618":
                    return $"GetChangeOrderNumberFailed";
                case "1619":
                    return $"GetNumberingSchemesFailed";
                case "1620":
                    return $"SetDefaultNumberingSchemeFailed";
                case "1621":
                    return $"ActivateNumberingSchemeFailed";
                case "1622":
                    return $"DeactivateNumberingSchemeFailed";
                case "1623":
                    return $"AddNumberingSchemeFailed";
                case "1624":
                    return $"UpdateNumberingSchemeFailed";
                case "1625":
                    return $"DeleteNumberingSchemeFailed";
                case "1626":
                    return $"DeleteUserDefinedPropertyDefinitionsFailed";
                case "1627":
                    return $"GetUserDefinedPropertyDefinitionIdsByChangeOrderTypeIdFailed";
                case "1628":
                    return $"CannotEditItem";
                case "1629":
                    return $"SetChangeOrderItemEditableFailed";
                case "1630":
                    return $"OwnerMustBeChangeRequestor";
                case "1631":
                    return $"NonChangeRequestorDenied";
                case "1632":
                    return $"NumberingSchemeIsDefault";
                // Last of the three codes that trigger restriction parsing. Its description
                // matches the one for "1092" word for word, so the two differ in a display only by
                // the code line and the restriction list.
                case "1633":
                    return $"RestrictionsOccurred";
                case "1634":
                    return $"ItemObsolete";
                case "1635":
                    return $"GetChangeOrderNumberSchemeStartFailed";
                case "1636":
                    return $"GetChangeOrderNumberSchemeStartFailedProviderDoesNotSupport";
                case "1637":
                    return $"SetChangeOrderNumberSchemeStartFailed";
                case "1638":
                    return $"SetChangeOrderNumberSchemeStartFailedProviderDoesNotSupport";
                case "1639":
                    return $"SetChangeOrderNumberSchemeStartFailedStartNumberMustBeGreaterThanCurrent";
                case "1640":
                    return $"GetChangeOrderNumberFailedAutoFieldNumberUsedUp";
                // Repeats the name of "1408", and both codes have the same description text about
                // rollback information. "1408" and "1641" therefore display identical text under
                // different code lines.
                case "1641":
                    return $"GetRollbackItemLifeCycleStatesInfoFailed";
                case "1642":
                    return $"RollbackItemLifeCycleStatesFailed";
                case "1643":
                    return $"RollbackItemLifeCycleStatesCancelFailed";
                case "1644":
                    return $"ChangeOrderNotActive";
                case "1645":
                    return $"ItemNotOnChangeOrder";
                case "1646":
                    return $"GetUserDefinedPropertyDefinitionIdsByChangeOrderTypeIdFailed";
                case "1647":
                    return $"DeleteChangeOrderFailed";
                case "1648":
                    return $"NonResponsibleEngineerDenied";
                case "1649":
                    return $"GetAllPropertyDefinitionsFailed";
                case "1650":
                    return $"GetItemPropertyDefinitionsFailed";
                case "1651":
                    return $"GetAllUserDefinedPropertyDefinitionsFailed";
                case "1652":
                    return $"AddCustomPropertyDefFailed";
                case "1653":
                    return $"AddItemUserDefinedPropertyDefinitionsFailed";
                case "1654":
                    return $"GetPropertiesByChangeOrderIdsFailed";
                case "1655":
                    return $"GetItemPropertiesByChangeOrderIdsAndItemIdsFailed";
                case "1656":
                    return $"InappropriateRouting";
                case "1657":
                    return $"IllegalNullParam";
                case "1658":
                    return $"GetMarkupFolderFailed";
                case "1659":
                    return $"NoMarkupFolder";
                case "1660":
                    return $"InvalidMarkupFolderID";
                case "1661":
                    return $"SetMarkupFolderFailed";
                case "1664":
                    return $"GetRequireReviewLifeCycleStateBeforeChangeOrderReviewFailed";
                case "1665":
                    return $"SetRequireReviewLifeCycleStateBeforeChangeOrderReviewFailed";
                case "1666":
                    return $"GetDefaultWorkflowFailed";
                case "1667":
                    return $"SetDefaultWorkflowFailed";
                case "1668":
                    return $"GetAllActiveWorkflowsFailed";
                case "1669":
                    return $"GetWorkflowInfoFailed";
                case "1670":
                    return $"GetChangeOrderMarkupFolderIdFailed";
                case "1671":
                    return $"SetChangeOrderMarkupFolderIdFailed";
                case "1674":
                    return $"NoDefaultWorkflow";
                case "1675":
                    return $"BadWorfklowID";
                case "1676":
                    return $"GetInitialWorkflowFailed";
                case "1677":
                    return $"BadWorkflowRoleID";
                case "1678":
                    return $"BadWorkflowActiveID";
                case "1679":
                    return $"ItemlessChangeOrder";
                case "1680":
                    return $"AddCommentDenied";
                case "1681":
                    return $"AddCommentFailed";
                case "1682":
                    return $"GetChangeOrderMarkupFolderConfigurationFailed";
                case "1683":
                    return $"SetChangeOrderMarkupFolderConfigurationFailed";
                case "1684":
                    return $"AddMarkupFailed";
                case "1685":
                    return $"AddMarkupDenied";
                case "1686":
                    return $"NullMsgComponents";
                case "1687":
                    return $"BadDate";
                case "1688":
                    return $"CheckoutFileToChangeOrder";
                case "1689":
                    return $"FileOnAnotherChangeOrder";
                case "1690":
                    return $"ChangeOrderWithCheckoutFileCannotCloseOrCancel";
                case "1691":
                    return $"DeleteItemUserDefinedPropertyDefinitionsFailed";

                // Codes 1809 to 1836 return report-generation names, all with empty descriptions.
                // Numbers 1692 to 1808 are not listed at all, so they display as the bare number.
                case "1809":
                    return $"ReportWriteFailure";
                case "1810":
                    return $"GenerateReportFailed";
                case "1811":
                    return $"GetTemplatePropertiesFailed";
                case "1812":
                    return $"InvalidParentChildInstanceProperty";
                case "1813":
                    return $"MissingPageReference";
                case "1814":
                    return $"MissingPageDetailsReference";
                case "1815":
                    return $"MissingDetailReference";
                case "1816":
                    return $"MissingCoverPageReference";
                case "1817":
                    return $"InequableAmountOfColumns";
                case "1818":
                    return $"InvalidPageSize";
                case "1819":
                    return $"MissingGroupHeader";
                case "1820":
                    return $"MissingGroupFooter";
                case "1821":
                    return $"InvalidData";
                case "1822":
                    return $"MissingPropertiesReference";
                case "1823":
                    return $"InvalidAmountOfColumnsInPropsSection";
                case "1824":
                    return $"PropertyLabelMustBeUnique";
                case "1825":
                    return $"InvalidPropertyDataType";
                case "1826":
                    return $"InvalidPropertySource";
                case "1827":
                    return $"InvalidReportProperty";
                case "1828":
                    return $"InvalidSystemProperty";
                case "1829":
                    return $"InvalidGroupDetail";
                case "1830":
                    return $"CellOutOfRangeError";
                case "1831":
                    return $"SectionHasTooManyRows";
                case "1832":
                    return $"InvalidInstanceProperty";
                case "1833":
                    return $"InvalidCalculatedProperty";
                case "1834":
                    return $"InvalidPropertyQualifier";
                case "1835":
                    return $"CircularReference";
                case "1836":
                    return $"PropertyLabelEmptyError";

                // Codes 2000 to 2003 name publish errors. Only "2001" and "2002" have
                // descriptions, so "2000" and "2003" display as code and name alone.
                case "2000":
                    return $"PublishPackageFailed";
                case "2001":
                    return $"PublishDataAlreadyExists";
                case "2002":
                    return $"PublishOutOfSyncObject";
                case "2003":
                    return $"PublishLinkToSelf";

                // Codes 2010 to 2045 return library and category names; 2013 to 2018 are not
                // listed. Several codes here have the description "Unused", which
                // DisplayErrorMessage prints as the last line; for example "2023" displays its
                // name followed by "Unused".
                case "2010":
                    return $"WriteLibraryInfoFailed";
                case "2011":
                    return $"ReadLibraryInfoFailed";
                case "2012":
                    return $"LibraryIdNotFound";
                case "2019":
                    return $"InvalidFamilyAspect";
                case "2020":
                    return $"ObjectDataNotFound";
                case "2021":
                    return $"AddCategory_ParentNotFound";
                case "2022":
                    return $"UpdateCategory_CategoryNotFound";
                case "2023":
                    return $"AttachLibrary_GeneralFailure"; // unused in R4
                case "2024":
                    return $"AttachLibrary_CheckFileExistence";
                case "2025":
                    return $"AttachLibrary_DataFileNotFound"; // unused in R4
                case "2026":
                    return $"AttachLibrary_InitializeRolesAndPermissions"; // unused in R4
                case "2027":
                    return $"AttachLibrary_AttachKnowledgeVault";
                case "2028":
                    return $"AttachLibrary_ReadLibraryInfo"; // unused in R4
                case "2029":
                    return $"AttachLibrary_MissingLibraryInfo"; // unused in R4
                case "2030":
                    return $"AttachLibrary_PrepareKnowledgeVaultMetaData"; // unused in R4
                case "2031":
                    return $"AttachLibrary_WriteKnowledgeVaultMetaData";
                case "2032":
                    return $"AttachLibrary_UpdateLibraryUsers"; // unused in R4
                case "2033":
                    return $"CreateLibrary_GeneralFailure"; // unused in R4
                case "2034":
                    return $"CreateLibrary_InitializeRolesAndPermissions"; // unused in R4
                case "2035":
                    return $"CreateLibrary_AddKnowledgeVault"; // unused in R4
                case "2036":
                    return $"CreateLibrary_PrepareLibraryInfo"; // unused in R4
                case "2037":
                    return $"CreateLibrary_WriteLibraryInfo";
                case "2038":
                    return $"CreateLibrary_PrepareKnowledgeVaultMetaData";
                case "2039":
                    return $"CreateLibrary_WriteKnowledgeVaultMetaData";
                case "2040":
                    return $"CreateLibrary_UpdateLibraryUsers"; // unused in R4
                case "2041":
                    return $"UpdateLibraryUsers_MissingUsers"; // unused in R4
                case "2042":
                    return $"UpdateLibraryUsers_AddFailed"; // unused in R4
                case "2043":
                    return $"DetachLibrary_DatabaseNotFound"; // unused in R4
                case "2044":
                    return $"TableOfContents_NoLanguageSpecified";
                case "2045":
                    return $"CreateLibrary_AlreadyExists"; // unused in R4

                // Codes 2050 to 2079 return schema, query and resource names, and 2046 to 2049 are
                // not listed. Only some query codes have descriptions: "2056" adds "Search was not
                // called with proper query xml", while "2050" stops at the name.
                case "2050":
                    return $"InvalidSchema_NotCompiled";
                case "2051":
                    return $"InvalidSchema_NoNamespace";
                case "2052":
                    return $"InvalidSchema_UnsupportedRestriction";
                case "2053":
                    return $"InvalidSchema_UnsupportedSimpleType";
                case "2054":
                    return $"InvalidSchema_UnsupportedRestrictionType";
                case "2055":
                    return $"InvalidSchema_UnsupportedDataType";
                case "2056":
                    return $"InvalidQuery_MissingRootNode";
                case "2057":
                    return $"InvalidQuery_NoReturnValues";
                case "2058":
                    return $"InvalidQuery_MissingFieldSpecifier";
                case "2059":
                    return $"InvalidQuery_UnsupportedDataType";
                case "2060":
                    return $"InvalidQuery_MissingReturnProperty";
                case "2061":
                    return $"InvalidQuery_DuplicateReference";
                case "2062":
                    return $"InvalidQuery_InvalidFieldReference";
                case "2063":
                    return $"InvalidQuery_MissingOperator";
                case "2064":
                    return $"InvalidQuery_MissingSearchCriterion";
                case "2065":
                    return $"InvalidQuery_MissingPropertyRelation";
                case "2066":
                    return $"InvalidQuery_UnsupportedSystemProperty";
                case "2067":
                    return $"InvalidQuery_InvalidSchemaNamespace";
                case "2068":
                    return $"InvalidQuery_InvalidProperty";
                case "2069":
                    return $"InvalidQuery_InvalidRelation";
                case "2070":
                    return $"Resource_MissingResourceID";
                case "2071":
                    return $"Resource_StringsNotFound";
                case "2072":
                    return $"Resource_LocaleNotFound";
                case "2073":
                    return $"InvalidResource_MissingRootNode";
                case "2074":
                    return $"InvalidResource_LocaleMismatch";
                case "2075":
                    return $"InvalidResource_MissingLocale";
                case "2076":
                    return $"QueryExecutionError";
                // InternalError is also returned for "3004". Both codes have empty descriptions,
                // so the two displays differ only in the code line.
                case "2077":
                    return $"InternalError";
                case "2078":
                    return $"InvalidQuery_UnknownCategoryParameter";
                case "2079":
                    return $"InvalidQuery_InvalidNumberOfValues";

                // Codes 3000 to 3011 return XML and entity-data names. Code 3010 is not listed and
                // returns unchanged. "3011" is the code in this run whose description tells the
                // user to contact an administrator.
                case "3000":
                    return $"XmlSchemaIsInvalid";
                case "3001":
                    return $"XmlNamespaceIncorrect";
                case "3002":
                    return $"FailedToFindPropertyDefinition";
                case "3003":
                    return $"InvalidParameterInput";
                case "3004":
                    return $"InternalError";
                case "3005":
                    return $"UnknownEntityClass";
                case "3006":
                    return $"UnknownEntityClassId";
                case "3007":
                    return $"UnknownPropertyDefinitionId";
                case "3008":
                    return $"InvalidPropertyDefDataTypeMapping";
                case "3009":
                    return $"EntityDataCreationFailed";
                case "3011":
                    return $"LifeCycleChangesRestrictedToChangeOrder";

                // Codes 3100 to 3127 cover lifecycle definitions and transitions, and every
                // description in this run is empty, so each display ends at the name. Numbers
                // 3103, 3112 to 3114 and 3117 to 3119 are not listed.
                case "3100":
                    return $"BadLifecycleDefinitionId";
                case "3101":
                    return $"BadStateId";
                case "3102":
                    return $"BadTransitionId";
                case "3104":
                    return $"AddLifeCycleStateTransitionFailed";
                case "3105":
                    return $"AddLifeCycleStateFailed";
                case "3106":
                    return $"AddLifeCycleDefinitionFailed";
                case "3107":
                    return $"AddLifeCycleStateTransitionACLFailed";
                case "3108":
                    return $"InvalidUserName";
                case "3109":
                    return $"CannotChangeDefinitionToItself";
                case "3110":
                    return $"InvalidDefinitionChange";
                case "3111":
                    return $"InvalidStateTransition";
                case "3115":
                    return $"DuplicatedStateDisplayName";
                case "3116":
                    return $"DuplicatedDefinitionDisplayName";
                case "3120":
                    return $"LifecycleDefinitionAlreadyExists";
                case "3121":
                    return $"LifecycleStateAlreadyExists";
                case "3122":
                    return $"LifecycleStateTransitionAlreadyExists";
                // RulePropDefDoesNotExist is returned for "3123", "3215" and "3805". Only "3215"
                // has a description ("Rule's property definition cannot be found"), so the other
                // two display just code and name.
                case "3123":
                    return $"RulePropDefDoesNotExist";
                case "3124":
                    return $"LifecycleDefinitionBeyondMaxLength";
                case "3125":
                    return $"TransitionSourceStateNotExist";
                case "3126":
                    return $"TransitionDestinationStateNotExist";
                case "3127":
                    return $"TransitionCrossLifecycleDefinition";

                // Codes 3200 to 3217 validate lifecycle configuration, and unlike the 3100 run
                // every code listed here has a description. For example "3204" displays
                // "FromStateEqualToState" followed by "From state and to state cannot be the
                // same". Code 3216 is not listed.
                case "3200":
                    return $"StateIsNotUnique";
                case "3201":
                    return $"InitialStateNotExist";
                case "3202":
                    return $"FromStateNotExist";
                case "3203":
                    return $"ToStateNotExist";
                case "3204":
                    return $"FromStateEqualToState";
                case "3205":
                    return $"FromStateToStateNotUnique";
                case "3206":
                    return $"DefinitionDisplayNameResourceNotExist";
                case "3207":
                    return $"DefinitionDisplayNameResourceIsEmpty";
                case "3208":
                    return $"DefinitionDescriptionResourceNotExist";
                case "3209":
                    return $"StateDisplayNameResourceNotExist";
                case "3210":
                    return $"StateDisplayNameResourceIsEmpty";
                case "3211":
                    return $"StateDescriptionResourceNotExist";
                case "3212":
                    return $"ValueResourceNotExist";
                case "3213":
                    return $"NeedOneDefaultComment";
                case "3214":
                    return $"InvalidCriteria";
                case "3215":
                    return $"RulePropDefDoesNotExist"; // could not find propertydefinition
                case "3217":
                    return $"RevisionDefinitionBeyondMaxLength";

                // Codes 3300 to 3346 return revision sequence and definition names, all with empty
                // descriptions. The run has gaps (3301 to 3303, 3305, 3317 to 3320, 3323 to 3329
                // and 3332), and each gap returns the bare number.
                case "3300":
                    return $"RevisionSequenceInUseCannotBeRemoved";
                case "3304":
                    return $"RevisionSequenceInUseCannotBeUpdated";
                case "3306":
                    return $"BadRevisionDefinitionId";
                case "3307":
                    return $"BadRevisionSequenceId";
                case "3308":
                    return $"RevisionSequenceDuplicateName";
                case "3309":
                    return $"RevisionDefinitionDuplicateName";
                case "3310":
                    return $"SeparatorNotValid";
                case "3311":
                    return $"SeparatorExistInRevisionSequence";
                case "3312":
                    return $"InvalidLabel";
                case "3313":
                    return $"RevisionLabelIsNullOrEmpty";
                // RevisionLabelBeyondMaxLength is returned for both "3314" and "3424". Both have
                // empty descriptions, so their displays differ only in the code line.
                case "3314":
                    return $"RevisionLabelBeyondMaxLength";
                case "3315":
                    return $"RevisionLabelDuplicate";
                case "3316":
                    return $"BadStartLabel";
                case "3321":
                    return $"InvalidDefinitionChange"; // There is a duplidated "InvalidDefinitionChange" value in this file
                case "3322":
                    return $"InvalidRevisionNumber";
                case "3330":
                    return $"GetRevisionDefinitionIdsByMasterIdsFailed";
                case "3331":
                    return $"GetNextRevisionNumbersByMasterIdsFailed";
                case "3333":
                    return $"SetRevisionNumberFailed";
                case "3334":
                    return $"SetRevisionNumbersFailed";
                case "3335":
                    return $"SetRevisionDefinitionAndNumbersFailed";
                case "3336":
                    return $"GetAllRevisionDefinitionInfoFailed";
                case "3337":
                    return $"GetRevisionDefinitionInfoByIdsFailed";
                case "3338":
                    return $"AddRevisionDefinitionFailed";
                case "3339":
                    return $"UpdateRevisionDefinitionFailed";
                case "3340":
                    return $"DeleteRevisionDefinitionFailed";
                case "3341":
                    return $"AddRevisionSequenceFailed";
                case "3342":
                    return $"UpdateRevisionSequenceFailed";
                case "3343":
                    return $"DeleteRevisionSequenceFailed";
                case "3344":
                    return $"SystemRevisionSequenceNotExist";
                case "3345":
                    return $"ImportRevisionDefinitionFailed";
                case "3346":
                    return $"RevisionDefinitionAlreadyExists";

                // Codes 3400 to 3434 validate revision scheme definitions. Most descriptions are
                // empty. The filled ones (3409, 3419, 3420, 3422, 3429 and 3431) appear as the
                // last display line under the name.
                case "3400":
                    return $"RevisionDefinitionDisplayNameNotUnique";
                case "3401":
                    return $"RevisionDefinitionDisplayNameIsEmpty";
                case "3402":
                    return $"RevisionDefinitionDisplayNameBeyondMaxLength";
                case "3403":
                    return $"RevisionDefinitionDisplayNameResourceNotExist";
                case "3404":
                    return $"RevisionDefinitionDisplayNameResourceIsEmpty";
                case "3405":
                    return $"RevisionDefinitionDescriptionResourceNotExist";
                case "3406":
                    return $"RevisionDefinitionNameIsNullOrEmpty";
                case "3407":
                    return $"RevisionDefinitionNameIsNotUnique";
                case "3408":
                    return $"RevisionDefinitionNameBeyondMaxLength";
                case "3409":
                    return $"RevisionSequenceNotExist";
                case "3410":
                    return $"RevisionSequenceDisplayNameNotUnique";
                case "3411":
                    return $"RevisionSequenceDisplayNameIsEmpty";
                case "3412":
                    return $"RevisionSequenceDisplayNameBeyondMaxLength";
                case "3413":
                    return $"RevisionSequenceDisplayNameResourceNotExist";
                case "3414":
                    return $"RevisionSequenceDisplayNameResourceIsEmpty";
                case "3415":
                    return $"RevisionSequenceDescriptionResourceNotExist";
                case "3416":
                    return $"RevisionSequenceNameIsNullOrEmpty";
                case "3417":
                    return $"RevisionSequenceNameIsNotUnique";
                case "3418":
                    return $"RevisionSequenceNameBeyondMaxLength";
                case "3419":
                    return $"RevisionLabelIsTooLess";
                case "3420":
                    return $"NeedOneDefaultRevisionLabel";
                case "3421":
                    return $"RevisionLabelIsEmpty";
                case "3422":
                    return $"RevisionLabelIsInvalid";
                case "3423":
                    return $"RevisionLabelIsNotUnique";
                case "3424":
                    return $"RevisionLabelBeyondMaxLength";
                case "3425":
                    return $"RevisionCommentValueIsEmpty";
                case "3426":
                    return $"RevisionCommentValueBeyondMaxLength";
                case "3427":
                    return $"RevisionCommentValueResourceNotExist";
                case "3428":
                    return $"RevisionCommentValueResourceIsEmpty";
                case "3429":
                    return $"NeedOneDefaultRevisionComment";
                case "3430":
                    return $"RevisionDefinitionDescriptionBeyondMaxLength";
                // Codes 3431 and 3432 repeat the names of "3311" and "3310" in reverse order. Only
                // "3431" has a description; the other three show code and name only.
                case "3431":
                    return $"SeparatorExistInRevisionSequence";
                case "3432":
                    return $"SeparatorNotValid";
                case "3433":
                    return $"SeparatorIsEmpty";
                case "3434":
                    return $"SchemaIsInvalid";

                // Codes 3500 to 3519 return behavior-class names, and every one has an empty
                // description, so each display ends at the name.
                case "3500":
                    return $"BehaviorClassDoesNotSupportRules";
                case "3501":
                    return $"UnknownBehaviorClass";
                case "3502":
                    return $"UnknownBehaviorClassId";
                case "3503":
                    return $"FailureToGetBehaviorType";
                case "3504":
                    return $"FailureToCreateBehaviorClassInstance";
                case "3505":
                    return $"FailureToGetPropertySetId";
                case "3506":
                    return $"BehaviorClassFailedToProvideBehaviorView";
                case "3507":
                    return $"UnknownBehavior";
                case "3508":
                    return $"BehaviorCannotBeAssignedAsDefault";
                case "3509":
                    return $"BehaviorAlreadyAssocToEntityClass";
                case "3510":
                    return $"UnknownEntityAssocTable";
                case "3511":
                    return $"InvalidBehaviorsForAssocToEntityClass";
                case "3512":
                    return $"TooManyDefaultBehavoirsAssigned";
                case "3513":
                    return $"ZeroDefaultBehaviorsNoAllowed";
                case "3514":
                    return $"UnknownBehaviorId";
                case "3515":
                    return $"CannotDeleteBehavior_InUseByEntity";
                case "3516":
                    return $"CannotDeleteBehavior_InUseByAnotherBehavior";
                case "3517":
                    return $"CannotDeleteBehavior_ItIsAnEntityClassDefault";
                case "3518":
                    return $"CannotDeleteBehavior_ReasonUnknown";
                case "3519":
                    return $"UnknownBehaviorIdOrIsNotAssocToEntityClass";

                // Codes 3600 to 3605 skip 3602. InvalidPropertySetGUID here also appears for
                // "4001", but only "3600" has the description "Invalid property set ID".
                // TooManyDefaultBehaviorsAssigned is also returned for "3804".
                case "3600":
                    return $"InvalidPropertySetGUID";
                case "3601":
                    return $"BehaviorClassNameNotProvided";
                case "3603":
                    return $"PropertyDefsCannotBeAssigned";
                case "3604":
                    return $"PropertyDefDisplayNameNotProvided";
                case "3605":
                    return $"TooManyDefaultBehaviorsAssigned";

                // Codes 3700 to 3711 name category errors, and only "3711" has a description.
                // UnknownCategory recurs for "3806", where the description is also empty.
                case "3700":
                    return $"UnknownCategoryId";
                case "3701":
                    return $"CategoryToCopyNotAssocToEntityClass";
                case "3702":
                    return $"FailureToFindCategoryRuleSet";
                case "3703":
                    return $"FailureToFindCategoryForEntity";
                case "3704":
                    return $"CategoryIdNotAssocToEntityClass";
                case "3705":
                    return $"CategoryAlreadyExists";
                case "3706":
                    return $"UnknownCategory";
                case "3707":
                    return $"EntityClassDoesNotSupportCategoryRules";
                case "3708":
                    return $"EntityIdDoesNotMatchEntityClass";
                case "3709":
                    return $"CategoryCfgCopyFailed";
                case "3710":
                    return $"CategoryUpdateFailed";
                case "3711":
                    return $"InvalidCategoryDisplayName";

                // Codes 3800 to 3806 validate category definitions. Codes "3800" to "3803" have
                // descriptions, while "3804" to "3806" reuse names from other runs and have empty
                // ones.
                case "3800":
                    return $"CategoryDisplayNameNotProvided";
                case "3801":
                    return $"InvalidColor";
                case "3802":
                    return $"UnknownSupportedBehaviorClass";
                case "3803":
                    return $"MissingRequiredBehavior";
                case "3804":
                    return $"TooManyDefaultBehaviorsAssigned";
                case "3805":
                    return $"RulePropDefDoesNotExist";
                case "3806":
                    return $"UnknownCategory";

                // Codes 3900 to 3933 name property mapping and constraint errors. Most
                // descriptions are empty; only 3924 and 3927 to 3932 have text. DuplicateMapping
                // here is also returned for "1393".
                case "3900":
                    return $"UpdatePropertyDefMappingsFailed";
                case "3901":
                    return $"DuplicateMapping";
                case "3902":
                    return $"NotUserDefinedPropertyDef";
                case "3903":
                    return $"SelfMapping";
                case "3904":
                    return $"NotFileIterationPropertyDef";
                case "3905":
                    return $"NotIndexedFileProperty";
                case "3906":
                    return $"GetUserDefinedPropertyDefinitionsFailed";
                case "3907":
                    return $"UpdateUserDefinedPropertyDefFailed";
                case "3908":
                    return $"UpdatePropertyValuesFailed";
                case "3909":
                    return $"GetPropertyDefDeleteRestrictionsFailed";
                case "3910":
                    return $"DeletePropertyDefsFailed";
                case "3911":
                    return $"AddOrRemovePropertyFailed";
                case "3912":
                    return $"AddPropertyConstraintsFailed";
                case "3913":
                    return $"UpdatePropertyConstraintsFailed";
                case "3914":
                    return $"DeletePropertyConstraintsFailed";
                case "3915":
                    return $"GetPropertyConstraintFailuresFailed";
                case "3916":
                    return $"CreateUserDefinedPropertyDefinitionsFailed";
                case "3917":
                    return $"InvalidOperationOnSpecificConstraintType";
                case "3918":
                    return $"DuplicateDisplayName";
                case "3919":
                    return $"GetPropertyDefinitionsFailed";
                case "3920":
                    return $"EntityClassIdDoesNotExist";
                case "3921":
                    return $"UserDefinedPropertyDefIdDoesNotExist";
                case "3922":
                    return $"UserDefinedPropertyDefIdHasAnAssignedEntityClass";
                case "3923":
                    return $"DisplayNameCollision";
                case "3924":
                    return $"InvalidMappingTarget_TOPropertyIsReadOnly";
                case "3925":
                    return $"InvalidMapping_DifferentDatatypes";
                case "3926":
                    return $"CheckCompliancesFailed";
                case "3927":
                    return $"DuplicateListValue";
                case "3928":
                    return $"ListDoesNotIncludeDefaultValue";
                case "3929":
                    return $"InvalidMappingTarget_FROMProperty";
                case "3930":
                    return $"InvalidMappingTarget_TOProperty";
                case "3931":
                    return $"NonCompliantConstraintWithDefaultValue";
                case "3932":
                    return $"UpdatedValueNotIncludedInList";
                case "3933":
                    return $"UpdatePropertiesFailed";

                // Codes 4000 to 4004 have empty descriptions, so each display ends at the name.
                // "4001" shares its name with "3600".
                case "4000":
                    return $"InputConfigSectionCanNotBeNull";
                case "4001":
                    return $"InvalidPropertySetGUID";
                case "4002":
                    return $"UDPDefintionNameCanNotBeEmpty";
                case "4003":
                    return $"UserDefinedPropertyDefaultValueRequired";
                case "4004":
                    return $"ValueExpressionNotParseable";

                // Codes 4100 to 4108 name numbering-scheme XML validation failures, and every one
                // has a description starting "XML error -". For example "4106" ends with "XML
                // error - numbering scheme must contain at least one field".
                case "4100":
                    return $"NumberingSchemeNameIsEmpty";
                case "4101":
                    return $"NumberingSchemeNameIsNotUnique";
                case "4102":
                    return $"NoDefaultNumberingScheme";
                case "4103":
                    return $"MoreThanOneDefaultNumberingScheme";
                case "4104":
                    return $"NumberingSchemeNamespaceIsEmpty";
                case "4105":
                    return $"InvalidNumberingSchemeFieldIndex";
                case "4106":
                    return $"AtLeastOneFieldIsRequiredInNumberingScheme";
                case "4107":
                    return $"NumberingSchemeResourceCouldNotBeFoundByKey";
                case "4108":
                    return $"NumberingSchemeDuplicatedResourceKey";

                // Codes 4200 and 4201 have short descriptions. Numbers 4202 to 4399 are not listed
                // and pass through unchanged.
                case "4200":
                    return $"InvalidXmlNamespace";
                case "4201":
                    return $"SchemeValidationError";

                // Codes 4400 to 4425 return workgroup and replication names with empty
                // descriptions. ConfigurationError and WorkgroupIsSubscriber here repeat the names
                // of "232" and "323".
                case "4400":
                    return $"NoSitesInWorkgroupToRequestOwnership";
                case "4401":
                    return $"LeaseNotUp";
                case "4402":
                    return $"ErrorsWhileTransferringOwnership";
                case "4403":
                    return $"UnknownWorkgroup";
                case "4405":
                    return $"WorkgroupNotEntityOwner";
                case "4407":
                    return $"WorkgroupNotAdminOwner";
                case "4408":
                    return $"WorkgroupIsPublisher";
                case "4410":
                    return $"WorkgroupExists";
                case "4411":
                    return $"NotFullSQL";
                case "4412":
                    return $"ConfigurationError";
                case "4413":
                    return $"ReplicationEnabled";
                case "4414":
                    return $"SubscribingWorkgroups";
                case "4415":
                    return $"SubscriberCleanupError";
                case "4416":
                    return $"ReplicationNotEnabled";
                case "4417":
                    return $"SubscriptionNotActive";
                case "4418":
                    return $"ServerConnectionFailureOrChangesPending";
                case "4419":
                    return $"DatabaseReplicationEnabled";
                case "4420":
                    return $"WorkgroupIsSubscriber";
                case "4421":
                    return $"SubscriberSqlVersionMismatch";
                case "4423":
                    return $"OtherEntityInGroupNotTransferrable";
                case "4424":
                    return $"DatabaseNotReplicated";
                case "4425":
                    return $"DatabaseInvalidCharacters";

                // Codes 4500 and 4501 have one-line descriptions that restate the name in words,
                // so their displays show the name and then its plain wording.
                case "4500":
                    return $"UnknownPropertyDefinition";
                case "4501":
                    return $"UnknownContentSource";

                // "4600" has a description naming the required system-name form: the "D" Guid
                // format, which is 32 hex digits with hyphens. "4601" and "4602" have empty
                // descriptions.
                case "4600":
                    return $"InvalidSystemName";
                case "4601":
                    return $"DatabaseTakeOnlineFailed";
                case "4602":
                    return $"InvalidSearchOperation";
                // Codes 8000 to 8008 return sign-in, store and upload names, all with empty
                // descriptions. Every number from 4603 to 7999 is unlisted and returns unchanged.
                case "8000":
                    return $"TicketInvalid";
                case "8001":
                    return $"CannotSyncConfiguration";
                case "8002":
                    return $"FileMissingFromStore";
                case "8003":
                    return $"DataManagerNotConfigured";
                case "8004":
                    return $"SiteSigninError";
                case "8005":
                    return $"WebServiceError";
                case "8006":
                    return $"UnregisteredExternalFileUploader";
                case "8007":
                    return $"ExternalFileUploaderNotInstalled";
                case "8008":
                    return $"UploadExternalFileFailed";
            }

            // Fallback for any code that is not listed: the input is returned as is.
            // DisplayErrorMessage then finds the looked-up text equal to the raw message when the
            // description is also empty, and it omits the repeat.
            return errorNumber;
        }

        /// <summary>
        /// Maps error codes to explanatory text. Unlike GetErrorName, it falls back to an empty
        /// string, so an unknown or null code adds nothing to the display. Many listed codes also
        /// return an empty string, which DisplayErrorMessage treats the same way. Some texts
        /// contain "\n" breaks, and these are kept as written rather than converted to
        /// Environment.NewLine.
        /// </summary>
        public static string GetErrorDescription(string errorNumber)
        {
            // As in GetErrorName, case labels must stay unique. Nothing ties the two switches
            // together, so a code added to one and not the other shows either the bare number as
            // its name or no description.
            switch (errorNumber)
            {
                // Code "0" gets explanatory text, so a message of "0" displays "0", a blank line,
                // the generic name from GetErrorName and then this sentence.
                case "0": // UnspecifiedSystemException
                    return $"Used when the error code is invalid.";
                case "100":
                    return $"Error creating the knowledge vault.";
                case "102":
                    return $"Database already exists.";
                case "103":
                    return $"Database is full";
                case "106":
                    return $"An example would be making a call without being logged into a vault for methods that require a vault";
                case "108":
                    return $"Cannot create database connection and/or transaction";
                case "109":
                    return $"Generic error for unexpected database issues.";
                case "111":
                    return $"General error for failures to store or access a resource in the file store";
                case "114":
                    return $"could not create KnowledgeVaultMaster Database";
                case "130":
                    return $"Unable to determine the version of a KnowledgeVault or Master";
                case "131":
                    return $"The database admin login is invalid";
                case "132":
                    return $"The directory is not empty";
                case "133":
                    return $"The Knowledge Vault referenced doesn't exist";
                case "134":
                    return $"There are Knowledge Vaults still attached.";
                case "137":
                    return $"One of the inputs to the service call is incorrect.";
                case "138":
                    return $"Database name is not allowed. Most likely due to illegal characters.";
                case "139":
                    return $"Specified folder is illegal.";
                case "140":
                    return $"Specified folder is already in use.";
                case "143":
                    return $"Duplicate User Name";
                case "144":
                    return $"Database error because an MDF or LDF file with that name already exists.";
                case "146":
                    return $"Cannot determine the migration steps.";
                case "147":
                    return $"The specified path is too long.";
                case "148":
                    return $"The vault has a product installed that is not installed on the server";
                case "150":
                    return $"The KnowledgeVaultMaster referenced doesn't exist";
                case "152":
                    return $"Cannot restore db files to a remote location";
                case "153":
                    return $"Selected directory does not contain a valid backup structure.";
                case "154":
                    return $"The user ID is not valid";
                case "155":
                    return $"A null value was passed in where a null value is not allowed.";
                case "157":
                    // Empty strings such as this one add nothing visible. The name, two breaks and
                    // the empty parts become "Name" plus trailing breaks, and the Trim in
                    // DisplayErrorMessage removes those breaks.
                    return $"";
                case "158":
                    return $"";
                case "160":
                    return $"";
                case "164":
                    return $"migrations.xml identifies the .sql scripts and C# code that need to be executed for the different migration paths (e.g., R2 to R3, etc.)";
                case "165":
                    return $"Occurs during restore - also see KnowledgeVaultDoesNotExist:133)";

                case "167":
                    return $"";
                case "171":
                    return $"There is already a KnowledgeLibrary with the same GUID";
                case "173":
                    return $"Trying to perform a write operation on a read-only file";
                case "174":
                    return $"Trying to create a KVM with an invalid database collation (eg case sensitive)";
                case "175":
                    // Written without $, so the {0} and {1} placeholders stay literal; in an
                    // interpolated string they would be parsed as holes and become the digits 0
                    // and 1. Nothing in this class formats them, so the braces reach the display
                    // unless a caller runs string.Format on the description with a path and a user
                    // name.
                    return "The user {1} does not have permission to the path {0}";
                case "176":
                    return $"";
                case "179":
                    // Also a plain literal that keeps a {0} placeholder. As returned, the braces
                    // appear verbatim in DisplayErrorMessage's output.
                    return "IOException has been thrown. IOException.Message={0}";
                case "180":
                    return $"";
                case "185":
                    return $"";
                case "186":
                    return $"";
                case "187":
                    return $"";
                case "188":
                    return $"";
                case "189":
                    return $"";
                case "190":
                    return $"";
                case "191":
                    return $"";
                case "192":
                    return $"";
                case "193":
                    return $"";
                case "194":
                    return $"";
                case "196":
                    return $"";
                case "197":
                    return $"";
                case "198":
                    return $"";
                case "199":
                    return $"";
                case "200":
                    return $"";
                case "201":
                    // Another plain literal that carries {0} and {1}. DisplayErrorMessage shows it
                    // with the braces unfilled.
                    return "{0} is the name of the locking operation. {1} [currently unused] is the name of the database";
                case "202":
                    return $"Additional sites cannot be enabled in this product edition. If this computer has been recently renamed, please update the site via the server console command line options.";
                case "204":
                    return $"";
                case "205":
                    return $"";
                case "207":
                    return $"";
                case "208":
                    return $"";
                case "211":
                    return $"";
                case "212":
                    return $"There is a sentinal file with a vaultguid in the root of the filestore. This value needs to match the guid identity of the vault";
                case "213":
                    return $"";
                case "214":
                    return $"";
                case "215":
                    return $"The system user [vaultsys] either doesn't exist or doesn't match the web.config password";
                case "216":
                    return $"Duplicate Group Name";
                case "217":
                    return $"";
                case "221":
                    return $"";
                case "222":
                    return $"";
                case "223":
                    // The trailing space does not show: no restriction lines follow for this code,
                    // so the space ends the combined text and the Trim in DisplayErrorMessage
                    // strips it.
                    return $"Restore failed due to product difference between the server and the backup. ";
                case "224":
                    return $"At least one type or method referenced in the ServiceExtenstions.xml file could not be resolved.";
                case "226":
                    return $"Wrap any errors thrown by Lucene when searching.";
                case "227":
                    return $"Wrap any errors thrown by Lucene when indexing.";
                case "228":
                    return $"Wrap any errors thrown when invoking a service extension method.";
                case "230":
                    return $"Search failed to parse a property value.";
                case "231":
                    return $"Generic error for unexpected database issues.";
                case "232":
                    return $"Error occurred calling a config section handler";
                case "233":
                    return $"";
                case "234":
                    return $"Input arrays were of different lengths.";
                case "236":
                    return $"";
                case "237":
                    return $"";
                case "238":
                    return $"";
                case "239":
                    return $"";
                case "240":
                    return $"";
                case "241":
                    return $"";
                case "242":
                    return $"";
                case "243":
                    return $"";
                case "244":
                    return $"";
                case "245":
                    return $"";
                case "246":
                    return $"";
                case "247":
                    return $"";
                case "248":
                    return $"";
                case "249":
                    return $"";
                case "250":
                    return $"";
                case "251":
                    return $"";
                case "252":
                    return $"";
                case "253":
                    return $"";
                case "255":
                    return $"";
                case "256":
                    return $"";
                case "257":
                    return $"";
                case "258":
                    return $"";
                case "259":
                    return $"";
                case "260":
                    return $"";
                case "261":
                    return $"";
                case "262":
                    return $"";
                case "263":
                    return $"";
                case "264":
                    return $"";
                case "265":
                    return $"";
                case "266":
                    return $"";
                case "267":
                    return $"";
                case "268":
                    return $"";
                case "269":
                    return $"";
                case "270":
                    return $"";
                case "271":
                    return $"";
                case "272":
                    return $"";
                case "273":
                    return $"";
                case "274":
                    return $"";
                case "275":
                    return $"";
                case "276":
                    return $"";
                case "277":
                    return $"";
                case "278":
                    return $"";
                case "279":
                    return $"";
                case "280":
                    return $"";
                case "281":
                    return $"";
                case "282":
                    // Of the five RestrictionsOccurred codes, this is the only description that is
                    // neither empty nor the SoapException sentence used by "1092" and "1633".
                    return $"Restrictions occurred";
                case "283":
                    return $"";
                case "284":
                    return $"";
                case "285":
                    return $"";
                case "286":
                    return $"";
                case "287":
                    return $"";
                case "288":
                    return $"";
                case "289":
                    return $"";
                case "290":
                    return $"";
                case "291":
                    return $"";
                case "292":
                    return $"";
                case "293":
                    return $"";
                case "294":
                    return $"This error means that an older client is communicating with a new server and the newer server no longer supports the legacy operation.";
                case "296":
                    return $"";
                case "297":
                    return $"";
                case "299":
                    return $"";
                case "300":
                    // Describes a cause rather than the failure. It is shown after
                    // "BadAuthenticationToken" when the exception message is "300".
                    return $"This can happen when the web services are restarted.";
                case "301":
                    return $"Username and/or Password is invalid, so user cannot be authenticated.";
                case "302":
                    return $"User is not a member of the vault";
                case "303":
                    return $"Invalid permissions for transaction";
                case "304":
                    return $"User is disabled";
                case "306":
                    return $"The compatibility of the Vault doesn't match the server version";
                case "307":
                    return $"The compatibility of the Knowledge Master doesn't match the server version";
                case "308":
                    return $"";
                case "309":
                    return $"";
                case "310":
                    return $"";
                case "311":
                    // Ends with a space that sits at the end of the combined text for this code,
                    // so the final Trim removes it from the display.
                    return $"Attempted to login through WinAuth login user, but user is of Auth Type Vault. ";
                case "312":
                    return $"could be auto create is disabled or could not find a valid AD group";
                case "313":
                    return $"Identity was unauthenticated or anonymous";
                case "318":
                    return $"Unknown WinAuth error occurred.";
                case "319":
                    return $"";
                case "320":
                    return $"";
                case "321":
                    return $"";
                case "322":
                    return $"";
                case "323":
                    return $"";
                case "370":
                    return $"";
                case "400":
                    return $"The routing name already exists.";
                case "401":
                    return $"Must be at least one user assigned to each role.";
                case "402":
                    return $"Can't deactivate the last active routing, or the default routing.";
                case "403":
                    return $"Can't delete a routing in use, the last active routing, or the default routing.";
                case "404":
                    return $"Cannot set a deactive routing to the default.";
                case "405":
                    return $"The user does not have the appropriate routing role to perform the activity.";
                case "406":
                    return $"The user has already performed the activity since the change order last entered the current state.";
                case "407":
                    return $"Routing name contains illegal characters";
                case "408":
                    return $"";
                case "409":
                    return $"";
                case "501":
                    return $"";
                case "502":
                    return $"";
                case "503":
                    return $"";
                case "504":
                    return $"";
                case "505":
                    return $"";
                case "506":
                    return $"";
                case "600":
                    return $"";
                case "601":
                    return $"";
                case "602":
                    return $"";
                case "603":
                    return $"";
                case "700":
                    return $"";
                case "701":
                    return $"";
                case "702":
                    return $"";
                case "703":
                    return $"";
                case "704":
                    return $"";
                case "705":
                    return $"";
                case "706":
                    return $"";
                case "707":
                    return $"";
                case "708":
                    return $"";
                case "709":
                    return $"";
                // Multi-line text built with "\n" only. DisplayErrorMessage places
                // Environment.NewLine around it but leaves these inner breaks alone, so where
                // Environment.NewLine is "\r\n" the output mixes both kinds of break. The text
                // prints as five lines under the name.
                case "1000":
                    return $"Cannot get files by folder id\nCannot get root folder\nCannot get folder by path\nCannot get folder by folder id\nCannot get children for folder id";
                case "1001":
                    return $"Cannot get latest file version based on folder id and file id\nCannot get latest file version based on owner id.";
                case "1002":
                    return $"Cannot get file version based on version id\nCannot get file version based on file id and version number";
                case "1003":
                    return $"This error code should still exist, but none of these items appear to belong here:\nError getting all file versions by owner id (I think this should be throw BadVersionId)\nError downloading file version based on version id and file name (I think this should throw BadVersionId)\nError in GetAllPropertyDefinitions  (I think this should throw BadPropertyDefinitions)\nError in GetAllPropertyDefinitionsExtended (I think this should throw BadPropertyDefinitions)";
                case "1004":
                    return $"Checkout latest file version failed.";
                case "1005":
                    return $"Error checking in file version into database.";
                case "1006":
                    return $"Error undoing check out of file version.";
                case "1007":
                    return $"Bad version id when getting file version dependents or dependencies by version id.";
                case "1008":
                    return $"Cannot add file because file exists.";
                case "1009":
                    return $"Cannot add file (unspecified failure)";
                case "1010":
                    return $"NOT USED ANYMORE.";
                case "1011":
                    return $"Cannot add folder because folder exists.";
                case "1012":
                    return $"Cannot add folder (unable to create/make new folder).";
                case "1013":
                    return $"Cannot get file (file id is invalid).";
                case "1014":
                    return $"Cannot create/make version in database.";
                case "1015":
                    // Codes "1015", "1029" and "1030" return this same short note, so their
                    // displays differ only in the code line and the name.
                    return $"Only have file id, not name";
                case "1016":
                    return $"Cannot undo checkout because user is not the same as user who checked out file.";
                case "1017":
                    return $"Cannot undo checkout because passed in folder id is not the same folder that the file was checked out from.";
                case "1018":
                    return $"Cannot check in file because the file is not currently checked out";
                case "1019":
                    return $"Cannot check in file because the file is not currently checked out by the same user.";
                case "1020":
                    return $"Cannot check in file because passed in folder id is not the same folder that the file was checked out from.";
                case "1021":
                    return $"Cannot check out the file because it is already checked out.";
                case "1022":
                    return $"Only have file version id, not name";
                case "1023":
                    return $"Cannot create folder in database.";
                case "1024":
                    // A header line and two cases separated by "\n", so it prints as three lines
                    // under "GetFolderFailed".
                    return $"Occurs in these cases:\nCannot get folder based on path.\nCannot get folder based on folder id.";
                case "1025":
                    return $"Cannot get root folder from the database.";
                case "1026":
                    return $"File belongs to a library folder.";
                case "1027":
                    return $"Folder is a library folder.";
                case "1028":
                    return $"Cannot move file.";
                case "1029":
                    return $"Only have file id, not name";
                case "1030":
                    return $"Only have file id, not name";
                case "1031":
                    return $"";
                case "1034":
                    return $"Cannot rename the file because there was some other unexpected error.";
                case "1035":
                    return $"Could not create property definition in database.";
                case "1036":
                    return $"";
                case "1037":
                    return $"";
                case "1038":
                    return $"";
                case "1041":
                    return $"";
                case "1042":
                    return $"Create folder rule-check failed:  parent must exist, for all but root";
                case "1043":
                    return $"Create folder rule-check failed:  libs can only have non lib parent if that parent is root.  libs cannot have non lib children.";
                case "1044":
                    return $"Request to share a file to a folder fails because of a concurrent request to share the file to the same folder.";
                case "1045":
                    return $"Request to move a file to a folder fails because of a concurrent request to move the file to the same folder or because of a concurrent request to move the file to another folder";
                case "1046":
                    // The 255-character limit is stated only in this text. No check in this class
                    // enforces it; it is shown to the user as part of the message.
                    return $"Request to create a folder fails because the folder name is longer than 255 characters.";
                case "1047":
                    // Codes 1047 to 1049 have the text "Unused", which is what the user sees after
                    // the name when one of them arrives.
                    return $"Unused";
                case "1048":
                    return $"Unused";
                case "1049":
                    return $"Unused";
                case "1050":
                    return $"Request to conditionally delete a file fails because there are delete restrictions (file has dependent parents files, file is checked out, or file is linked or attached to an item)";
                case "1051":
                    return $"Request to unconditionally delete a file fails because the are delete restrictions that cannot be overridden (file is linked or attached to an item)";
                case "1052":
                    return $"Request to delete a file failed for an unspecified reason.";
                case "1053":
                    return $"Request to conditionally delete a folder fails because there are delete restrictions on one or more child files (file has dependent parents files, file is checked out, or file is linked or attached to an item)";
                case "1054":
                    return $"Request to unconditionally delete a folder fails because the are delete restrictions that cannot be overridden on one or more child files (file is linked or attached to an item)";
                case "1055":
                    return $"Request to delete a folder fails due to an unspecified reason";
                case "1056":
                    return $"The keep count must be >= 1, and the minimum age must be >= 0";
                case "1057":
                    return $"Occurs when something goes wrong while purging file iterations from the database, or while deleting files from the file store";
                case "1058":
                    return $"If the Unique File Name Required Vault option is ON, a request to Add or Checkin a file with the same name as a file already existing in the Vault will fail with this error.";
                case "1059":
                    return $"Occurs when an attempt to update a Folder fails for an unspecified reason.";
                case "1060":
                    return $"Occurs when an attempt to update a Folder Name fails because another Folder with that name exists in the parent.";
                case "1061":
                    return $"Label ID is invalid";
                case "1062":
                    return $"Label Name contains invalid characters";
                case "1063":
                    return $"Label Name already exists in vault";
                case "1064":
                    return $"Cannot create label in database.";
                case "1065":
                    return $"";
                case "1066":
                    return $"";
                case "1067":
                    return $"";
                case "1069":
                    return $"";
                case "1072":
                    return $"";
                case "1073":
                    return $"Now used as: documentRestriction_11; documentRestriction_12; documentRestriction_13 in document world.";
                case "1074":
                    return $"Folder with the same name already exists in the destination folder";
                case "1075":
                    return $"Folder begin moved has descendent files that are checked out.";
                case "1076":
                    return $"Move folder rule-check failed:  parent must exist, for all but root";
                case "1077":
                    return $"Move folder rule-check failed:  libs can only have non lib parent if that parent is root.  libs cannot have non lib children.";
                case "1078":
                    return $"A null path or path will illegal characters has been passed in.";
                case "1079":
                    return $"";
                case "1080":
                    return $"A null value has been passed in where null values are not allowed.";
                case "1081":
                    return $"The date is out of range for the DB.  The date should be between 1-1-1753 and 12-31-9999";
                case "1082":
                    return $"The input arrays were not of the same size";
                case "1083":
                    return $"";
                case "1084":
                    return $"Cannot undo check out of the file because the file is not currently checked out.";
                case "1085":
                    return $"The search operator is not valid.";
                case "1086":
                    return $"The folder being operated on is empty.";
                case "1087":
                    return $"A empty string has been passed in where its is not allowed.";
                case "1088":
                    // One of the longest texts in the table. It has no line breaks, so it is
                    // appended as a single line and any wrapping is left to whatever displays the
                    // string.
                    return $"BOM information is stored with each file iteration as an xml string.  The xml format differs between Vault releases.  In order to identity the different formats, each string is marked with an namespace.  The server uses the namespace to determine how the xml string should be converted into a BOM object.  If the server encounters a string without a recognized namespace, it will return this code.";
                case "1089":
                    return $"During AddFile and CheckinFile calls, the client can supply BOM information for the file in the form of a OBM object.  The server then sotres this information with the file iteration and it is used during the promot process.  The server validates the BOM information against the defined schema, if validation fails, this code is returned.";
                case "1090":
                    return $"Property Def Id is invalid.";
                case "1091":
                    return $"The file being checked out does not live in the specified folder, therefore it cannot be used as the checkout folder.";
                case "1092":
                    // In a display, this sentence is followed by the restriction lines parsed from
                    // the SOAP exception detail, separated by one line break. For example
                    // "...SoapException detail." is followed by "1001 FileCheckedOut".
                    return $"Restrictions have occurred. More information available in SoapException detail.";
                case "1093":
                    return $"Failed trying to determine restrictions.";
                case "1094":
                    return $"Property groups must include a minimum of 2 property definitions.";
                case "1098":
                    return $"The file cannot be moved because it is locked";
                case "1100":
                    return $"";
                case "1101":
                    return $"";
                case "1102":
                    return $"";
                case "1103":
                    return $"";
                case "1104":
                    return $"";
                case "1106":
                    return $"The client has submitted a search against file content but the Vault Content Indexing is disabled.";
                case "1107":
                    return $"This error will be raised if AddFile or UploadFilePart is called without including a DIME attachment.";
                case "1108":
                    return $"This error will be raised by AddFile and AddUploadedFile is the filename supplied for the new file is null, empty or contains invalid characters.  CheckinFile and CheckinUploadedFile will raise this error if the newFilename propvided contains invalid characters.";
                case "1109":
                    return $"";
                case "1110":
                    return $"";
                case "1111":
                    return $"";
                case "1112":
                    return $"";
                case "1113":
                    return $"";
                case "1114":
                    return $"";
                case "1115":
                    return $"";
                case "1116":
                    return $"Raised when the Filter Config information cannot be saved to disk.";
                case "1117":
                    return $"";
                case "1118":
                    return $"";
                case "1119":
                    return $"";
                case "1120":
                    // Lists operation names rather than a sentence, and it is shown as written
                    // beneath "FolderFileNameCollision".
                    return $"AddFile, CheckinFile, MoveFile, ShareFile, AddFolder";
                case "1121":
                    return $"";
                case "1122":
                    return $"";
                case "1123":
                    return $"";
                case "1124":
                    return $"";
                case "1125":
                    return $"";
                case "1126":
                    return $"";
                case "1127":
                    return $"";
                case "1128":
                    return $"";
                case "1129":
                    return $"";
                case "1130":
                    return $"";
                case "1131":
                    return $"";
                case "1132":
                    return $"";
                case "1133":
                    return $"";
                case "1134":
                    return $"";
                case "1135":
                    return $"";
                case "1136":
                    return $"";
                case "1137":
                    return $"";
                case "1138":
                    return $"This checkin operation requires an uploaded file.";
                case "1139":
                    return $"This upload ticket has already been used.";
                case "1140":
                    return $"The uploaded file extension doesn't match the file name";
                case "1141":
                    return $"File purge must be enabled on this vault to proceed. Please contact your administrator";
                case "1200":
                    return $"";
                case "1300":
                    return $"Occurs when item revision ID is bad, user ID is bad";
                case "1301":
                    return $"The user ID couldn't be used to create an item revision";
                case "1302":
                    return $"The item revision couldn't be used to create the new item revision";
                case "1303":
                    return $"The master item ID didn't return the tip item revision";
                case "1304":
                    return $"Item revision is less than or equal to current revision";
                case "1305":
                    return $"Item revision isn't in current revision scheme";
                case "1306":
                    return $"The item or unpinned item iteration associations could not be updated";
                case "1307":
                    return $"The item, its attachments, or unpinned item iteration associations could not be updated";
                case "1308":
                    return $"Item could not be deleted";
                case "1309":
                    // Ends with a space that is the last character of the combined text for this
                    // code, so DisplayErrorMessage's Trim removes it.
                    return $"Tip item revisions could not be retrieved ";
                case "1310":
                    return $"Item revision history could not be retrieved";
                case "1311":
                    return $"Item revision could not be retrieved. Please refresh and try again";
                case "1312":
                    return $"Rolled up BOM could not be retrieved";
                case "1313":
                    return $"BOM links and revisions could not be retrieved";
                case "1314":
                    return $"The selected BOMs could not be compared";
                case "1315":
                    return $"Next revision options could not be retrieved";
                case "1316":
                    return $"File iterations could not be promoted";
                case "1317":
                    return $"Could not update items from files";
                case "1318":
                    return $"Could not get restrictions for promote and udpate";
                case "1319":
                    return $"";
                case "1320":
                    return $"Could not create an item revision";
                case "1321":
                    return $"Could not get item revision to edit";
                case "1322":
                    return $"Could not delete item iterations";
                case "1323":
                    return $"Could not get lifecycle definitions";
                case "1324":
                    return $"Could not get item iteration attachments";
                case "1325":
                    return $"Could not get file links for item";
                case "1326":
                    return $"Could not get restrictions for lifecycle state changes";
                case "1327":
                    return $"Could not perform bulk lifecycle change";
                case "1328":
                    return $"";
                case "1329":
                    return $"";
                case "1330":
                    return $"";
                case "1333":
                    return $"";
                case "1334":
                    return $"";
                case "1335":
                    return $"";
                case "1336":
                    return $"";
                case "1337":
                    return $"";
                case "1338":
                    return $"";
                case "1339":
                    return $"";
                case "1341":
                    return $"";
                case "1344":
                    return $"";
                case "1349":
                    return $"";
                case "1350":
                    return $"";
                case "1351":
                    return $"";
                case "1352":
                    return $"";
                case "1358":
                    return $"";
                case "1361":
                    return $"";
                case "1362":
                    return $"Could not promote files due to concurrency issues.";
                case "1364":
                    return $"An Invalid Lock has occurred.  You were not able to obtain a lock for this operation or your lock expired.";
                case "1365":
                    return $"";
                case "1366":
                    return $"";
                case "1367":
                    return $"";
                case "1368":
                    return $"";
                case "1369":
                    return $"";
                case "1370":
                    return $"";
                case "1371":
                    return $"";
                case "1372":
                    return $"";
                case "1373":
                    return $"";
                case "1374":
                    return $"";
                case "1375":
                    return $"";
                case "1376":
                    return $"";
                case "1377":
                    return $"";
                case "1378":
                    return $"";
                case "1379":
                    return $"";
                case "1381":
                    return $"Update BOM failed.";
                case "1384":
                    return $"";
                case "1385":
                    return $"";
                case "1386":
                    return $"";
                // Empty, so for "1387" the display has a blank line between "RestrictionsOccurred"
                // and the first restriction line.
                case "1387":
                    return $"";
                case "1388":
                    return $"";
                case "1389":
                    return $"";
                case "1390":
                    return $"";
                case "1391":
                    return $"";
                case "1392":
                    return $"";
                case "1393":
                    return $"";
                case "1394":
                    return $"";
                case "1395":
                    return $"";
                case "1396":
                    return $"";
                case "1398":
                    return $"";
                case "1399":
                    return $"";
                case "1400":
                    return $"";
                case "1401":
                    return $"";
                case "1402":
                    return $"";
                case "1403":
                    return $"";
                case "1404":
                    return $"";
                case "1405":
                    return $"Item version identified incorrectly.";
                case "1406":
                    return $"";
                case "1407":
                    return $"";
                case "1408":
                    return $"Could not retreive rollback information.";
                case "1409":
                    return $"";
                case "1410":
                    return $"";
                case "1411":
                    return $"";
                case "1412":
                    return $"";
                case "1413":
                    return $"";
                case "1414":
                    return $"";
                case "1415":
                    return $"";
                case "1416":
                    return $"";
                case "1417":
                    return $"";
                case "1418":
                    return $"";
                case "1419":
                    return $"";
                case "1420":
                    return $"";
                case "1421":
                    return $"";
                case "1422":
                    return $"";
                case "1423":
                    return $"";
                case "1424":
                    return $"";
                case "1425":
                    return $"File version identified incorrectly.";
                case "1426":
                    return $"";
                case "1427":
                    return $"Could not create a property constraint for the property because one of the some type already exists.";
                case "1428":
                    return $"";
                case "1429":
                    return $"";
                case "1430":
                    return $"";
                case "1431":
                    return $"";
                case "1432":
                    return $"";
                case "1433":
                    return $"";
                case "1434":
                    return $"";
                case "1435":
                    return $"";
                case "1436":
                    return $"";
                case "1437":
                    return $"";
                case "1440":
                    return $"Item History purge failed";
                case "1441":
                    return $"Unable to purge item history by item master ID";
                case "1442":
                    return $"";
                case "1443":
                    return $"";
                case "1445":
                    return $"";
                case "1446":
                    return $"";
                case "1447":
                    return $"";
                case "1448":
                    return $"";
                case "1450":
                    return $"Unable to import item data from XML";
                case "1451":
                    return $"Unable to export BOM data to XML";
                case "1452":
                    return $"Unable to import BOM data from XML";
                case "1453":
                    return $"Unable to export BOM other data to XML";
                case "1454":
                    return $"Unable to import BOM other data from XML";
                case "1455":
                    return $"";
                case "1456":
                    return $"Property definition data export failed";
                case "1457":
                    return $"Property definition data import failed";
                case "1458":
                    return $"BOM component reference designator data export failed";
                case "1459":
                    return $"Import unit of measure data failed";
                case "1460":
                    // The escaped quotes put literal double quotes around the setting name in the
                    // displayed text.
                    return $"Could not retrieve the \"Item Assignment Behavior\" setting";
                case "1461":
                    return $"Could not set the \"Item Assignment Behavior\" setting";
                case "1464":
                    return $"BOM component identified incorrectly. Please refresh and try again";
                case "1465":
                    return $"BOM component is already linked to an item";
                case "1468":
                    return $"A child component is unassignable. Please check-out and check-in the target and parent files using the appropriate add-in";
                case "1469":
                    return $"The current server configuration does not allow subcomponent links";
                case "1500":
                    return $"";
                case "1501":
                    return $"";
                case "1502":
                    return $"";
                case "1503":
                    return $"";
                case "1504":
                    return $"";
                case "1505":
                    return $"";
                case "1506":
                    return $"";
                case "1507":
                    return $"";
                case "1508":
                    return $"";
                case "1509":
                    return $"";
                case "1510":
                    return $"";
                case "1511":
                    return $"";
                case "1512":
                    return $"";
                case "1513":
                    return $"";
                case "1514":
                    return $"";
                case "1515":
                    return $"";
                case "1520":
                    return $"";
                case "1521":
                    return $"";
                case "1522":
                    return $"";
                case "1523":
                    return $"";
                case "1524":
                    return $"";
                case "1525":
                    return $"";
                case "1526":
                    return $"";
                case "1527":
                    return $"";
                case "1528":
                    return $"";
                case "1529":
                    return $"";
                case "1530":
                    return $"";
                case "1531":
                    return $"";
                case "1532":
                    return $"";
                case "1533":
                    return $"";
                case "1534":
                    return $"";
                case "1535":
                    return $"";
                case "1536":
                    return $"";
                case "1537":
                    return $"";
                case "1538":
                    return $"";
                case "1539":
                    return $"";
                case "1540":
                    return $"";
                case "1541":
                    return $"";
                case "1542":
                    return $"";
                case "1543":
                    return $"";
                case "1544":
                    return $"";
                case "1545":
                    return $"";
                case "1546":
                    return $"";
                case "1547":
                    return $"";
                case "1548":
                    return $"";
                case "1549":
                    return $"";
                case "1550":
                    return $"";
                case "1551":
                    return $"";
                case "1552":
                    return $"";
                case "1553":
                    return $"";
                case "1554":
                    return $"";
                case "1555":
                    return $"";
                case "1600":
                    return $"The state has changed since the last refresh so the action is not valid.";
                case "1601":
                    // A one-word marker. A message of "1601" displays "ActionDenied" followed by
                    // "OBSOLETE".
                    return $"OBSOLETE";
                case "1602":
                    return $"";
                case "1603":
                    return $"The approval deadline is in the past";
                case "1604":
                    return $"No such change order exists with the specified ID";
                case "1605":
                    return $"No such numbering scheme exists for change orders with the specified ID";
                case "1606":
                    return $"No routing exists for the change order process with the specified ID";
                case "1607":
                    return $"Cannot add a change order since the change order number already exists.";
                case "1608":
                    return $"Could not find the specified change order";
                case "1609":
                    return $"Unable to add change order";
                case "1610":
                    return $"";
                case "1611":
                    return $"The change order is locked by another user";
                case "1612":
                    return $"The item is being managed by another change order";
                case "1613":
                    return $"A change order type defines a set of properties that should be attached to a change order.";
                case "1614":
                    return $"";
                case "1615":
                    return $"";
                case "1616":
                    return $"Could not get change order types";
                case "1617":
                    return $"";
                case "1618":
                    return $"Could not get a number for a change order";
                case "1619":
                    return $"Could not get change order numbering schemes";
                case "1620":
                    return $"";
                case "1621":
                    return $"";
                case "1622":
                    return $"";
                case "1623":
                    return $"";
                case "1624":
                    return $"";
                case "1625":
                    return $"";
                case "1626":
                    return $"";
                case "1627":
                    return $"";
                case "1628":
                    return $"Cannot make item on change order editable";
                case "1629":
                    return $"";
                case "1630":
                    return $"The change order creator cannot have change requestor role revoked.";
                case "1631":
                    return $"You must have the Change Requestor role on this change order's routing to perform the operation.";
                case "1632":
                    return $"";
                case "1633":
                    // Identical to the text for "1092". Any restriction lines parsed from the
                    // exception detail follow it on the next lines.
                    return $"Restrictions have occurred. More information available in SoapException detail.";
                case "1634":
                    return $"You cannot add obsolete items to a change order";
                case "1635":
                    // Codes 1635 to 1640 describe resource identifiers rather than user-facing
                    // sentences. They are shown verbatim, so the upper-case identifiers appear in
                    // the display.
                    return $"used as IDS_NUMBERINGSCHEME_GET_STARTNUMBER_FAILED in Change Order world.";
                case "1636":
                    return $"used as IDS_NUMBERINGSCHEME_GET_STARTNUMBER_PROVIDER_ERROR in Change Order world.";
                case "1637":
                    return $"used as IDS_NUMBERINGSCHEME_SET_STARTNUMBER_FAILED in Change Order world.";
                case "1638":
                    return $"used as IDS_NUMBERINGSCHEME_SET_STARTNUMBER_PROVIDER_ERROR in Change Order world.";
                case "1639":
                    return $"used as IDS_NUMBERINGSCHEME_SET_STARTNUMBER_LESS_ERROR in Change Order world.";
                case "1640":
                    return $"used as IDS_CHANGEORDER_CREATE_FAILED in Change Order world.";
                case "1641":
                    return $"Could not retreive rollback information.";
                case "1642":
                    return $"";
                case "1643":
                    return $"";
                case "1644":
                    return $"";
                case "1645":
                    return $"";
                case "1646":
                    return $"Could not get item related user defined property definitions for change order type.";
                case "1647":
                    return $"";
                case "1648":
                    return $"";
                case "1649":
                    return $"";
                case "1650":
                    return $"Could not get item property definitions";
                case "1651":
                    return $"Could not get user defined property definitions";
                case "1652":
                    return $"";
                case "1653":
                    return $"Unable to add user defined property definition to item";
                case "1654":
                    return $"Unable to get properties by change order ID";
                case "1655":
                    return $"Unable to get properties by change order ID and item ID";
                case "1656":
                    return $"";
                case "1657":
                    return $"";
                case "1658":
                    return $"Unable to get markup folder";
                case "1659":
                    return $"Unable to get markup folder";
                case "1660":
                    return $"Invalid markup folder";
                case "1661":
                    return $"Invalid markup folder";
                case "1664":
                    return $"";
                case "1665":
                    return $"";
                case "1666":
                    return $"Unable to get default workflow";
                case "1667":
                    return $"Unable to set default workflow";
                case "1668":
                    return $"Unable to get all active workflows";
                case "1669":
                    return $"Unable to get workflow info";
                case "1670":
                    return $"Unable to get change order Markup folder ID";
                case "1671":
                    return $"Unable to set change order Markup folder ID";
                case "1674":
                    return $"No default workflow available";
                case "1675":
                    return $"Invalid workflow ID pattern/format";
                case "1676":
                    return $"Unable to get initial workflow";
                case "1677":
                    return $"Invalid workflow role ID";
                case "1678":
                    return $"Invalid workflow active ID";
                case "1679":
                    return $"";
                case "1680":
                    return $"Unable to add comment";
                case "1681":
                    return $"Unable to add comment";
                case "1682":
                    return $"Unable to get the change order markup folder configuration";
                case "1683":
                    return $"Unable to set the change order markup folder configuration";
                case "1684":
                    return $"Unable to add a markup";
                case "1685":
                    return $"Unable to add a markup";
                case "1686":
                    return $"Message components are null";
                case "1687":
                    return $"Bad date format";
                case "1688":
                    return $"";
                case "1689":
                    return $"";
                case "1690":
                    return $"";
                case "1691":
                    return $"";
                case "1809":
                    return $"";
                case "1810":
                    return $"";
                case "1811":
                    return $"";
                case "1812":
                    return $"";
                case "1813":
                    return $"";
                case "1814":
                    return $"";
                case "1815":
                    return $"";
                case "1816":
                    return $"";
                case "1817":
                    return $"";
                case "1818":
                    return $"";
                case "1819":
                    return $"";
                case "1820":
                    return $"";
                case "1821":
                    return $"";
                case "1822":
                    return $"";
                case "1823":
                    return $"";
                case "1824":
                    return $"";
                case "1825":
                    return $"";
                case "1826":
                    return $"";
                case "1827":
                    return $"";
                case "1828":
                    return $"";
                case "1829":
                    return $"";
                case "1830":
                    return $"";
                case "1831":
                    return $"";
                case "1832":
                    return $"";
                case "1833":
                    return $"";
                case "1834":
                    return $"";
                case "1835":
                    return $"";
                case "1836":
                    return $"";
                case "2000":
                    return $"";
                case "2001":
                    return $"An attempt to publish new data failed because it would overwrite existing data";
                case "2002":
                    return $"An attempt to re-publish data failed because it has become out of date.";
                case "2003":
                    return $"";
                case "2010":
                    return $"An error occurred while trying to write LibraryInfo object to library.";
                case "2011":
                    return $"An error occurred while trying to read LibraryInfo object from library.";
                case "2012":
                    return $"The specified library ID was not found.";
                case "2019":
                    return $"The specified aspect name is either not supported or is being used improperly.";
                case "2020":
                    return $"An attempt to get or delete the specified object data, or to get its version failed because no such object exists.";
                case "2021":
                    return $"An attempt to add a child category failed because its parent does not exist.";
                case "2022":
                    return $"";
                case "2023":
                    // Shown as the last line of the display for "2023", under
                    // "AttachLibrary_GeneralFailure".
                    return $"Unused";
                case "2024":
                    return $"";
                case "2025":
                    return $"Unused";
                case "2026":
                    return $"Unused";
                case "2027":
                    return $"";
                case "2028":
                    return $"Unused";
                case "2029":
                    return $"Unused";
                case "2030":
                    return $"Unused";
                case "2031":
                    return $"";
                case "2032":
                    return $"Unused";
                case "2033":
                    return $"Unused";
                case "2034":
                    return $"Unused";
                case "2035":
                    return $"Unused";
                case "2036":
                    return $"Unused";
                case "2037":
                    return $"";
                case "2038":
                    return $"";
                case "2039":
                    return $"";
                case "2040":
                    return $"Unused";
                case "2041":
                    return $"Unused";
                case "2042":
                    return $"Unused";
                case "2043":
                    return $"Unused";
                case "2044":
                    return $"A null or empty lang string was passed to GetTableOfContents";
                case "2045":
                    return $"Unused";
                case "2050":
                    return $"";
                case "2051":
                    return $"";
                case "2052":
                    return $"";
                case "2053":
                    return $"";
                case "2054":
                    return $"";
                case "2055":
                    return $"";
                case "2056":
                    return $"Search was not called with proper query xml";
                case "2057":
                    return $"Search did not specify anything to return";
                case "2058":
                    return $"";
                case "2059":
                    return $"";
                case "2060":
                    return $"Search did not fully specify a return value";
                case "2061":
                    return $"Search specified a duplicate reference in a return value";
                case "2062":
                    return $"Search referenced a return value that does not exist";
                case "2063":
                    return $"Search constraint did not specifiy an operator";
                case "2064":
                    return $"Search constraint did not specify a value";
                case "2065":
                    return $"";
                case "2066":
                    return $"Search returns or is constrained by a a property that does not exist";
                case "2067":
                    return $"";
                case "2068":
                    return $"";
                case "2069":
                    return $"";
                case "2070":
                    return $"";
                case "2071":
                    return $"";
                case "2072":
                    return $"";
                case "2073":
                    return $"";
                case "2074":
                    return $"";
                case "2075":
                    return $"";
                case "2076":
                    return $"Search resulted in a SQL error";
                case "2077":
                    return $"";
                case "2078":
                    return $"Search contained an unknown category parameter";
                case "2079":
                    return $"";
                case "3000":
                    return $"Invalid schema";
                case "3001":
                    return $"XML error - namespace is incorrect";
                case "3002":
                    return $"";
                case "3003":
                    return $"";
                case "3004":
                    return $"";
                case "3005":
                    return $"";
                case "3006":
                    return $"";
                case "3007":
                    return $"";
                case "3008":
                    return $"";
                case "3009":
                    return $"";
                case "3011":
                    return $"Manual lifecycle state changes are prohibited. Please contact your administrator.";
                case "3100":
                    return $"";
                case "3101":
                    return $"";
                case "3102":
                    return $"";
                case "3104":
                    return $"";
                case "3105":
                    return $"";
                case "3106":
                    return $"";
                case "3107":
                    return $"";
                case "3108":
                    return $"";
                case "3109":
                    return $"";
                case "3110":
                    return $"";
                case "3111":
                    return $"";
                case "3115":
                    return $"";
                case "3116":
                    return $"";
                case "3120":
                    return $"";
                case "3121":
                    return $"";
                case "3122":
                    return $"";
                case "3123":
                    return $"";
                case "3124":
                    return $"";
                case "3125":
                    return $"";
                case "3126":
                    return $"";
                case "3127":
                    return $"";
                case "3200":
                    return $"Lifecycle state name is not unique";
                case "3201":
                    return $"Initial state does not exist in lifecycle states";
                case "3202":
                    return $"From state does not exist in lifecycle states";
                case "3203":
                    return $"To state does not exist in lifecycle states";
                case "3204":
                    return $"From state and to state cannot be the same";
                case "3205":
                    return $"Composite of StateTransition/FromState and StateTransition/ToState must be unique";
                case "3206":
                    return $"Definition's display name resource doesn't exist";
                case "3207":
                    return $"Definition's display name resource is empty";
                case "3208":
                    return $"Definition's description resource doesn't exist";
                case "3209":
                    return $"State's display name resource doesn't exist";
                case "3210":
                    return $"State's display name resource is empty";
                case "3211":
                    return $"State's description resource doesn't exist";
                case "3212":
                    return $"Comment's value resource doesn't exist";
                case "3213":
                    return $"One state has no default comment or has more than 1 default comment";
                case "3214":
                    return $"Rule's property name is invalid";
                case "3215":
                    return $"Rule's property definition cannot be found";
                case "3217":
                    return $"The revision scheme format exceeded the max allowed length";
                case "3300":
                    return $"";
                case "3304":
                    return $"";
                case "3306":
                    return $"";
                case "3307":
                    return $"";
                case "3308":
                    return $"";
                case "3309":
                    return $"";
                case "3310":
                    return $"";
                case "3311":
                    return $"";
                case "3312":
                    return $"";
                case "3313":
                    return $"";
                case "3314":
                    return $"";
                case "3315":
                    return $"";
                case "3316":
                    return $"";
                case "3321":
                    return $"";
                case "3322":
                    return $"";
                case "3330":
                    return $"";
                case "3331":
                    return $"";
                case "3333":
                    return $"";
                case "3334":
                    return $"";
                case "3335":
                    return $"";
                case "3336":
                    return $"";
                case "3337":
                    return $"";
                case "3338":
                    return $"";
                case "3339":
                    return $"";
                case "3340":
                    return $"";
                case "3341":
                    return $"";
                case "3342":
                    return $"";
                case "3343":
                    return $"";
                case "3344":
                    return $"";
                case "3345":
                    return $"";
                case "3346":
                    return $"";
                case "3400":
                    return $"";
                case "3401":
                    return $"";
                case "3402":
                    return $"";
                case "3403":
                    return $"";
                case "3404":
                    return $"";
                case "3405":
                    return $"";
                case "3406":
                    return $"";
                case "3407":
                    return $"";
                case "3408":
                    return $"";
                case "3409":
                    return $"The sequence the definition refers to does not exist";
                case "3410":
                    return $"";
                case "3411":
                    return $"";
                case "3412":
                    return $"";
                case "3413":
                    return $"";
                case "3414":
                    return $"";
                case "3415":
                    return $"";
                case "3416":
                    return $"";
                case "3417":
                    return $"";
                case "3418":
                    return $"";
                case "3419":
                    return $"The number of labels should be more than 1";
                case "3420":
                    return $"no or more than one default label";
                case "3421":
                    return $"";
                case "3422":
                    return $"Label does not meet the pattern";
                case "3423":
                    return $"";
                case "3424":
                    return $"";
                case "3425":
                    return $"";
                case "3426":
                    return $"";
                case "3427":
                    return $"";
                case "3428":
                    return $"";
                case "3429":
                    return $"no or more than 1 default comment";
                case "3430":
                    return $"";
                case "3431":
                    return $"separator exists in revision labels";
                case "3432":
                    return $"";
                case "3433":
                    return $"";
                case "3434":
                    return $"";
                case "3500":
                    return $"";
                case "3501":
                    return $"";
                case "3502":
                    return $"";
                case "3503":
                    return $"";
                case "3504":
                    return $"";
                case "3505":
                    return $"";
                case "3506":
                    return $"";
                case "3507":
                    return $"";
                case "3508":
                    return $"";
                case "3509":
                    return $"";
                case "3510":
                    return $"";
                case "3511":
                    return $"";
                case "3512":
                    return $"";
                case "3513":
                    return $"";
                case "3514":
                    return $"";
                case "3515":
                    return $"";
                case "3516":
                    return $"";
                case "3517":
                    return $"";
                case "3518":
                    return $"";
                case "3519":
                    return $"";
                case "3600":
                    return $"Invalid property set ID";
                case "3601":
                    return $"Beahvior class name is not available";
                case "3603":
                    return $"Can not assign property definitions";
                case "3604":
                    return $"Property definition display name is not provided";
                case "3605":
                    return $"More than one default behavior found";
                case "3700":
                    return $"";
                case "3701":
                    return $"";
                case "3702":
                    return $"";
                case "3703":
                    return $"";
                case "3704":
                    return $"";
                case "3705":
                    return $"";
                case "3706":
                    return $"";
                case "3707":
                    return $"";
                case "3708":
                    return $"";
                case "3709":
                    return $"";
                case "3710":
                    return $"";
                case "3711":
                    return $"Category name is invalid";
                case "3800":
                    return $"Category display name is not provided";
                case "3801":
                    return $"Category color is invalid";
                case "3802":
                    return $"Supported behavior class is unknown";
                case "3803":
                    return $"Required behavior is missing";
                case "3804":
                    return $"";
                case "3805":
                    return $"";
                case "3806":
                    return $"";
                case "3900":
                    return $"";
                case "3901":
                    return $"";
                case "3902":
                    return $"";
                case "3903":
                    return $"";
                case "3904":
                    return $"";
                case "3905":
                    return $"";
                case "3906":
                    return $"";
                case "3907":
                    return $"";
                case "3908":
                    return $"";
                case "3909":
                    return $"";
                case "3910":
                    return $"";
                case "3911":
                    return $"";
                case "3912":
                    return $"";
                case "3913":
                    return $"";
                case "3914":
                    return $"";
                case "3915":
                    return $"";
                case "3916":
                    return $"";
                case "3917":
                    return $"";
                case "3918":
                    return $"";
                case "3919":
                    return $"";
                case "3920":
                    return $"";
                case "3921":
                    return $"";
                case "3922":
                    return $"";
                case "3923":
                    return $"";
                case "3924":
                    // Three lines separated by "\n". The whole block is appended after
                    // "InvalidMappingTarget_TOPropertyIsReadOnly" when the message is "3924".
                    return $"Certain Inventor file properties are read-only. Trying to write to them will throw exceptions (from Inventor APIs), so we should not allow mappings TO them.\nThis message will probably never get used, since the client should not allow users to create such a mapping.\nThis is a temporary solution for the May 2008 release.  The property subsystem should account for read-only properties in the Sydney release, thus removing the need for this Inventor-specific logic";
                case "3925":
                    return $"";
                case "3926":
                    return $"";
                case "3927":
                    return $"Property list values contains duplicates";
                case "3928":
                    return $"Property list does not include a default value";
                case "3929":
                    return $"Not all property definitions can be used as from mapping targets.";
                case "3930":
                    return $"Not all property definitions can be used as to mapping targets.";
                case "3931":
                    return $"New constraint can't be added or new default value can't be updated if the default value is not compliant with it.";
                case "3932":
                    return $"The updated property value must be one of the value list for property definition of list type.";
                case "3933":
                    return $"";
                case "4000":
                    return $"";
                case "4001":
                    return $"";
                case "4002":
                    return $"";
                case "4003":
                    return $"";
                case "4004":
                    return $"";
                case "4100":
                    return $"XML error - numbering scheme name is empty";
                case "4101":
                    return $"XML error - numbering scheme name is not unique";
                case "4102":
                    return $"XML error - default numbering scheme is not found";
                case "4103":
                    return $"XML error - more than one default numbering scheme is found";
                case "4104":
                    return $"XML error - numbering scheme namespace is empty";
                case "4105":
                    return $"XML error - numbering scheme field index is invalid";
                case "4106":
                    return $"XML error - numbering scheme must contain at least one field";
                case "4107":
                    return $"XML error - numbering scheme resource couldn't be found";
                case "4108":
                    return $"XML error - numbering scheme has duplicate resource key";
                case "4200":
                    return $"Invalid xml namespace";
                case "4201":
                    return $"Validation error";
                case "4400":
                    return $"";
                case "4401":
                    return $"";
                case "4402":
                    return $"";
                case "4403":
                    return $"";
                case "4405":
                    return $"";
                case "4407":
                    return $"";
                case "4408":
                    return $"";
                case "4410":
                    return $"";
                case "4411":
                    return $"";
                case "4412":
                    return $"";
                case "4413":
                    return $"";
                case "4414":
                    return $"";
                case "4415":
                    return $"";
                case "4416":
                    return $"";
                case "4417":
                    return $"";
                case "4418":
                    return $"";
                case "4419":
                    return $"";
                case "4420":
                    return $"";
                case "4421":
                    return $"";
                case "4423":
                    return $"";
                case "4424":
                    return $"";
                case "4425":
                    return $"";
                case "4500":
                    return $"Unknown property definition";
                case "4501":
                    return $"Unknown content source";
                case "4600":
                    // The \" escapes put quotation marks around D in the displayed sentence.
                    return $"Systems names set through the API must be a GUID, \"D\" format.";
                case "4601":
                    return $"";
                case "4602":
                    return $"";
                case "8000":
                    return $"";
                case "8001":
                    return $"";
                case "8002":
                    return $"";
                case "8003":
                    return $"";
                case "8004":
                    return $"";
                case "8005":
                    return $"";
                case "8006":
                    return $"";
                case "8007":
                    return $"";
                case "8008":
                    return $"";
            }
            // Unknown or null codes give an empty description, which DisplayErrorMessage trims
            // away, so only the name or the raw code is shown.
            return "";
        }

        /// <summary>
        /// Maps a restriction code, as read from an sl:code attribute, to a name. Restriction codes
        /// are their own numbering: "1000" here is FileDependantParents, not the BadFolderId that
        /// GetErrorName returns. An unknown code comes back unchanged, so DisplayErrorMessage
        /// prints it twice, as in "9999 9999".
        /// </summary>
        public static string GetRestrictionName(string errorNumber)
        {
            // The switch is exact and case-sensitive, so codes with surrounding whitespace or
            // leading zeros, such as "01000", are not matched and are echoed back.
            switch (errorNumber)
            {
                // Codes 1000 to 1020 cover file and folder restrictions. Codes 1005, 1008 and 1015
                // are not listed and fall through to the raw code. Example display line: "1000
                // FileDependantParents".
                case "1000":
                    return "FileDependantParents";
                case "1001":
                    return "FileCheckedOut";
                case "1002":
                    return "FileOldVersion";
                case "1003":
                    return "FileLinkedToItem";
                case "1004":
                    return "FileAttachedToItem";
                case "1006":
                    return "FileParentSameName";
                case "1007":
                    return "FolderIsRoot";
                // The names for 1009 to 1013 match error names from GetErrorName (BadFolderId is
                // error 1000, and the MoveFolder names are errors 1074 to 1077), but the numbers
                // differ between the two tables.
                case "1009":
                    return "BadFolderId";
                case "1010":
                    return "MoveFolderExists";
                case "1011":
                    return "MoveFolderDescendentCheckedOut";
                case "1012":
                    return "MoveFolderChildRootInvalid";
                case "1013":
                    return "MoveFolderLibraryRelationshipInvalid";
                case "1014":
                    return "MoveFolderConcurrent";
                case "1016":
                    return "FileStatusTrackingDisabled";
                case "1017":
                    return "FileStatusChildNotUpToDate";
                case "1018":
                    return "MoveFolderDestinationIsDescendant";
                case "1019":
                    return "MoveFolderDestinationIsSelf";
                case "1020":
                    return "FileNotCheckedOut";
                // Codes 1100 to 1105 name unit-of-measure restrictions. For example a restriction
                // "1102" displays as "1102 UnitOfMeasureBaseUnitConversionFactorMustBe1" followed
                // by its sentence.
                case "1100":
                    return "UnitOfMeasureSystemCannotBeChanged";
                case "1101":
                    return "UnitOfMeasureInUse";
                case "1102":
                    return "UnitOfMeasureBaseUnitConversionFactorMustBe1";
                case "1103":
                    return "UnitOfMeasureNameConflictInFamily";
                case "1104":
                    return "UnitOfMeasureAbbreviationConflictInFamily";
                case "1105":
                    return "UnitOfMeasureInvalidBase";
                // The returned name ends in "ID" while GetErrorName returns "BadFileIterationId"
                // for the same number, so an exact, case-sensitive comparison between the two
                // tables does not match.
                case "1425":
                    return "BadFileIterationID";

                // Codes 2000 to 2048 are item restrictions. Restriction "2019" is
                // ItemNotRestorable while error "2019" is InvalidFamilyAspect, which shows why the
                // two tables must not be mixed.
                case "2000":
                    return "ItemLocked";
                case "2001":
                    return "ItemStateMustBeWIP";
                case "2009":
                    return "ItemInvalidUnitOfMeasure";
                case "2010":
                    return "ItemPartOfOngoingPromoteOrUpdate";
                case "2011":
                    return "ItemLinkPreventsDeletion";
                case "2012":
                    return "ItemRevisionFormatAlreadyInUse";
                case "2013":
                    return "ItemRevisionFormatCurrentAndNewTheSame";
                case "2014":
                    return "ItemRevisionFormatDoesNotExist";
                case "2015":
                    return "ItemPreviouslyReleased";
                case "2016":
                    return "ItemControlledByChangeOrder";
                case "2017":
                    return "ItemNoItemToReplaceAfterExpiration";
                case "2018":
                    return "ItemBOMLinkCircularReference";
                case "2019":
                    return "ItemNotRestorable";
                case "2020":
                    return "ItemEquivalencyConflict";
                case "2021":
                    return "ItemChangeOrderLinkPreventsDeletion";
                case "2022":
                    return "ItemPromoteOfPhantomOrReference";

                // Codes 2023 and 2034 are in neither restriction table. A SOAP exception carrying
                // them shows the code twice and no sentence.
                case "2024":
                    return "ItemHasNoStateToRollbackTo";
                case "2025":
                    return "ItemCantRollbackItemHistoryOnAClosedChangeOrder";
                case "2026":
                    return "ItemMustBeOnAnActiveChangeOrder";
                case "2027":
                    return "ItemEffectivityStartOfChildGreaterThanParent";
                case "2028":
                    return "ItemCantRollbackItemBeforeCreationOfChangeOrder";
                case "2029":
                    return "ItemIsObsolete";
                case "2030":
                    return "ItemWasDeleted";
                case "2031":
                    return "ItemDestinationWasSource";
                case "2032":
                    return "ItemSourceNotNew";
                case "2033":
                    return "ItemCantPromoteConfigurationFactory";

                case "2035":
                    return "ItemStandardComponentsMustHaveEquivalenceValue";
                case "2036":
                    return "ItemCantPromoteDesignDocument";
                case "2037":
                    return "ItemNotEditable";
                // Codes 2038 and 2039 are not listed. Codes 2040 and 2041 name links that block
                // deletion.
                case "2040":
                    return "ProjectLinkInFolderPreventsDeletion";
                case "2041":
                    return "ProjectLinkInCustEntPreventsDeletion";

                case "2042":
                    return "ItemNotControlledByThisChangeOrder";

                // Code 2043 is not listed. Codes 2044 to 2048 continue the rollback and BOM names.
                case "2044":
                    return "ItemRollbackCurrentStateIsNull";
                case "2045":
                    return "ItemRollbackTargetStateIsNull";
                case "2046":
                    return "ItemRollbackTargetNotControlled";
                case "2047":
                    return "RollbackItemLifeCycleStatesFailedWrongTarget";
                case "2048":
                    return "FileMissingBOM";

                // Change-order restrictions; 3001, 3002, 3005 and 3006 are not listed. "3000" has
                // the same name as error "1611", ChangeOrderLocked.
                case "3000":
                    return "ChangeOrderLocked";
                case "3003":
                    return "ChangeOrderActivityRequiresItemToBeInReview";

                case "3004":
                    // Returns two names joined by "\n". DisplayErrorMessage prefixes only the
                    // first with the code, so the line reads "3004
                    // ItemManualLifeCycleStateChangeNotAllowed", the second name sits alone on the
                    // next line, and the two-sentence description follows.
                    return "ItemManualLifeCycleStateChangeNotAllowed\nChangeOrderNoUserPrivDeleteNotAllowed";
                case "3007":
                    return "ChangeOrderNumberAlreadyInUse";

                // The only code in the 3100 range of restrictions. Its sentence refers to property
                // constraint violations on leaving WIP.
                case "3100":
                    return "PropertyConstraintFailure";

                // Codes 4000 to 4002 cover ACL and entity checks. "4001" has the name BadEntityId,
                // which is also error "283"'s name.
                case "4000":
                    return "LessRestrctiveThanParent";
                case "4001":
                    return "BadEntityId";
                case "4002":
                    return "UnsupportedEntityClass";

                // Codes 5001 to 5017 and 5030 to 5032 are lifecycle transition restrictions. Codes
                // 5018 to 5029 are not listed and return the raw code.
                case "5001":
                    return "StateTransitionDenied";
                case "5002":
                    return "ChildFileNotReleased";
                case "5003":
                    return "CannotPassCriteria";
                case "5004":
                    return "StateIsTipRevision";
                case "5005":
                    return "ChildFolderNotReleased";
                case "5006":
                    return "ContainedFileNotReleased";
                case "5007":
                    return "ContainedLinkToFileNotReleased";
                case "5008":
                    return "ContainedLinkToFolderNotReleased";
                case "5009":
                    return "ContainedLinkToCustEntNotReleased";
                case "5010":
                    return "ChildItemNotReleased";
                case "5011":
                    return "ContainedLinkToItemNotReleased";
                case "5012":
                    return "ItemFileLinkNotUpToDate";
                case "5013":
                    return "ChildFileIsObsolete";
                case "5014":
                    return "ChildFolderIsObsolete";
                case "5015":
                    return "ChildItemIsObsolete";
                case "5016":
                    return "ItemFileLinkNotReleased";
                case "5017":
                    return "ChildItemHasNotBeenReleased";

                case "5030":
                    return "FileManualLifeCycleStateChangeNotAllowed";

                case "5031":
                    return "FileControlledByChangeOrder";

                case "5032":
                    return "FileNotControlledByThisChangeOrder";


                // Codes 6000 to 6005 describe property-definition conditions that block an
                // operation. Any higher code falls through and is echoed.
                case "6000":
                    return "InvalidPropertyDefId";
                case "6001":
                    return "IsSystemPropertyDef";
                case "6002":
                    return "ReferencedByEntity";
                case "6003":
                    return "AssociatedToEntityClass";
                case "6004":
                    return "AssociatedToCategory";
                case "6005":
                    return "IsUDPForSystemUse";
            }

            // Returning the code rather than an empty string keeps a visible token on the
            // restriction line. With the empty description that follows, an unknown code displays
            // as "code code" and then a line break.
            return errorNumber;
        }
        /// <summary>
        /// Gives the sentence shown under each restriction name. Unknown codes, and the listed
        /// codes "1425" and "2048", return an empty string, which leaves an empty line after the
        /// name. When several restrictions are joined, that empty line shows as a blank line before
        /// the next entry.
        /// </summary>
        public static string GetRestrictionDescription(string errorNumber)
        {
            // The case labels must line up with GetRestrictionName's codes for names and sentences
            // to pair. A code in only one table shows either the raw number as its name or no
            // sentence.
            switch (errorNumber)
            {
                // Example: a restriction code "1000" yields the display lines "1000
                // FileDependantParents" and "Operation cannot be performed because the file has
                // dependent parents.".
                case "1000":
                    return "Operation cannot be performed because the file has dependent parents.";
                case "1001":
                    return "Operation cannot be performed because the file is checked out.";
                case "1002":
                    return "Operation cannot be performed because the file is an old version.";
                case "1003":
                    return "Operation cannot be performed because the file is linked to an item.";
                case "1004":
                    return "Operation cannot be performed because the file is attached to an item.";
                case "1006":
                    return "Operation cannot be performed because the file has a parent with the same name.";
                case "1007":
                    return "Operation cannot be performed because the folder is the root.";
                case "1009":
                    return "Folder id is invalid.";
                // The sentences for "1010" and "1011" are worded exactly as GetErrorDescription's
                // texts for "1074" and "1075", although the two tables are keyed by different
                // numbers.
                case "1010":
                    return "Folder with the same name already exists in the destination folder";
                case "1011":
                    return "Folder begin moved has descendent files that are checked out.";
                case "1012":
                    return "Move folder rule-check failed: parent must exist, for all but root";
                case "1013":
                    return "Move folder rule-check failed: libs can only have non lib parent if that parent is root. libs cannot have non lib children.";
                case "1014":
                    return "Cannot finish move to destination folder because the destination folder was already created due to a concurrent operation (add,move, or rename)";
                case "1016":
                    return "Option is not set for tracking file status";
                case "1017":
                    return "Child must be set to up to date in order for parent to be set to up to date";
                case "1018":
                    return "Cannot move a folder because we are trying to move it to a child folder";
                case "1019":
                    return "Cannot move a folder to itself";
                case "1020":
                    return "The file has not been checked out";
                case "1100":
                    return "Operation cannot be performed because System Unit of Measure cannot be changed";
                case "1101":
                    return "Operation cannot be performed because Unit of Measure is already being used";
                case "1102":
                    return "Operation cannot be performed because the base unit of conversion factor is not 1";
                case "1103":
                    return "Operation cannot be performed because the Unit of Measure name conflicts with another in the same family of units";
                case "1104":
                    return "Operation cannot be performed because the Unit of Measure abbreviation conflicts with another in the same family of units";
                case "1105":
                    return "Operation cannot be performed because the file is checked out.";
                // Empty, so the restriction line "1425 BadFileIterationID" is followed by an empty
                // line. Joined with a next entry such as "1001", this leaves a blank line between
                // the two.
                case "1425":
                    return "";

                // Item restriction sentences. "2000" and "3000" return the same sentence about an
                // item locked by another user, even though their names differ (ItemLocked and
                // ChangeOrderLocked).
                case "2000":
                    return "Operation cannot be performed because item is locked by another user.";
                case "2001":
                    return "Operation cannot be performed because item life cycle state must be Work In Progress.";
                case "2009":
                    return "Operation cannot be performed because an invalid unit of measure was specified.";
                case "2010":
                    return "Operation cannot be performed because the item is part of an on-going promote or update.";
                case "2011":
                    return "Operation cannot be performed because an item link prevents the deletion.";
                case "2012":
                    return "Operation cannot be performed because a revision format is already in use.";
                case "2013":
                    return "Operation cannot be performed because the current revision formant and the new revision format are the same.";
                case "2014":
                    return "Operation cannot be performed because a revision format does not exist.";
                case "2015":
                    return "Operation cannot be performed because there is a previously released revision.";
                case "2016":
                    return "Operation cannot be performed because the item is being controlled by a change order.";
                case "2017":
                    return "Operation cannot be performed because the item is set to expire but there is no item to replace it once it does expire.";
                case "2018":
                    return "Operation cannot be performed because the item that is being added has a parent item that is the same causing a circular reference.";
                case "2019":
                    return "Operation cannot be performed because the item not restorable.";
                case "2020":
                    return "Operation cannot be performed because it would result in an equivalency conflict.";
                case "2021":
                    return "Operation cannot be performed because the item belongs to a change order.";

                case "2022":
                    return "Can not promote phantom or reference files";
                case "2024":
                    return "Operation cannot be performed because item has no state to rollback to.";
                case "2025":
                    return "Operation cannot be performed because you can not rollback a lifecycle change for a version that is associated with a closed or cancelled change order.";
                case "2026":
                    return "Operation cannot be performed because the item must be associated with an active change order.";
                case "2027":
                    return "Operation cannot be performed because the child item has a later effectivity start date/time than one of it's parents and there is no prior effective revision for the child that can be used.";
                case "2028":
                    return "Operation cannot be performed because you can not rollback a lifecycle change for a version that was created before the creation of the change order.";
                case "2029":
                    return "Operation cannot be performed when the destination object is obsolete";
                case "2030":
                    return "Operation cannot be performed because the destination item has been deleted";
                case "2031":
                    return "Operation cannot be performed because destination items cannot also be source items.";
                case "2032":
                    return "Operation cannot be performed on source items unless they created by the current promote or update operation";
                case "2033":
                    return "Operation cannot be performed configuration factories cannot be assigned to an item.";

                case "2035":
                    return "Operation cannot be performed because standard components must have an equivalence value.";
                case "2036":
                    return "Inventor drawing files cannot be assigned to items. Associate the drawing to the part or assembly file and assign the item to these files.";
                case "2037":
                    return "Operation cannot be performed because the item is not in an editable state.";
                case "2040":
                    return "Operation cannot be performed because there are links to the Item in a Folder";
                case "2041":
                    return "Operation cannot be performed because there are links to the Item in a Custom Entity";

                case "2042":
                    return "Operation cannot be performed because the item is not controlled by the change order";


                case "2044":
                    return "Operation cannot be performed because the item does not have a Lifecycle State assigned";
                case "2045":
                    return "Operation cannot be performed because the target item does not have a Lifecycle State assigned";
                case "2046":
                    return "Operation cannot be performed because the target item is not Controlled (i.e. it can be purged)";
                case "2047":
                    return "Operation cannot be performed because the target item is invalid.";
                // Empty like "1425". The FileMissingBOM line is followed by an empty line in the
                // display.
                case "2048":
                    return "";

                case "3000":
                    return "Operation cannot be performed because item is locked by another user.";
                case "3003":
                    // The \' escapes produce plain apostrophes, so the display shows 'In Review'
                    // in single quotes.
                    return "Operation cannot be performed because the item is not in the \'In Review\' life cycle state.";

                case "3004":
                    // Two sentences joined by "\n", paired with the two names from
                    // GetRestrictionName. In the display, all four pieces sit on consecutive
                    // lines, names first and sentences second.
                    return "Operation cannot be performed because manual life cycle state changes are not allowed.\nOperation cannot be performed because user does not have the required Delete Role for this Change Order. Note: this restriction will only be thrown by the server if the user has Uncondtional Delete permission otherwise a 303 exception will be thrown";
                case "3007":
                    return "Operation cannot be performed because there already exists a Change Order with the specified Change Order Number.";

                case "3100":
                    return "Transition out of WIP cannot be performed because of one or more property constraint violations.";

                // Starts with "Warning:", the only entry here phrased as a warning rather than as
                // a blocked operation.
                case "4000":
                    return "Warning:Child ACL gives a user more permissions than in parent ACL";

                case "4001":
                    return "Entity does not exist";
                case "4002":
                    return "Operation not supported for that type of entity";

                // Codes 5001 to 5017 pair one to one with the names in GetRestrictionName. For
                // example "5002" displays as "5002 ChildFileNotReleased" and then "Operation
                // cannot be performed because a child file is not in the Released state".
                case "5001":
                    return "User does not have the permission to perform that state transition";
                case "5002":
                    return "Operation cannot be performed because a child file is not in the Released state";
                case "5003":
                    return "Entity's particular property not match the criteria defined with that transition.";
                case "5004":
                    return "Operation cannot be performed because the state is used by a tip revision";
                case "5005":
                    return "Operation cannot be performed because a child folder is not in the Released state";
                case "5006":
                    return "Operation cannot be performed because the container has a file that is not in the Released state";
                case "5007":
                    return "Operation cannot be performed because the container has a linked file that is not in the Released state";
                case "5008":
                    return "Operation cannot be performed because the container has a linked folder that is not in the Released state";
                case "5009":
                    return "Operation cannot be performed because the container has a linked custom entity that is not in the Released state";
                case "5010":
                    return "Operation cannot be performed because a child item is not in the Released state";
                case "5011":
                    return "Operation cannot be performed because the Container has a linked item that is not in the Released state.";
                case "5012":
                    return "Operation cannot be performed because the file links of an item are not up to date.";
                case "5013":
                    return "Operation cannot be performed because the child file is in the Obsolete state";
                case "5014":
                    return "Operation cannot be performed because the child folder is in the Obsolete state";
                case "5015":
                    return "Operation cannot be performed because the child item is in the Obsolete state";
                case "5016":
                    return "Operation cannot be performed because the file links of an item are not in the Released state";
                case "5017":
                    return "Operation cannot be performed because the child item has never been in the Released state";

                case "5030":
                    return "Operation cannot be performed because manual life cycle state changes are not allowed";

                case "5031":
                    return "Operation cannot be performed because the file is being controlled by a change order";

                case "5032":
                    return "Operation cannot be performed because the file is not controlled by the Change Order";


                // Property-definition sentences use the shorter "PropertyDef ..." form without the
                // "Operation cannot be performed" lead-in.
                case "6000":
                    return "PropertyDefId is invalid.";
                case "6001":
                    return "PropertyDef is a System Property Definition.";
                case "6002":
                    return "PropertyDef is in use for at least one Entity.";
                case "6003":
                    return "PropertyDef is associated to an EntityClass.";
                case "6004":
                    return "PropertyDef is associated to a Category.";
                case "6005":
                    return "PropertyDef is a\u00A0UDP for system use.";

            }

            // Empty fallback for unknown codes. Combined with GetRestrictionName's echo, an
            // unknown code "9999" gives the line "9999 9999" and then an empty line.
            return "";
        }

        /// <summary>
        /// Public, mutable hook invoked at the start of every DisplayErrorMessage call; the default
        /// lambda discards the exception. Assigning a logger routes every displayed exception
        /// through it, and because the field is static the assignment affects all callers. Setting
        /// it to null makes DisplayErrorMessage throw before building any text.
        /// </summary>
        public static Action<Exception> WriteExceptionInfo = (ex) => { };
    }
}
