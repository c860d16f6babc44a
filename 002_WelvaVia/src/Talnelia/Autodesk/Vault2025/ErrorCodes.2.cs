/*
 * Translates an error code, given as its decimal text, into a symbolic error name through one
 * large string switch, and returns the input itself when no case matches. The method is static,
 * reads and writes no fields, and needs no setup or call order. The codes fall into numeric blocks
 * whose names each concern one area, such as database administration in the low hundreds, files
 * and folders from 1000, items and bills of materials from 1300, change orders from 1600 and
 * revision schemes from 3300. Many names repeat under different codes, so a name cannot be mapped
 * back to a single code.
 */
namespace Talnelia.Autodesk.Vault2025
{
    public static partial class ErrorCodes
    {
        /// <summary>
        /// Compares errorNumber with each case label by exact, case-sensitive ordinal string
        /// equality and returns the name for the label that matches. Any other argument is returned
        /// as it was given: GetErrorName("101") yields "101", and GetErrorName(null) yields null.
        /// No returned name is made only of digits, so a caller can detect a miss by checking
        /// whether the result equals the argument. The input is never trimmed or parsed, so "0300",
        /// " 300" and "300.0" all come back unchanged.
        /// </summary>
        public static string GetErrorName(string errorNumber)
        {
            // The switch has no default section, so an argument that matches no label leaves the
            // switch and reaches the final return. The labels are strings, not numbers, so
            // neighbouring codes have nothing to do with each other: "1092" and "1093" are
            // separate keys, and reordering the cases does not change any result. A case label
            // that already appears elsewhere in this switch will not compile. Returning a name
            // that another label already returns is allowed and happens many times below.
            switch (errorNumber)
            {
                // Only the one-character string "0" reaches this case. "00", "-0" and "0 " are
                // different strings and come back unchanged from the final return. A caller that
                // builds the code from a number must produce plain digits with no padding, sign or
                // whitespace to get this name.
                case "0":
                    return "UnspecifiedSystemException";

                // The block from 100 to 217 holds names about databases, vaults, backup and
                // restore, and sites. Its numbers are sparse. There are no labels for 101, 104,
                // 105 or 107, so GetErrorName("104") returns "104", not the name for 103 or any
                // other nearby name.
                case "100":
                    return "CreateKnowledgeVaultDatabase";

                case "102":
                    return "DatabaseExists";

                case "103":
                    return "DatabaseFull";

                case "106":
                    return "TransactionInvalidPrincipal";

                case "108":
                    return "TransactionManagementError";

                case "109":
                    return "DatabaseError";

                case "111":
                    return "BadResourceRelativePath";

                case "114":
                    return "CreateSystemMasterDatabase";

                // The numbers jump from 114 to 130 here. Every code from 115 through 129 has no
                // label and comes back as the input text.
                case "130":
                    return "UnknownVersion";

                case "131":
                    return "InvalidAdminDbLogin";

                case "132":
                    return "DirectoryNotEmpty";

                case "133":
                    return "KnowledgeVaultDoesNotExist";

                case "134":
                    return "KnowledgeVaultsAttached";

                // The name for 137 is not the same string as the one for 155, even though both
                // describe parameter problems. Callers that branch on the name must test for each
                // one separately.
                case "137":
                    return "IllegalInputParam";

                case "138":
                    return "IllegalDatabaseName";

                case "139":
                    return "IllegalPath";

                case "140":
                    return "DuplicatePath";

                case "143":
                    return "UserAlreadyExists";

                case "144":
                    return "DbFileAlreadyExists";

                case "146":
                    return "MigrationPathNotFound";

                case "147":
                    return "PathTooLong";

                case "148":
                    return "UnsupportedProduct";

                case "150":
                    return "KnowledgeVaultMasterDoesNotExist";

                case "152":
                    return "IllegalRestoreDBLocation";

                case "153":
                    return "InvalidBackupDirectory";

                case "154":
                    return "InvalidUserId";

                // This same name is returned for three codes: 155 here, 1080 in the file and
                // folder block, and 1657 in the change order block. A caller that only has the
                // string "IllegalNullParam" cannot tell which code produced it, so the original
                // number must be kept wherever that distinction matters.
                case "155":
                    return "IllegalNullParam";

                case "157":
                    return "AdministratorCannotBeRemoved";

                // This name is returned for 158, for 1391 in the item block and for 1835 in the
                // report block. Any comparison on the name alone treats all three as the same
                // error.
                case "158":
                    return "CircularReference";

                // Code 1300 in the item block returns the same name, so "BadId" alone does not
                // show whether the code came from this administration block or from the item
                // block.
                case "160":
                    return "BadId";

                case "164":
                    return "MigrationXmlError";

                case "165":
                    return "KnowledgeLibraryDoesNotExist";

                case "167":
                    return "AttachWrongDatabaseType";

                case "171":
                    return "DuplicateLibraryGuid";

                case "173":
                    return "ReadOnlyFile";

                case "174":
                    return "InvalidDatabaseCollation";

                case "175":
                    return "InsufficientFilePermissions";

                case "176":
                    return "GroupDoesNotExist";

                // There is no label for 177 or 178, so those codes are returned as the input text
                // between the names for 176 and 179.
                case "179":
                    return "IOError";

                // Code 1115 returns a name that differs from this one only by a trailing "s".
                // Ordinal comparison treats the two as different strings, so a check written for
                // one result does not match the other.
                case "180":
                    return "FileDoesNotExist";

                // The numbers jump from 180 to 185. Codes 181 through 184 have no label and are
                // returned unchanged.
                case "185":
                    return "IncrementTurnedOff";

                // Codes 186 through 194 form a run of names about whether an incremental backup or
                // restore can proceed. There is no label for 195, so the run ends at 194 and the
                // numbers resume at 196.
                case "186":
                    return "IncRestoreInEligibleForAdminDataDirty";

                case "187":
                    return "IncRestoreInEligibleForUserDataDirty";

                case "188":
                    return "IncRestoreInEligibleForBadStateId";

                case "189":
                    return "IncBackupInEligibleForAdminDataDirty";

                case "190":
                    return "IncBackupInEligibleForUserDataNotdirty";

                case "191":
                    return "IncBackupInEligibleForFullBackupUndone";

                case "192":
                    return "MissingBackupPackages";

                case "193":
                    return "ContentfileWrongFormatted";

                case "194":
                    return "IncRestoreInEligibleForWrongIncrement";

                case "196":
                    return "LibraryPartitionDoesNotExist";

                case "197":
                    return "LibraryPartitionUpdateDoesNotExist";

                case "198":
                    return "DatabaseServerNotCompatible";

                case "199":
                    return "SystemTypeNotEditable";

                // Codes 200 through 217 carry names about sites, replication, file stores and
                // vault identity. Codes 203, 206, 209 and 210 have no label inside this run.
                case "200":
                    return "NonmemberSite";

                case "201":
                    return "DatabaseLocked";

                case "202":
                    return "MultisiteNotEnabled";

                case "204":
                    return "InvalidSiteName";

                case "205":
                    return "CouldNotReplicate";

                case "207":
                    return "NoFilestore";

                case "208":
                    return "InvalidVaultSite";

                case "211":
                    return "VaultDisabled";

                case "212":
                    return "FileStoreMismatch";

                case "213":
                    return "OrphanedMetaData";

                case "214":
                    return "RoleDoesNotExist";

                case "215":
                    return "InvalidSystemDbLogin";

                case "216":
                    return "GroupAlreadyExists";

                case "217":
                    return "DuplicateVaultGuid";

                // The numbers jump from 217 to 221. Codes 218, 219 and 220 have no label and are
                // returned as given.
                case "221":
                    return "AddRelationshipClassFailure";

                case "222":
                    return "ChecksumValidationFailure";

                case "223":
                    return "RestoringUnsupportedProducts";

                case "224":
                    return "InvalidServiceExtensionConfig";

                // Code 225 has no label, so the run steps directly from 224 to 226.
                case "226":
                    return "LuceneSearchError";

                case "227":
                    return "LuceneIndexingError";

                case "228":
                    return "InvalidServiceExtensionMethod";

                case "230":
                    return "PropertyParsingFailed";

                case "231":
                    return "DatabaseDeadlock";

                // This name is also returned for 4412 in the workgroup and replication block. The
                // two codes give the same string even though they sit in unrelated blocks.
                case "232":
                    return "ConfigurationError";

                case "233":
                    return "DatabaseLogFull";

                // Code 1082 in the file and folder block returns this same name. There is no label
                // for 235, so the next case after this one is 236.
                case "234":
                    return "ArraysOfDifferentSizes";

                case "236":
                    return "UnsupportedParameterType";

                case "237":
                    return "DuplicateQueuedEvent";

                case "238":
                    return "InvalidEventClass";

                case "239":
                    return "UnreserveEventFailed";

                case "240":
                    return "JobQueueDisabled";

                case "241":
                    return "UnsupportedOperation";

                // Codes 242 through 262 carry names about property definitions, property providers
                // and entity class mappings. Code 254 has no label inside this run, so
                // GetErrorName("254") returns "254".
                case "242":
                    return "DuplicatePropertiesCannotBeToSamePropertyDef";

                case "243":
                    return "PropertiesCannotHaveTheSamePriority";

                case "244":
                    return "FailedToLoadPropertyProviderForProp";

                case "245":
                    return "InvalidPropertyForPropertyProvider";

                case "246":
                    return "IncompatiblePropertyDataTypes";

                case "247":
                    return "CannotCreateNewForProperty";

                case "248":
                    return "PropertyDoesNotSupportMappingDir";

                case "249":
                    return "InvalidEntityClassId";

                case "250":
                    return "CannotFindPropertyDefBySystemName";

                case "251":
                    return "CannotCreatePropertyDef";

                case "252":
                    return "CannotCreatePropertyDef_DisplayNameExists";

                case "253":
                    return "PropertyDefIdDoesNotExist";

                case "255":
                    return "PropertyDefIsNotMappedToEntityClass";

                case "256":
                    return "SystemPropertyDefsCannotChangeThierEnitityClassMappings";

                case "257":
                    return "CannotDeleteMappingsWhichAreInUseByEnts";

                case "258":
                    return "PropertyDefDisplayNameExist";

                case "259":
                    return "ContentSourcePropertyDefIdDoesNotExist";

                case "260":
                    return "SystemPropertyDefsCannotBeDeleted";

                case "261":
                    return "PropertyDefsCannotBeDeletedWithEntityRefs";

                case "262":
                    return "CtntSrcPropProviderNotFound";

                // Codes 263 through 275 carry numbering scheme names. Most of them come back again
                // in the change order block: 263 and 1605 both return "BadNumberingSchemeId", 265
                // and 1614 share a name, 266 and 1615 share a name, and 264 and 1632 share a name.
                case "263":
                    return "BadNumberingSchemeId";

                case "264":
                    return "NumberingSchemeIsDefault";

                case "265":
                    return "DuplicateNumberSchemeName";

                case "266":
                    return "NumberingSchemeInUse";

                case "267":
                    return "LastNumberingSchemeCannotBeRemoved";

                case "268":
                    return "GetNumberingSchemesBySchemeStatusFailed";

                // The activate, deactivate, set-default, add, update and delete names here are
                // repeated at 1620 to 1625, but in a different order. For example, 271 and 1620
                // both return the set-default name, while 269 and 1621 both return the activate
                // name. The gap between matching codes is 1349 in one case and 1352 in the other,
                // so no fixed offset maps one block onto the other.
                case "269":
                    return "ActivateNumberingSchemeFailed";

                case "270":
                    return "DeactivateNumberingSchemeFailed";

                case "271":
                    return "SetDefaultNumberingSchemeFailed";

                case "272":
                    return "AddNumberingSchemeFailed";

                case "273":
                    return "UpdateNumberingSchemeFailed";

                case "274":
                    return "DeleteNumberingSchemeFailed";

                case "275":
                    return "DeleteNumberingSchemeUnconditionalFailed";

                case "276":
                    return "MethodNotSupportedWithBaseVaultServer";

                case "277":
                    return "PropertyDefRequiresEntityClassMapping";

                case "278":
                    return "PropertyDefDefaultValuesNotSupported";

                case "279":
                    return "InvalidEntityClassName";

                case "280":
                    return "OnlyReadMappingsSupported";

                case "281":
                    return "CreateNewPropertyMappingsNotSupported";

                // This name is returned for five codes: 282 here, 308, 1092, 1387 and 1633. It is
                // the most repeated name in the switch, so a caller needs the number to know which
                // area reported the restriction.
                case "282":
                    return "RestrictionsOccurred";

                case "283":
                    return "BadEntityId";

                case "284":
                    return "EntityClassDoesNotSupportMapping";

                case "285":
                    return "EntityClassDoesNotSupportMappingToCSType";

                case "286":
                    return "MigrationInProgress";

                case "287":
                    return "EntityClassDoesNotSupportLinks";

                case "288":
                    return "AddLinkFailed";

                case "289":
                    return "CreateNewAndDefaultMappingTypeNotSupported";

                case "290":
                    return "UserDefinedPropertyListValuesNotSupported";

                case "291":
                    return "UserDefinedPropertyConstraintsNotSupported";

                case "292":
                    return "UserDefinedPropertyWithoutCSMappingsNotSupported";

                case "293":
                    return "UserDefinedPropertyInitialValuesNotSupported";

                case "294":
                    return "LegacyOperationBlocked";

                // There are no labels for 295 or 298. GetErrorName("295") and GetErrorName("298")
                // therefore return their own text on either side of the names for 294, 296, 297
                // and 299.
                case "296":
                    return "DatabaseCopyFileFailed";

                case "297":
                    return "DatabaseOffline";

                case "299":
                    return "CannotUnzip";

                // Codes 300 through 323 carry names about authentication tokens, passwords,
                // membership, permissions and workgroup ownership. Codes 305 and 314 through 317
                // have no label inside this range.
                case "300":
                    return "BadAuthenticationToken";

                case "301":
                    return "InvalidUserPassword";

                case "302":
                    return "UserNotVaultMember";

                case "303":
                    return "PermissionDenied";

                case "304":
                    return "UserIsDisabled";

                case "306":
                    return "IncompatibleKnowledgeVault";

                case "307":
                    return "IncompatibleKnowledgeMaster";

                // This name is the same string as the one for 282. Code 308 sits among the
                // authentication names, but the string gives no sign of that.
                case "308":
                    return "RestrictionsOccurred";

                case "309":
                    return "FeatureNotAvailable";

                case "310":
                    return "IncompatibleKnowledgeLibrary";

                case "311":
                    return "InvalidAuthType";

                case "312":
                    return "WinAuthUserNotFound";

                case "313":
                    return "WinAuthAnonymousIdentity";

                // The numbers jump from 313 to 318 here, so 314 through 317 return the input text
                // unchanged.
                case "318":
                    return "WinAuthFailed";

                case "319":
                    return "LicensingError";

                case "320":
                    return "PermissionTamperingDetected";

                case "321":
                    return "WorkgroupDoesNotHaveAdminOwnership";

                case "322":
                    return "WorkgroupDoesNotHaveObjectOwnership";

                // The workgroup-subscriber name for 323 is also returned for 4420 in the workgroup
                // and replication block.
                case "323":
                    return "WorkgroupIsSubscriber";

                // Code 370 is the only label between 324 and 399. Every other code in that
                // stretch, such as 350 or 399, is returned as given.
                case "370":
                    return "OwnedButNotSynced";

                // Codes 400 through 409 carry routing and workflow names, and every number in that
                // run has a label.
                case "400":
                    return "DuplicateRoutingName";

                case "401":
                    return "IncompleteRouting";

                case "402":
                    return "DeactivateRoutingFailed";

                case "403":
                    return "DeleteRoutingFailed";

                case "404":
                    return "SetDefaultRoutingFailed";

                // This name is also returned for 1601 in the change order block. Code 405 belongs
                // to the routing run, but the returned name alone does not show that.
                case "405":
                    return "ActionDenied";

                case "406":
                    return "ActionAlreadyPerformed";

                case "407":
                    return "BadRoutingName";

                case "408":
                    return "BadRoutingNameLength";

                case "409":
                    return "InvalidWorkFlow";

                // Codes 501 through 506 carry email handling names. There is no label for 500, so
                // GetErrorName("500") returns "500".
                case "501":
                    return "FailureToLoadEmailHandler";

                case "502":
                    return "ErrorSendingEmail";

                case "503":
                    return "ErrorInitializeEmailhandler";

                case "504":
                    return "EmailIsConfiguredAsDisabled";

                case "505":
                    return "InvalidAttachmentStream";

                case "506":
                    return "InvalidAttachmentName";

                // Codes 600 through 603 carry job handler and job queue names. Nothing from 604 to
                // 699 has a label.
                case "600":
                    return "JobConfigurationError";

                case "601":
                    return "FailureToLoadJobHandler";

                case "602":
                    return "DuplicateJobHandlerIdFound";

                case "603":
                    return "JobIdNotFound";

                // Codes 700 through 709 carry custom entity names. Nothing from 710 through 999
                // has a label, so the next matching code after 709 is 1000.
                case "700":
                    return "AddCustomEntityDefFailed";

                case "701":
                    return "AddCustomEntityFailed";

                case "702":
                    return "DeleteCustomEntityRestrictionsOccurred";

                case "703":
                    return "DeleteCustomEntityDefFailed";

                case "704":
                    return "UpdateCustomEntityFailed";

                case "705":
                    return "UpdateCustomEntityDefFailed";

                case "706":
                    return "DuplicateCustomEntityDefName";

                case "707":
                    return "CustomEntityDefDisplayNameExceedsMaxLength";

                case "708":
                    return "InvalidCustomEntityDefDisplayName";

                case "709":
                    return "CustomEntityNameExceedsMaxLength";

                // The file and folder block runs from 1000 to 1141. Codes 1000 through 1031 are
                // continuous, and gaps appear after that, for example at 1032, 1033, 1039 and
                // 1040.
                case "1000":
                    return "BadFolderId";

                case "1001":
                    return "GetLatestVersionFailed";

                case "1002":
                    return "GetVersionsFailed";

                case "1003":
                    return "BadFileId";

                case "1004":
                    return "CheckoutFailed";

                case "1005":
                    return "CheckinFailed";

                case "1006":
                    return "UndoCheckoutFailed";

                case "1007":
                    return "BadVersionId";

                case "1008":
                    return "AddFileExists";

                case "1009":
                    return "AddFileFailed";

                // The text returned here is a phrase with spaces and a closing period, unlike the
                // single identifier-style words around it. It is still matched and returned
                // exactly like any other case.
                case "1010":
                    return "NOT USED ANYMORE.";

                case "1011":
                    return "AddFolderExists";

                case "1012":
                    return "AddFailedCreateFolder";

                case "1013":
                    return "GetFileFailed";

                case "1014":
                    return "MakeVersionFailed";

                case "1015":
                    return "DeleteFileWithDependencies";

                case "1016":
                    return "UndoCheckoutWrongUser";

                case "1017":
                    return "UndoCheckoutWrongFolder";

                case "1018":
                    return "CheckinNotCheckedOut";

                case "1019":
                    return "CheckinWrongUser";

                case "1020":
                    return "CheckinWrongFolder";

                case "1021":
                    return "CheckoutAlreadyCheckedOut";

                case "1022":
                    return "SelfDependency";

                case "1023":
                    return "MakeFolderFailed";

                case "1024":
                    return "GetFolderFailed";

                case "1025":
                    return "GetRootFailed";

                case "1026":
                    return "LibraryProjectExistsForFileId";

                case "1027":
                    return "LibraryProjectExistsForId";

                case "1028":
                    return "MoveFileFailed";

                case "1029":
                    return "MoveFileExists";

                case "1030":
                    return "ShareFileExists";

                case "1031":
                    return "DuplicatePropertyDefName";

                // There are no labels for 1032 and 1033, so the lookup goes from the name for 1031
                // to the one for 1034.
                case "1034":
                    return "RenameFailed";

                // The returned string includes a trailing space after the word. Ordinal comparison
                // against the bare word fails unless the caller trims the result first.
                case "1035":
                    return "MakeDefinitionFailed ";

                case "1036":
                    return "GetAllPropertyDefinitionsFailed";

                case "1037":
                    return "GetAllPropertyDefinitinsExtendedFailed";

                // The returned string begins with two asterisk characters, and they are part of
                // the value. A comparison or search on the bare name has to allow for them.
                case "1038":
                    return "**GetFileVersionsByPropertySearchConditionsFailed";

                // Codes 1039 and 1040 have no label and are returned as given.
                case "1041":
                    return "GetPropertiesFailed";

                case "1042":
                    return "AddFolderChildRootInvalid";

                case "1043":
                    return "AddFolderLibraryRelationshipInvalid";

                case "1044":
                    return "ConcurrentShareFailed";

                case "1045":
                    return "ConcurrentMoveFailed";

                case "1046":
                    return "FolderCharacterLengthInvalid";

                case "1047":
                    return "DependentExistsAttachmentFailed";

                case "1048":
                    return "RenameFailedDependentParentItemsLinked";

                case "1049":
                    return "RenameFailedDependentParentItemsAttached";

                case "1050":
                    return "DeleteFileFailedRestrictions";

                case "1051":
                    return "DeleteFileFailedUnconditionalRestrictions";

                case "1052":
                    return "DeleteFileFailed";

                case "1053":
                    return "DeleteFolderFailedRestrictions";

                case "1054":
                    return "DeleteFolderFailedUnconditionalRestrictions";

                case "1055":
                    return "DeleteFolderFailed";

                // As with 1035, this returned string ends with a space, so an exact comparison
                // needs that space or a trim.
                case "1056":
                    return "PurgeBadParam ";

                case "1057":
                    return "PurgeFailed";

                case "1058":
                    return "UniqueFileNameRequiredViolated";

                case "1059":
                    return "UpdateFolderFailed";

                case "1060":
                    return "UpdateFolderExists";

                case "1061":
                    return "BadLabelId";

                case "1062":
                    return "BadLabelName";

                case "1063":
                    return "DuplicateLabel";

                case "1064":
                    return "MakeLabelFailed";

                case "1065":
                    return "GetAllFilesFailed";

                case "1066":
                    return "BadPropertyGroupId";

                case "1067":
                    return "PropertyGroupExists";

                // There is no label for 1068, and none for 1070 or 1071, so those codes come back
                // unchanged around the names for 1067, 1069 and 1072.
                case "1069":
                    return "PropertyGroupEmpty";

                case "1072":
                    return "DeletePropertyGroupFailed";

                case "1073":
                    return "MoveFolderFailed";

                case "1074":
                    return "MoveFolderExists";

                case "1075":
                    return "MoveFolderDescendentCheckedOut";

                case "1076":
                    return "MoveFolderChildRootInvalid";

                case "1077":
                    return "MoveFolderLibraryRelationshipInvalid";

                case "1078":
                    return "FolderNameInvalid";

                case "1079":
                    return "FolderFullNameTooLong";

                // This is the second of three codes, with 155 and 1657, that all return this name.
                case "1080":
                    return "IllegalNullParam";

                // Code 1687 in the change order block returns the same name.
                case "1081":
                    return "BadDate";

                // Code 234 returns the same name, so callers cannot tell the two apart from the
                // string.
                case "1082":
                    return "ArraysOfDifferentSizes";

                case "1083":
                    return "LabelNameLengthInvalid";

                case "1084":
                    return "UndoCheckoutNotCheckedOut";

                case "1085":
                    return "BadSearchOperator";

                case "1086":
                    return "EmptyFolder";

                case "1087":
                    return "IllegalEmptyString";

                case "1088":
                    return "UnknownBOMVersion";

                case "1089":
                    return "InvalidBOMXml";

                case "1090":
                    return "BadPropertyDefId";

                case "1091":
                    return "CheckoutFolderInvalid";

                // This is one of the five codes that return this name. The code directly after it
                // returns "GetRestrictionsFailed", which is also the name for 1388, so neither of
                // these restriction names is tied to a single code.
                case "1092":
                    return "RestrictionsOccurred";

                case "1093":
                    return "GetRestrictionsFailed";

                case "1094":
                    return "PropertyGroupPropertyDefMinCount";

                // Codes 1095, 1096 and 1097 have no label, and neither does 1099.
                // GetErrorName("1099") therefore returns "1099", between the names for 1098 and
                // 1100.
                case "1098":
                    return "MoveFileLocked";

                case "1100":
                    return "UploadFileDoesNotExist";

                case "1101":
                    return "DownloadFileSizeExceedsServerLimit";

                case "1102":
                    return "UpdatePropertyDefinitionFailed";

                case "1103":
                    return "CheckinFailedAssociatedFileCheckedout";

                case "1104":
                    return "SetFileStatusFailed";

                // There is no label for 1105, so the run steps from 1104 to 1106.
                case "1106":
                    return "FullContentSearchContentIndexingDisabled";

                case "1107":
                    return "DimeAttachmentExpected";

                case "1108":
                    return "BadFileName";

                case "1109":
                    return "ComponentCustomPropertyDefExists";

                case "1110":
                    return "ParamNameInvalid";

                case "1111":
                    return "DuplicateFileNamingSchemeExists";

                case "1112":
                    return "AddFileNamingSchemeFailed";

                case "1113":
                    return "UpdateFileNamingSchemeFailed";

                case "1114":
                    return "FileExistsRemotely";

                // This name differs only by its final letter from the one returned for 180. The
                // two are distinct strings under ordinal comparison.
                case "1115":
                    return "FileDoesNotExists";

                case "1116":
                    return "SaveFilterConfigFailed";

                case "1117":
                    return "BadFileNamingScheme";

                case "1118":
                    return "RollbackFileNamingDescriptionsFailed";

                case "1119":
                    return "ReserveFileNamingDescriptionsFailed";

                case "1120":
                    return "FolderFileNameCollision";

                // The same name is returned for 1121, 1330 and 3916, which sit in the file, item
                // and property definition blocks.
                case "1121":
                    return "CreateUserDefinedPropertyDefinitionsFailed";

                case "1122":
                    return "BadPropertyReindexError";

                case "1123":
                    return "IdentifyFilesForPropertyReindexFailed";

                case "1124":
                    return "AddDesignVisualizationAttachmentBadFileClassification";

                case "1125":
                    return "AddDesignVisualizationAttachmentBadAttachmentOrder";

                case "1126":
                    return "AddDesignVisualizationAttachmentExists";

                case "1127":
                    return "SetDesignVisualizationStatusFileCheckedOut";

                case "1128":
                    return "SetDesignVisualizationStatusInvalidStatus";

                case "1129":
                    return "GenerateFileNumberFailed";

                case "1130":
                    return "GenerateFileNumberFailedAutoFieldNumberUsedUp";

                case "1131":
                    return "FileRenameReleasedParent";

                case "1132":
                    return "WarningThresholdGreaterThanMaximumThreshold";

                case "1133":
                    return "ThresholdOutOfRange";

                case "1134":
                    return "ExceedBulkFileMaximumThreshold";

                case "1135":
                    return "FailureToSaveFileForProviderUse";

                case "1136":
                    return "UpdateFilePropertiesNotCheckedOut";

                case "1137":
                    return "CannotCheckoutNontipFileVersion";

                case "1138":
                    return "FileUploadRequired";

                case "1139":
                    return "FileUploadInuse";

                case "1140":
                    return "FileUploadWrongExtension";

                case "1141":
                    return "FilePurgeIsDisabled";

                // Code 1200 is the only label between 1142 and 1299, so every other code in that
                // stretch returns its own text.
                case "1200":
                    return "SerializeNullObject";

                // The item and bill of materials block runs from 1300 to 1469. Its first code
                // returns the same name as 160. Codes 1300 through 1330 are continuous, and gaps
                // begin at 1331.
                case "1300":
                    return "BadId";

                case "1301":
                    return "BadUserId";

                case "1302":
                    return "BadItemRevision";

                case "1303":
                    return "BadMasterItemId";

                case "1304":
                    return "BadRevisionNumber";

                case "1305":
                    return "BadRevisionNumberFormat";

                case "1306":
                    return "UpdateItemsFailed";

                case "1307":
                    return "UpdateItemFailed";

                case "1308":
                    return "DeleteItemsFailed";

                case "1309":
                    return "GetTipItemRevisionsFailed";

                case "1310":
                    return "GetItemRevisionHistoryFailed";

                case "1311":
                    return "GetTipItemRevisionFailed";

                case "1312":
                    return "GetRolledUpBOMFailed";

                case "1313":
                    return "GetAllBOMLinksAndRevisionsFailed";

                case "1314":
                    return "BOMCompareFailed";

                case "1315":
                    return "GetNextRevisionOptionsFailed";

                case "1316":
                    return "PromoteFileIterationsFailed";

                case "1317":
                    return "UpdateItemsFromFilesFailed";

                case "1318":
                    return "GetPromoteUpdateRestrictionsFailed";

                case "1319":
                    return "GetItemUpdateRestrictionsFailed";

                case "1320":
                    return "CreateItemRevisionFailed";

                case "1321":
                    return "EditItemRevisionFailed";

                case "1322":
                    return "DeleteItemIterationsFailed";

                case "1323":
                    return "GetLifeCycleDefsFailed";

                case "1324":
                    return "GetItemIterationAttachmentsFailed";

                case "1325":
                    return "GetItemFileLinksFailed";

                case "1326":
                    return "GetLifeCycleStateChangeRestrictionsFailed";

                case "1327":
                    return "BulkChangeLifeCycleFailed";

                case "1328":
                    return "GetItemRevisionsForFileFailed";

                // Code 3906 in the property definition block returns this same name.
                case "1329":
                    return "GetUserDefinedPropertyDefinitionsFailed";

                // As noted for 1121, this is one of three codes that share this name.
                case "1330":
                    return "CreateUserDefinedPropertyDefinitionsFailed";

                // Codes 1331 and 1332 have no label and are returned unchanged.
                case "1333":
                    return "DeleteUnitOfMeasureFailed";

                case "1334":
                    return "CreateUnitOfMeasureFailed";

                case "1335":
                    return "EditUnitOfMeasureFailed";

                case "1336":
                    return "GetUnitOfMeasureFailed";

                case "1337":
                    return "GetAllUnitsOfMeasureFailed";

                case "1338":
                    return "GetBaseUnitsOfMeasureFailed";

                case "1339":
                    return "GetUnitOfMeasureFamilyFailed";

                // There are no labels for 1340, 1342, 1343 or 1345 through 1348, so this stretch
                // of the item block is sparse.
                case "1341":
                    return "CreateItemNumberFailed";

                case "1344":
                    return "DeleteUnusedItemNumbersFailed";

                case "1349":
                    return "GetEditItemRevisionRestrictionsFailed";

                case "1350":
                    return "GetLatestItemRevisionByItemNumberFailed";

                case "1351":
                    return "GetChangeItemNumberRestrictionsFailed";

                case "1352":
                    return "GetChangeItemRevisionNumberRestrictionsFailed";

                // Codes 1353 through 1357, 1359, 1360 and 1363 have no label, so numbers near
                // these cases come back as text.
                case "1358":
                    return "BadUnitOfMeasure";

                case "1361":
                    return "ZeroDefaultRevisionSchemeAssignedToCategory";

                case "1362":
                    return "PromoteFileIterationsConcurrencyFailed";

                case "1364":
                    return "InvalidLock";

                case "1365":
                    return "GetDeleteItemRestrictionsFailed";

                case "1366":
                    return "GetAllBOMStructureTypesFailed";

                case "1367":
                    return "DuplicateName";

                case "1368":
                    return "DuplicateId";

                case "1369":
                    return "EntityInUse";

                case "1370":
                    return "InvalidArrayLength";

                case "1371":
                    return "GetItemTypeByIdFailed";

                case "1372":
                    return "GetAllItemTypesFailed";

                case "1373":
                    return "AddItemTypeFailed";

                case "1374":
                    return "UpdateItemTypeFailed";

                case "1375":
                    return "DeleteItemTypeFailed";

                case "1376":
                    return "AddRevisionSequenceSchemeFailed";

                case "1377":
                    return "AddRevisionFormatFailed";

                case "1378":
                    return "GetAllRevisionFormatsFailed";

                case "1379":
                    return "GetAllRevisionSequenceSchemesFailed";

                case "1381":
                    return "UpdateItemIterationBOMLinksFailed";

                case "1384":
                    return "NotEditable";

                case "1385":
                    return "SetItemLifeCycleStateFailed";

                case "1386":
                    return "GetItemIterationsByIterationIdsFailed";

                // This is one of the five codes that return this name. The code after it returns
                // the same name as 1093.
                case "1387":
                    return "RestrictionsOccurred";

                case "1388":
                    return "GetRestrictionsFailed";

                case "1389":
                    return "IncompatibleDataType";

                case "1390":
                    return "EntityDeleted";

                // This is the second of three codes, with 158 and 1835, that return this name.
                case "1391":
                    return "CircularReference";

                case "1392":
                    return "DuplicatePriority";

                // Code 3901 in the property definition block returns the same name.
                case "1393":
                    return "DuplicateMapping";

                case "1394":
                    return "GetMappablePropertyDefsFailed";

                case "1395":
                    return "InvalidString";

                case "1396":
                    return "UpdateItemEffectivityFailed";

                case "1398":
                    return "GetRestorableItemRevisionsFailed";

                case "1399":
                    return "RestoreItemFailed";

                // Code 1543 in the export block returns this same name.
                case "1400":
                    return "GetItemPropertiesFailed";

                case "1401":
                    return "GetAllItemPropertyDefinitionsFailed";

                // Code 1063 in the file and folder block returns this same name.
                case "1402":
                    return "DuplicateLabel";

                case "1403":
                    return "IntrinsicPropertyNameCollision";

                case "1404":
                    return "GetItemRevisionByItemIterationIDFailed";

                case "1405":
                    return "BadItemIterationId";

                case "1406":
                    return "ItemNumberInUse";

                case "1407":
                    return "RevisionSequenceSchemeLengthGreaterThan16";

                // The three rollback names for 1408, 1409 and 1410 are returned again, in the same
                // order, for 1641, 1642 and 1643 in the change order block. That is a constant gap
                // of 233 for each pair.
                case "1408":
                    return "GetRollbackItemLifeCycleStatesInfoFailed";

                case "1409":
                    return "RollbackItemLifeCycleStatesFailed";

                case "1410":
                    return "RollbackItemLifeCycleStatesCancelFailed";

                case "1411":
                    return "GetItemRefDesPropertiesFailed";

                case "1412":
                    return "GetAllItemRefDesPropertyDefinitionsFailed";

                case "1413":
                    return "DuplicateBomSchemeName";

                case "1414":
                    return "GetItemDuplicateCandidatesFailed";

                case "1415":
                    return "ReassignComponentsToDifferentItemsFailed";

                case "1416":
                    return "GetReleasedRevisionsFailed";

                case "1417":
                    return "GetBOMFailedNothingEffective";

                case "1418":
                    return "GetDWFWatermarksByItemIdFailed";

                case "1419":
                    return "CreateDWFWatermarkDefinitionFailed";

                case "1420":
                    return "GetAllDWFWatermarkDefinitionsFailed";

                case "1421":
                    return "GetDWFWatermarkByFileIterationId";

                case "1422":
                    return "GetEnableDWFWatermarkingFailed";

                case "1423":
                    return "SetEnableDWFWatermarkingFailed";

                case "1424":
                    return "UpdateDWFWatermarkDefinitionsFailed";

                case "1425":
                    return "BadFileIterationId";

                case "1426":
                    return "WatermarkRetrievalFailed";

                case "1427":
                    return "DuplicateConstraintDefForProperty";

                case "1428":
                    return "InvalidStringLength";

                case "1429":
                    return "IllegalUseOfNull";

                case "1430":
                    return "PropertyDefinitionDoesNotExist";

                case "1431":
                    return "ItemTypeDoesNotExist";

                case "1432":
                    return "InvalidConstraintExpression";

                case "1433":
                    return "GetItemPackAndGoInfoFailed";

                case "1434":
                    return "InvalidPropertyConstraintEntityTypeId";

                case "1435":
                    return "GetRestrictLifeCycleStateChangeToChangeOrderFailed";

                case "1436":
                    return "SetRestrictLifeCycleStateChangeToChangeOrderFailed";

                case "1437":
                    return "BadUnitOfMeasureId";

                // Codes 1438, 1439 and 1444 have no label inside this stretch of the item block.
                case "1440":
                    return "GetItemMasterIdsForItemHistoryPurgeFailed";

                case "1441":
                    return "PurgeItemHistoryByItemMasterIdFailed";

                case "1442":
                    return "GetEnablementConfigurationFailed";

                case "1443":
                    return "SetEnablementConfigurationFailed";

                case "1445":
                    return "GetItemRevisionByItemNumberAndRevisionNumberFailed";

                case "1446":
                    return "GetRestrictAssignDesignFilesFailed";

                case "1447":
                    return "SetRestrictAssignDesignFilesFailed";

                case "1448":
                    return "GetItemBOMLinksFailed";

                // There is no label for 1449, so the run of import and export names starts at
                // 1450.
                case "1450":
                    return "ImportItemDataFromXMLFailed";

                case "1451":
                    return "ExportBOMDataToXMLFailed";

                case "1452":
                    return "ImportBOMDataFromXMLFailed";

                case "1453":
                    return "ExportBOMOtherDataToXMLFailed";

                case "1454":
                    return "ImportBOMOtherDataFromXMLFailed";

                case "1455":
                    return "ItemProvisionalComponentDataInvalid";

                case "1456":
                    return "ExportPropDefDataToXMLFailed";

                case "1457":
                    return "ImportPropDefDataFromXMLFailed";

                case "1458":
                    return "ExportBOMCompRefDesDataToXMLFailed";

                case "1459":
                    return "ImportUOfMDataFromXMLFailed";

                case "1460":
                    return "GetItemAssignmentBehavior";

                case "1461":
                    return "SetItemAssignmentBehavior";

                // Codes 1462, 1463, 1466 and 1467 have no label, so only 1464, 1465, 1468 and 1469
                // match near the end of the item block.
                case "1464":
                    return "BadBOMComponentId";

                case "1465":
                    return "BOMComponentAlreadyLinkedToItem";

                case "1468":
                    return "ExternalComponentUnassignable";

                case "1469":
                    return "SubcomponentLinksNotAllowed";

                // The export and import block runs from 1500 to 1555. Nothing from 1470 through
                // 1499 has a label, so those codes return their own text.
                case "1500":
                    return "System_Error";

                case "1501":
                    return "MSMQSendError";

                case "1502":
                    return "Export_Get_Configuration_File_Error";

                case "1503":
                    return "GetERPPackageError";

                case "1504":
                    return "GetDWFPackageError";

                case "1505":
                    return "ExportERPPackageError";

                case "1506":
                    return "ExportDWFError";

                case "1507":
                    return "CreateDWFPackageError";

                case "1508":
                    return "ItemServiceError";

                case "1509":
                    return "CopyFileError";

                case "1510":
                    return "GetRevisionFromIterationIDError";

                case "1511":
                    return "GetChildRevisionsError";

                case "1512":
                    return "DeleteObsoletFilesError";

                case "1513":
                    return "NoValidItemSelected";

                case "1514":
                    return "Export_Save_Configuration_File_Error";

                case "1515":
                    return "CheckStateError";

                // The numbers jump from 1515 to 1520. Codes 1516 through 1519 have no label.
                case "1520":
                    return "GetImportSystemFailed";

                case "1521":
                    return "GetExportSystemFailed";

                case "1522":
                    return "ImportFileNotFound";

                case "1523":
                    return "ImportFileNotIntegrated";

                case "1524":
                    return "InvalidImportFileFormat";

                case "1525":
                    return "NoItemExists";

                case "1526":
                    return "InvalidItemExists";

                case "1527":
                    return "InvalidBOMStructure";

                case "1528":
                    return "ReadCSVFileFailed";

                case "1529":
                    return "ReadTDLFileFailed";

                case "1530":
                    return "ReadXmlFileFailed";

                case "1531":
                    return "ReadDwfFileFailed";

                case "1532":
                    return "WriteCSVFileFailed";

                case "1533":
                    return "WriteTDLFileFailed";

                case "1534":
                    return "WriteXmlFileFailed";

                case "1535":
                    return "WriteDwfFileFailed";

                case "1536":
                    return "AttachmentNotFound";

                case "1537":
                    return "AddERPFileToStoreFailed";

                case "1538":
                    return "GetERPFileFromStoreFailed";

                case "1539":
                    return "InvalidMappingInfo";

                case "1540":
                    return "CreateTempItemsAndBOMFailed";

                case "1541":
                    return "UpdateTempItemsAndBOMFailed";

                case "1542":
                    return "CommitItemsAndBOMFailed";

                // This name is also returned for 1400 in the item block.
                case "1543":
                    return "GetItemPropertiesFailed";

                case "1544":
                    return "GetExportItemInfoFailed";

                case "1545":
                    return "GetERPPackageFailed";

                case "1546":
                    return "ExportToERPFailed";

                case "1547":
                    return "GetImportJobsFailed";

                case "1548":
                    return "GetFileFromJobFailed";

                case "1549":
                    return "InvalidFileType";

                case "1550":
                    return "DirectoryNotExist";

                case "1551":
                    return "BomStructureEmpty";

                case "1552":
                    return "ItemStructureEmpty";

                case "1553":
                    return "DataMapEmpty";

                case "1554":
                    return "SendResultsEmailFailed";

                case "1555":
                    return "SendResultsEmailAttachmentsError";

                // The change order block runs from 1600 to 1691. Codes 1600 through 1661 are
                // continuous. Several names in it repeat names from the numbering scheme, rollback
                // and property definition areas.
                case "1600":
                    return "StateHasChanged";

                // This name is also returned for 405 in the routing run.
                case "1601":
                    return "ActionDenied";

                case "1602":
                    return "UpdateDenied";

                case "1603":
                    return "BadApproveDeadline";

                case "1604":
                    return "BadChangeOrderId";

                // Code 263 returns the same name.
                case "1605":
                    return "BadNumberingSchemeId";

                case "1606":
                    return "BadRoutingId";

                case "1607":
                    return "ChangeOrderNumberExists";

                case "1608":
                    return "GetChangeOrderFailed";

                case "1609":
                    return "AddChangeOrderFailed";

                case "1610":
                    return "MissingMasterItemId";

                case "1611":
                    return "ChangeOrderLocked";

                case "1612":
                    return "ItemOnAnotherChangeOrder";

                case "1613":
                    return "AddChangeOrderTypeFailed";

                // Codes 1614 and 1615 return the same names as 265 and 266.
                case "1614":
                    return "DuplicateNumberSchemeName";

                case "1615":
                    return "NumberingSchemeInUse";

                case "1616":
                    return "GetAllChangeOrderTypesFailed";

                case "1617":
                    return "UpdateChangeOrderTypeFailed";

                case "1618":
                    return "GetChangeOrderNumberFailed";

                case "1619":
                    return "GetNumberingSchemesFailed";

                // Codes 1620 through 1625 repeat the numbering scheme operation names from 269
                // through 274, in the order set-default, activate, deactivate, add, update and
                // delete. So 1620 pairs with 271 while 1621 pairs with 269.
                case "1620":
                    return "SetDefaultNumberingSchemeFailed";

                case "1621":
                    return "ActivateNumberingSchemeFailed";

                case "1622":
                    return "DeactivateNumberingSchemeFailed";

                case "1623":
                    return "AddNumberingSchemeFailed";

                case "1624":
                    return "UpdateNumberingSchemeFailed";

                case "1625":
                    return "DeleteNumberingSchemeFailed";

                case "1626":
                    return "DeleteUserDefinedPropertyDefinitionsFailed";

                // Code 1646, within this same change order block, returns this identical name, so
                // even within one block a name does not identify a single code.
                case "1627":
                    return "GetUserDefinedPropertyDefinitionIdsByChangeOrderTypeIdFailed";

                case "1628":
                    return "CannotEditItem";

                case "1629":
                    return "SetChangeOrderItemEditableFailed";

                case "1630":
                    return "OwnerMustBeChangeRequestor";

                case "1631":
                    return "NonChangeRequestorDenied";

                // Code 264 returns the same name.
                case "1632":
                    return "NumberingSchemeIsDefault";

                // This is the last of the five codes that return this name, alongside 282, 308,
                // 1092 and 1387.
                case "1633":
                    return "RestrictionsOccurred";

                case "1634":
                    return "ItemObsolete";

                case "1635":
                    return "GetChangeOrderNumberSchemeStartFailed";

                case "1636":
                    return "GetChangeOrderNumberSchemeStartFailedProviderDoesNotSupport";

                case "1637":
                    return "SetChangeOrderNumberSchemeStartFailed";

                case "1638":
                    return "SetChangeOrderNumberSchemeStartFailedProviderDoesNotSupport";

                case "1639":
                    return "SetChangeOrderNumberSchemeStartFailedStartNumberMustBeGreaterThanCurrent";

                case "1640":
                    return "GetChangeOrderNumberFailedAutoFieldNumberUsedUp";

                // Codes 1641 through 1643 return the same three names as 1408 through 1410.
                case "1641":
                    return "GetRollbackItemLifeCycleStatesInfoFailed";

                case "1642":
                    return "RollbackItemLifeCycleStatesFailed";

                case "1643":
                    return "RollbackItemLifeCycleStatesCancelFailed";

                case "1644":
                    return "ChangeOrderNotActive";

                case "1645":
                    return "ItemNotOnChangeOrder";

                case "1646":
                    return "GetUserDefinedPropertyDefinitionIdsByChangeOrderTypeIdFailed";

                case "1647":
                    return "DeleteChangeOrderFailed";

                case "1648":
                    return "NonResponsibleEngineerDenied";

                // Code 1036 in the file and folder block returns this same name.
                case "1649":
                    return "GetAllPropertyDefinitionsFailed";

                case "1650":
                    return "GetItemPropertyDefinitionsFailed";

                case "1651":
                    return "GetAllUserDefinedPropertyDefinitionsFailed";

                case "1652":
                    return "AddCustomPropertyDefFailed";

                case "1653":
                    return "AddItemUserDefinedPropertyDefinitionsFailed";

                case "1654":
                    return "GetPropertiesByChangeOrderIdsFailed";

                case "1655":
                    return "GetItemPropertiesByChangeOrderIdsAndItemIdsFailed";

                case "1656":
                    return "InappropriateRouting";

                // This is the third code that returns this name, after 155 and 1080.
                case "1657":
                    return "IllegalNullParam";

                case "1658":
                    return "GetMarkupFolderFailed";

                case "1659":
                    return "NoMarkupFolder";

                case "1660":
                    return "InvalidMarkupFolderID";

                case "1661":
                    return "SetMarkupFolderFailed";

                // Codes 1662 and 1663 have no label and come back unchanged.
                case "1664":
                    return "GetRequireReviewLifeCycleStateBeforeChangeOrderReviewFailed";

                case "1665":
                    return "SetRequireReviewLifeCycleStateBeforeChangeOrderReviewFailed";

                case "1666":
                    return "GetDefaultWorkflowFailed";

                case "1667":
                    return "SetDefaultWorkflowFailed";

                case "1668":
                    return "GetAllActiveWorkflowsFailed";

                case "1669":
                    return "GetWorkflowInfoFailed";

                case "1670":
                    return "GetChangeOrderMarkupFolderIdFailed";

                case "1671":
                    return "SetChangeOrderMarkupFolderIdFailed";

                // Codes 1672 and 1673 have no label, so the numbers resume at 1674.
                case "1674":
                    return "NoDefaultWorkflow";

                case "1675":
                    return "BadWorfklowID";

                case "1676":
                    return "GetInitialWorkflowFailed";

                case "1677":
                    return "BadWorkflowRoleID";

                case "1678":
                    return "BadWorkflowActiveID";

                case "1679":
                    return "ItemlessChangeOrder";

                case "1680":
                    return "AddCommentDenied";

                case "1681":
                    return "AddCommentFailed";

                case "1682":
                    return "GetChangeOrderMarkupFolderConfigurationFailed";

                case "1683":
                    return "SetChangeOrderMarkupFolderConfigurationFailed";

                case "1684":
                    return "AddMarkupFailed";

                case "1685":
                    return "AddMarkupDenied";

                case "1686":
                    return "NullMsgComponents";

                // Code 1081 returns the same name.
                case "1687":
                    return "BadDate";

                case "1688":
                    return "CheckoutFileToChangeOrder";

                case "1689":
                    return "FileOnAnotherChangeOrder";

                case "1690":
                    return "ChangeOrderWithCheckoutFileCannotCloseOrCancel";

                case "1691":
                    return "DeleteItemUserDefinedPropertyDefinitionsFailed";

                // The report block runs from 1809 to 1836 with no gaps. Nothing from 1692 through
                // 1808 has a label.
                case "1809":
                    return "ReportWriteFailure";

                case "1810":
                    return "GenerateReportFailed";

                case "1811":
                    return "GetTemplatePropertiesFailed";

                case "1812":
                    return "InvalidParentChildInstanceProperty";

                case "1813":
                    return "MissingPageReference";

                case "1814":
                    return "MissingPageDetailsReference";

                case "1815":
                    return "MissingDetailReference";

                case "1816":
                    return "MissingCoverPageReference";

                case "1817":
                    return "InequableAmountOfColumns";

                case "1818":
                    return "InvalidPageSize";

                case "1819":
                    return "MissingGroupHeader";

                case "1820":
                    return "MissingGroupFooter";

                case "1821":
                    return "InvalidData";

                case "1822":
                    return "MissingPropertiesReference";

                case "1823":
                    return "InvalidAmountOfColumnsInPropsSection";

                case "1824":
                    return "PropertyLabelMustBeUnique";

                case "1825":
                    return "InvalidPropertyDataType";

                case "1826":
                    return "InvalidPropertySource";

                case "1827":
                    return "InvalidReportProperty";

                case "1828":
                    return "InvalidSystemProperty";

                case "1829":
                    return "InvalidGroupDetail";

                case "1830":
                    return "CellOutOfRangeError";

                case "1831":
                    return "SectionHasTooManyRows";

                case "1832":
                    return "InvalidInstanceProperty";

                case "1833":
                    return "InvalidCalculatedProperty";

                case "1834":
                    return "InvalidPropertyQualifier";

                // This is the third code that returns this name, after 158 and 1391.
                case "1835":
                    return "CircularReference";

                case "1836":
                    return "PropertyLabelEmptyError";

                // Codes 2000 through 2045 carry publishing and library attach and create names.
                // Codes 2004 through 2009 have no label.
                case "2000":
                    return "PublishPackageFailed";

                case "2001":
                    return "PublishDataAlreadyExists";

                case "2002":
                    return "PublishOutOfSyncObject";

                case "2003":
                    return "PublishLinkToSelf";

                case "2010":
                    return "WriteLibraryInfoFailed";

                case "2011":
                    return "ReadLibraryInfoFailed";

                case "2012":
                    return "LibraryIdNotFound";

                // Codes 2013 through 2018 have no label, so the next code to match after 2012 is
                // 2019.
                case "2019":
                    return "InvalidFamilyAspect";

                case "2020":
                    return "ObjectDataNotFound";

                case "2021":
                    return "AddCategory_ParentNotFound";

                case "2022":
                    return "UpdateCategory_CategoryNotFound";

                case "2023":
                    return "AttachLibrary_GeneralFailure";

                case "2024":
                    return "AttachLibrary_CheckFileExistence";

                case "2025":
                    return "AttachLibrary_DataFileNotFound";

                case "2026":
                    return "AttachLibrary_InitializeRolesAndPermissions";

                case "2027":
                    return "AttachLibrary_AttachKnowledgeVault";

                case "2028":
                    return "AttachLibrary_ReadLibraryInfo";

                case "2029":
                    return "AttachLibrary_MissingLibraryInfo";

                case "2030":
                    return "AttachLibrary_PrepareKnowledgeVaultMetaData";

                case "2031":
                    return "AttachLibrary_WriteKnowledgeVaultMetaData";

                case "2032":
                    return "AttachLibrary_UpdateLibraryUsers";

                case "2033":
                    return "CreateLibrary_GeneralFailure";

                case "2034":
                    return "CreateLibrary_InitializeRolesAndPermissions";

                case "2035":
                    return "CreateLibrary_AddKnowledgeVault";

                case "2036":
                    return "CreateLibrary_PrepareLibraryInfo";

                case "2037":
                    return "CreateLibrary_WriteLibraryInfo";

                case "2038":
                    return "CreateLibrary_PrepareKnowledgeVaultMetaData";

                case "2039":
                    return "CreateLibrary_WriteKnowledgeVaultMetaData";

                case "2040":
                    return "CreateLibrary_UpdateLibraryUsers";

                case "2041":
                    return "UpdateLibraryUsers_MissingUsers";

                case "2042":
                    return "UpdateLibraryUsers_AddFailed";

                case "2043":
                    return "DetachLibrary_DatabaseNotFound";

                case "2044":
                    return "TableOfContents_NoLanguageSpecified";

                case "2045":
                    return "CreateLibrary_AlreadyExists";

                // Codes 2050 through 2079 carry schema, query and resource names with no gaps.
                // Codes 2046 through 2049 have no label.
                case "2050":
                    return "InvalidSchema_NotCompiled";

                case "2051":
                    return "InvalidSchema_NoNamespace";

                case "2052":
                    return "InvalidSchema_UnsupportedRestriction";

                case "2053":
                    return "InvalidSchema_UnsupportedSimpleType";

                case "2054":
                    return "InvalidSchema_UnsupportedRestrictionType";

                case "2055":
                    return "InvalidSchema_UnsupportedDataType";

                case "2056":
                    return "InvalidQuery_MissingRootNode";

                case "2057":
                    return "InvalidQuery_NoReturnValues";

                case "2058":
                    return "InvalidQuery_MissingFieldSpecifier";

                case "2059":
                    return "InvalidQuery_UnsupportedDataType";

                case "2060":
                    return "InvalidQuery_MissingReturnProperty";

                case "2061":
                    return "InvalidQuery_DuplicateReference";

                case "2062":
                    return "InvalidQuery_InvalidFieldReference";

                case "2063":
                    return "InvalidQuery_MissingOperator";

                case "2064":
                    return "InvalidQuery_MissingSearchCriterion";

                case "2065":
                    return "InvalidQuery_MissingPropertyRelation";

                case "2066":
                    return "InvalidQuery_UnsupportedSystemProperty";

                case "2067":
                    return "InvalidQuery_InvalidSchemaNamespace";

                case "2068":
                    return "InvalidQuery_InvalidProperty";

                case "2069":
                    return "InvalidQuery_InvalidRelation";

                case "2070":
                    return "Resource_MissingResourceID";

                case "2071":
                    return "Resource_StringsNotFound";

                case "2072":
                    return "Resource_LocaleNotFound";

                case "2073":
                    return "InvalidResource_MissingRootNode";

                case "2074":
                    return "InvalidResource_LocaleMismatch";

                case "2075":
                    return "InvalidResource_MissingLocale";

                case "2076":
                    return "QueryExecutionError";

                // Code 3004 returns the same name.
                case "2077":
                    return "InternalError";

                case "2078":
                    return "InvalidQuery_UnknownCategoryParameter";

                case "2079":
                    return "InvalidQuery_InvalidNumberOfValues";

                // Nothing from 2080 through 2999 has a label. Codes 3000 through 3009 are
                // continuous.
                case "3000":
                    return "XmlSchemaIsInvalid";

                case "3001":
                    return "XmlNamespaceIncorrect";

                case "3002":
                    return "FailedToFindPropertyDefinition";

                case "3003":
                    return "InvalidParameterInput";

                // Code 2077 returns the same name.
                case "3004":
                    return "InternalError";

                case "3005":
                    return "UnknownEntityClass";

                case "3006":
                    return "UnknownEntityClassId";

                case "3007":
                    return "UnknownPropertyDefinitionId";

                case "3008":
                    return "InvalidPropertyDefDataTypeMapping";

                case "3009":
                    return "EntityDataCreationFailed";

                // There is no label for 3010, so GetErrorName("3010") returns "3010".
                case "3011":
                    return "LifeCycleChangesRestrictedToChangeOrder";

                // The lifecycle definition block runs from 3100 to 3127. Codes 3103, 3112 through
                // 3114 and 3117 through 3119 have no label.
                case "3100":
                    return "BadLifecycleDefinitionId";

                case "3101":
                    return "BadStateId";

                case "3102":
                    return "BadTransitionId";

                case "3104":
                    return "AddLifeCycleStateTransitionFailed";

                case "3105":
                    return "AddLifeCycleStateFailed";

                case "3106":
                    return "AddLifeCycleDefinitionFailed";

                case "3107":
                    return "AddLifeCycleStateTransitionACLFailed";

                case "3108":
                    return "InvalidUserName";

                case "3109":
                    return "CannotChangeDefinitionToItself";

                // Code 3321 in the revision block returns this same name.
                case "3110":
                    return "InvalidDefinitionChange";

                case "3111":
                    return "InvalidStateTransition";

                case "3115":
                    return "DuplicatedStateDisplayName";

                case "3116":
                    return "DuplicatedDefinitionDisplayName";

                case "3120":
                    return "LifecycleDefinitionAlreadyExists";

                case "3121":
                    return "LifecycleStateAlreadyExists";

                case "3122":
                    return "LifecycleStateTransitionAlreadyExists";

                // The same name is returned for 3123, 3215 and 3805, which sit in the lifecycle,
                // lifecycle validation and category blocks.
                case "3123":
                    return "RulePropDefDoesNotExist";

                case "3124":
                    return "LifecycleDefinitionBeyondMaxLength";

                case "3125":
                    return "TransitionSourceStateNotExist";

                case "3126":
                    return "TransitionDestinationStateNotExist";

                case "3127":
                    return "TransitionCrossLifecycleDefinition";

                // The lifecycle validation names run from 3200 to 3217. There is no label for
                // 3216.
                case "3200":
                    return "StateIsNotUnique";

                case "3201":
                    return "InitialStateNotExist";

                case "3202":
                    return "FromStateNotExist";

                case "3203":
                    return "ToStateNotExist";

                case "3204":
                    return "FromStateEqualToState";

                case "3205":
                    return "FromStateToStateNotUnique";

                case "3206":
                    return "DefinitionDisplayNameResourceNotExist";

                case "3207":
                    return "DefinitionDisplayNameResourceIsEmpty";

                case "3208":
                    return "DefinitionDescriptionResourceNotExist";

                case "3209":
                    return "StateDisplayNameResourceNotExist";

                case "3210":
                    return "StateDisplayNameResourceIsEmpty";

                case "3211":
                    return "StateDescriptionResourceNotExist";

                case "3212":
                    return "ValueResourceNotExist";

                case "3213":
                    return "NeedOneDefaultComment";

                case "3214":
                    return "InvalidCriteria";

                // This is one of three codes that return this name.
                case "3215":
                    return "RulePropDefDoesNotExist";

                case "3217":
                    return "RevisionDefinitionBeyondMaxLength";

                // The revision block runs from 3300 to 3346. Codes 3301 through 3303 and 3305 have
                // no label.
                case "3300":
                    return "RevisionSequenceInUseCannotBeRemoved";

                case "3304":
                    return "RevisionSequenceInUseCannotBeUpdated";

                case "3306":
                    return "BadRevisionDefinitionId";

                case "3307":
                    return "BadRevisionSequenceId";

                case "3308":
                    return "RevisionSequenceDuplicateName";

                case "3309":
                    return "RevisionDefinitionDuplicateName";

                // The names for 3310 and 3311 are repeated at 3432 and 3431 in the revision
                // validation block, with the two numbers in reverse order.
                case "3310":
                    return "SeparatorNotValid";

                case "3311":
                    return "SeparatorExistInRevisionSequence";

                case "3312":
                    return "InvalidLabel";

                case "3313":
                    return "RevisionLabelIsNullOrEmpty";

                // Code 3424 returns the same name.
                case "3314":
                    return "RevisionLabelBeyondMaxLength";

                case "3315":
                    return "RevisionLabelDuplicate";

                case "3316":
                    return "BadStartLabel";

                // Code 3110 returns the same name. Codes 3317 through 3320 have no label.
                case "3321":
                    return "InvalidDefinitionChange";

                case "3322":
                    return "InvalidRevisionNumber";

                // Codes 3323 through 3329 and 3332 have no label, so only 3330, 3331 and 3333
                // onward match here.
                case "3330":
                    return "GetRevisionDefinitionIdsByMasterIdsFailed";

                case "3331":
                    return "GetNextRevisionNumbersByMasterIdsFailed";

                case "3333":
                    return "SetRevisionNumberFailed";

                case "3334":
                    return "SetRevisionNumbersFailed";

                case "3335":
                    return "SetRevisionDefinitionAndNumbersFailed";

                case "3336":
                    return "GetAllRevisionDefinitionInfoFailed";

                case "3337":
                    return "GetRevisionDefinitionInfoByIdsFailed";

                case "3338":
                    return "AddRevisionDefinitionFailed";

                case "3339":
                    return "UpdateRevisionDefinitionFailed";

                case "3340":
                    return "DeleteRevisionDefinitionFailed";

                case "3341":
                    return "AddRevisionSequenceFailed";

                case "3342":
                    return "UpdateRevisionSequenceFailed";

                case "3343":
                    return "DeleteRevisionSequenceFailed";

                case "3344":
                    return "SystemRevisionSequenceNotExist";

                case "3345":
                    return "ImportRevisionDefinitionFailed";

                case "3346":
                    return "RevisionDefinitionAlreadyExists";

                // The revision validation block runs from 3400 to 3434 with no gaps. Codes 3347
                // through 3399 have no label.
                case "3400":
                    return "RevisionDefinitionDisplayNameNotUnique";

                case "3401":
                    return "RevisionDefinitionDisplayNameIsEmpty";

                case "3402":
                    return "RevisionDefinitionDisplayNameBeyondMaxLength";

                case "3403":
                    return "RevisionDefinitionDisplayNameResourceNotExist";

                case "3404":
                    return "RevisionDefinitionDisplayNameResourceIsEmpty";

                case "3405":
                    return "RevisionDefinitionDescriptionResourceNotExist";

                case "3406":
                    return "RevisionDefinitionNameIsNullOrEmpty";

                case "3407":
                    return "RevisionDefinitionNameIsNotUnique";

                case "3408":
                    return "RevisionDefinitionNameBeyondMaxLength";

                case "3409":
                    return "RevisionSequenceNotExist";

                case "3410":
                    return "RevisionSequenceDisplayNameNotUnique";

                case "3411":
                    return "RevisionSequenceDisplayNameIsEmpty";

                case "3412":
                    return "RevisionSequenceDisplayNameBeyondMaxLength";

                case "3413":
                    return "RevisionSequenceDisplayNameResourceNotExist";

                case "3414":
                    return "RevisionSequenceDisplayNameResourceIsEmpty";

                case "3415":
                    return "RevisionSequenceDescriptionResourceNotExist";

                case "3416":
                    return "RevisionSequenceNameIsNullOrEmpty";

                case "3417":
                    return "RevisionSequenceNameIsNotUnique";

                case "3418":
                    return "RevisionSequenceNameBeyondMaxLength";

                case "3419":
                    return "RevisionLabelIsTooLess";

                case "3420":
                    return "NeedOneDefaultRevisionLabel";

                case "3421":
                    return "RevisionLabelIsEmpty";

                case "3422":
                    return "RevisionLabelIsInvalid";

                case "3423":
                    return "RevisionLabelIsNotUnique";

                // Code 3314 returns the same name.
                case "3424":
                    return "RevisionLabelBeyondMaxLength";

                case "3425":
                    return "RevisionCommentValueIsEmpty";

                case "3426":
                    return "RevisionCommentValueBeyondMaxLength";

                case "3427":
                    return "RevisionCommentValueResourceNotExist";

                case "3428":
                    return "RevisionCommentValueResourceIsEmpty";

                case "3429":
                    return "NeedOneDefaultRevisionComment";

                case "3430":
                    return "RevisionDefinitionDescriptionBeyondMaxLength";

                // As noted for 3310 and 3311, these two separator names repeat earlier ones with
                // their numbers swapped.
                case "3431":
                    return "SeparatorExistInRevisionSequence";

                case "3432":
                    return "SeparatorNotValid";

                case "3433":
                    return "SeparatorIsEmpty";

                case "3434":
                    return "SchemaIsInvalid";

                // The behavior block runs from 3500 to 3519 with no gaps.
                case "3500":
                    return "BehaviorClassDoesNotSupportRules";

                case "3501":
                    return "UnknownBehaviorClass";

                case "3502":
                    return "UnknownBehaviorClassId";

                case "3503":
                    return "FailureToGetBehaviorType";

                case "3504":
                    return "FailureToCreateBehaviorClassInstance";

                case "3505":
                    return "FailureToGetPropertySetId";

                case "3506":
                    return "BehaviorClassFailedToProvideBehaviorView";

                case "3507":
                    return "UnknownBehavior";

                case "3508":
                    return "BehaviorCannotBeAssignedAsDefault";

                case "3509":
                    return "BehaviorAlreadyAssocToEntityClass";

                case "3510":
                    return "UnknownEntityAssocTable";

                case "3511":
                    return "InvalidBehaviorsForAssocToEntityClass";

                // Its letters differ from the name returned for 3605 and 3804, so ordinal
                // comparison treats this string as a separate name from those two.
                case "3512":
                    return "TooManyDefaultBehavoirsAssigned";

                case "3513":
                    return "ZeroDefaultBehaviorsNoAllowed";

                case "3514":
                    return "UnknownBehaviorId";

                case "3515":
                    return "CannotDeleteBehavior_InUseByEntity";

                case "3516":
                    return "CannotDeleteBehavior_InUseByAnotherBehavior";

                case "3517":
                    return "CannotDeleteBehavior_ItIsAnEntityClassDefault";

                case "3518":
                    return "CannotDeleteBehavior_ReasonUnknown";

                case "3519":
                    return "UnknownBehaviorIdOrIsNotAssocToEntityClass";

                // Code 4001 returns the same name. There is no label for 3602.
                case "3600":
                    return "InvalidPropertySetGUID";

                case "3601":
                    return "BehaviorClassNameNotProvided";

                case "3603":
                    return "PropertyDefsCannotBeAssigned";

                case "3604":
                    return "PropertyDefDisplayNameNotProvided";

                // Code 3804 returns this same string, which is not the string returned for 3512.
                case "3605":
                    return "TooManyDefaultBehaviorsAssigned";

                // The category block runs from 3700 to 3711 with no gaps.
                case "3700":
                    return "UnknownCategoryId";

                case "3701":
                    return "CategoryToCopyNotAssocToEntityClass";

                case "3702":
                    return "FailureToFindCategoryRuleSet";

                case "3703":
                    return "FailureToFindCategoryForEntity";

                case "3704":
                    return "CategoryIdNotAssocToEntityClass";

                case "3705":
                    return "CategoryAlreadyExists";

                // Code 3806 returns the same name.
                case "3706":
                    return "UnknownCategory";

                case "3707":
                    return "EntityClassDoesNotSupportCategoryRules";

                case "3708":
                    return "EntityIdDoesNotMatchEntityClass";

                case "3709":
                    return "CategoryCfgCopyFailed";

                case "3710":
                    return "CategoryUpdateFailed";

                case "3711":
                    return "InvalidCategoryDisplayName";

                // Codes 3800 through 3806 form a short block whose names repeat earlier ones at
                // 3804, 3805 and 3806.
                case "3800":
                    return "CategoryDisplayNameNotProvided";

                case "3801":
                    return "InvalidColor";

                case "3802":
                    return "UnknownSupportedBehaviorClass";

                case "3803":
                    return "MissingRequiredBehavior";

                case "3804":
                    return "TooManyDefaultBehaviorsAssigned";

                case "3805":
                    return "RulePropDefDoesNotExist";

                case "3806":
                    return "UnknownCategory";

                // The property definition and mapping block runs from 3900 to 3933 with no gaps.
                // Code 3901 repeats the name for 1393, and 3906 repeats the name for 1329.
                case "3900":
                    return "UpdatePropertyDefMappingsFailed";

                case "3901":
                    return "DuplicateMapping";

                case "3902":
                    return "NotUserDefinedPropertyDef";

                case "3903":
                    return "SelfMapping";

                case "3904":
                    return "NotFileIterationPropertyDef";

                case "3905":
                    return "NotIndexedFileProperty";

                case "3906":
                    return "GetUserDefinedPropertyDefinitionsFailed";

                case "3907":
                    return "UpdateUserDefinedPropertyDefFailed";

                case "3908":
                    return "UpdatePropertyValuesFailed";

                case "3909":
                    return "GetPropertyDefDeleteRestrictionsFailed";

                case "3910":
                    return "DeletePropertyDefsFailed";

                case "3911":
                    return "AddOrRemovePropertyFailed";

                case "3912":
                    return "AddPropertyConstraintsFailed";

                case "3913":
                    return "UpdatePropertyConstraintsFailed";

                case "3914":
                    return "DeletePropertyConstraintsFailed";

                case "3915":
                    return "GetPropertyConstraintFailuresFailed";

                // This is the third code that returns this name, after 1121 and 1330.
                case "3916":
                    return "CreateUserDefinedPropertyDefinitionsFailed";

                case "3917":
                    return "InvalidOperationOnSpecificConstraintType";

                case "3918":
                    return "DuplicateDisplayName";

                case "3919":
                    return "GetPropertyDefinitionsFailed";

                case "3920":
                    return "EntityClassIdDoesNotExist";

                case "3921":
                    return "UserDefinedPropertyDefIdDoesNotExist";

                case "3922":
                    return "UserDefinedPropertyDefIdHasAnAssignedEntityClass";

                case "3923":
                    return "DisplayNameCollision";

                case "3924":
                    return "InvalidMappingTarget_TOPropertyIsReadOnly";

                case "3925":
                    return "InvalidMapping_DifferentDatatypes";

                case "3926":
                    return "CheckCompliancesFailed";

                case "3927":
                    return "DuplicateListValue";

                case "3928":
                    return "ListDoesNotIncludeDefaultValue";

                case "3929":
                    return "InvalidMappingTarget_FROMProperty";

                case "3930":
                    return "InvalidMappingTarget_TOProperty";

                case "3931":
                    return "NonCompliantConstraintWithDefaultValue";

                case "3932":
                    return "UpdatedValueNotIncludedInList";

                case "3933":
                    return "UpdatePropertiesFailed";

                // Codes 4000 through 4004 form a short block. Code 4001 repeats the name for 3600.
                case "4000":
                    return "InputConfigSectionCanNotBeNull";

                case "4001":
                    return "InvalidPropertySetGUID";

                case "4002":
                    return "UDPDefintionNameCanNotBeEmpty";

                case "4003":
                    return "UserDefinedPropertyDefaultValueRequired";

                case "4004":
                    return "ValueExpressionNotParseable";

                // The numbering scheme definition names run from 4100 to 4108 with no gaps.
                case "4100":
                    return "NumberingSchemeNameIsEmpty";

                case "4101":
                    return "NumberingSchemeNameIsNotUnique";

                case "4102":
                    return "NoDefaultNumberingScheme";

                case "4103":
                    return "MoreThanOneDefaultNumberingScheme";

                case "4104":
                    return "NumberingSchemeNamespaceIsEmpty";

                case "4105":
                    return "InvalidNumberingSchemeFieldIndex";

                case "4106":
                    return "AtLeastOneFieldIsRequiredInNumberingScheme";

                case "4107":
                    return "NumberingSchemeResourceCouldNotBeFoundByKey";

                case "4108":
                    return "NumberingSchemeDuplicatedResourceKey";

                // Only 4200 and 4201 have labels between 4109 and 4399.
                case "4200":
                    return "InvalidXmlNamespace";

                case "4201":
                    return "SchemeValidationError";

                // The workgroup and replication block runs from 4400 to 4425. Codes 4404, 4406,
                // 4409 and 4422 have no label and come back unchanged.
                case "4400":
                    return "NoSitesInWorkgroupToRequestOwnership";

                case "4401":
                    return "LeaseNotUp";

                case "4402":
                    return "ErrorsWhileTransferringOwnership";

                case "4403":
                    return "UnknownWorkgroup";

                case "4405":
                    return "WorkgroupNotEntityOwner";

                case "4407":
                    return "WorkgroupNotAdminOwner";

                case "4408":
                    return "WorkgroupIsPublisher";

                case "4410":
                    return "WorkgroupExists";

                case "4411":
                    return "NotFullSQL";

                // Code 232 returns the same name.
                case "4412":
                    return "ConfigurationError";

                case "4413":
                    return "ReplicationEnabled";

                case "4414":
                    return "SubscribingWorkgroups";

                case "4415":
                    return "SubscriberCleanupError";

                case "4416":
                    return "ReplicationNotEnabled";

                case "4417":
                    return "SubscriptionNotActive";

                case "4418":
                    return "ServerConnectionFailureOrChangesPending";

                case "4419":
                    return "DatabaseReplicationEnabled";

                // Code 323 returns the same name.
                case "4420":
                    return "WorkgroupIsSubscriber";

                case "4421":
                    return "SubscriberSqlVersionMismatch";

                case "4423":
                    return "OtherEntityInGroupNotTransferrable";

                case "4424":
                    return "DatabaseNotReplicated";

                case "4425":
                    return "DatabaseInvalidCharacters";

                // Codes 4500 and 4501 are the only labels in the 4500s.
                case "4500":
                    return "UnknownPropertyDefinition";

                case "4501":
                    return "UnknownContentSource";

                // Codes 4600 through 4602 are the last labels before the 8000 block. Nothing from
                // 4603 through 7999 matches.
                case "4600":
                    return "InvalidSystemName";

                case "4601":
                    return "DatabaseTakeOnlineFailed";

                case "4602":
                    return "InvalidSearchOperation";

                // The last block runs from 8000 to 8008 with no gaps. Any higher code, such as
                // "8009", is returned unchanged.
                case "8000":
                    return "TicketInvalid";

                case "8001":
                    return "CannotSyncConfiguration";

                case "8002":
                    return "FileMissingFromStore";

                case "8003":
                    return "DataManagerNotConfigured";

                case "8004":
                    return "SiteSigninError";

                case "8005":
                    return "WebServiceError";

                case "8006":
                    return "UnregisteredExternalFileUploader";

                case "8007":
                    return "ExternalFileUploaderNotInstalled";

                case "8008":
                    return "UploadExternalFileFailed";
            }
            // Reached for every argument with no label, including null, empty text and numbers
            // outside every block. Returning the argument means GetErrorName("9999") gives "9999",
            // so a message built from the result still shows the raw code.
            return errorNumber;
        }
    }
}
