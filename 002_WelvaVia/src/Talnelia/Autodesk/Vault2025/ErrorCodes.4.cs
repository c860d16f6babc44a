/*
 * Translates restriction error numbers, given as decimal strings, into symbolic restriction names
 * through one exact-match switch. Any string without a case comes back unchanged, including
 * numbers that are skipped in the sequence. A caller can therefore recognise an unknown code
 * because the result equals its input. The method keeps no state, so calls can come in any order
 * or at the same time.
 */
namespace Talnelia.Autodesk.Vault2025
{
    public static partial class ErrorCodes
    {
        /// <summary>
        /// Matching is exact and ordinal, so "1001" yields "FileCheckedOut" but " 1001" or "01001"
        /// has no case and is returned as given. A null argument matches no case and so returns
        /// null.
        /// </summary>
        public static string GetRestrictionName(string errorNumber)
        {
            // Each case returns at once, so no case falls through to another, and the order of the
            // cases has no effect on the result.
            switch (errorNumber)
            {
                // Codes 1000 to 1020 return file, folder and folder-move restriction names.
                // Numbers skipped in this run, such as 1005, 1008 and 1015, reach the fallback, so
                // "1005" comes back as "1005".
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
                // The 1100 block returns unit-of-measure restriction names. Code 1425 sits outside
                // the 1000 to 1020 run, yet its name also concerns files.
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
                case "1425":
                    return "BadFileIterationID";
                // The 2000 block mostly returns item restriction names, though 2040 and 2041 name
                // project links and 2048 names a file. Gaps such as 2023, 2034 and 2043 fall back
                // to the raw number.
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
                case "2040":
                    return "ProjectLinkInFolderPreventsDeletion";
                case "2041":
                    return "ProjectLinkInCustEntPreventsDeletion";
                case "2042":
                    return "ItemNotControlledByThisChangeOrder";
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
                // Codes 3000 to 3007 return change-order restriction names. Codes 3001, 3002, 3005
                // and 3006 have no case here.
                case "3000":
                    return "ChangeOrderLocked";
                case "3003":
                    return "ChangeOrderActivityRequiresItemToBeInReview";
                case "3004":
                    // This case returns two names joined by a newline, so a caller expecting a
                    // single identifier gets a two-line value. Splitting the result on '\n'
                    // recovers both names.
                    return "ItemManualLifeCycleStateChangeNotAllowed\nChangeOrderNoUserPrivDeleteNotAllowed";
                case "3007":
                    return "ChangeOrderNumberAlreadyInUse";
                // 3100 is the only code in its hundred and returns the property-constraint name.
                case "3100":
                    return "PropertyConstraintFailure";
                // The 4000 block returns entity-level restriction names, such as for an unknown
                // entity id or an unsupported entity class.
                case "4000":
                    return "LessRestrctiveThanParent";
                case "4001":
                    return "BadEntityId";
                case "4002":
                    return "UnsupportedEntityClass";
                // The 5000 block returns names for checks on lifecycle state transitions. Codes
                // 5001 to 5017 concern child files, folders and items and contained links. Codes
                // 5030 to 5032 concern manual state changes of files and change-order control of
                // files.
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
                // The 6000 block returns property-definition restriction names. Codes 6000 to 6005
                // are contiguous, so every number in this range has a case.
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
            // This line is reached only when no case matched. Returning the input rather than
            // throwing or returning an empty string keeps the original code visible, so "9999"
            // comes back as "9999".
            return errorNumber;
        }
    }
}
